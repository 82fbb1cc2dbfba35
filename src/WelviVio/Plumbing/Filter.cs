/*
 * Implements a Revit command that opens a manual transaction, collects the names of piping system
 * types and mechanical (duct) system types into two static lists, gathers all views and 3D views,
 * and shows a SystemSet dialog built from these and the document's categories. FormSystemClass is
 * a two-list picker whose Load handler reads those static lists, so Execute must fill them before
 * any such picker loads. The picker moves names between an available list and a chosen list, and
 * on OK writes the chosen names as one comma-separated string into the TextBox it was given.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.Controls;


namespace WelviVio.Plumbing
{
    /// <summary>
    /// 过滤器
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Filter : IExternalCommand
    {
        /// <summary>
        /// 管道类型名称
        /// </summary>
        public static List<string> listPipeTypeName = new List<string>();
        /// <summary>
        /// 风管类型名称
        /// </summary>
        public static List<string> listMechanicalTypeName = new List<string>();

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Declared outside the try so the finally block can roll back and dispose it whichever
            // way the method exits.
            Transaction transaction = null;
            try
            {
                UIApplication ui = commandData.Application;
                Document doc = ui.ActiveUIDocument.Document;
                Autodesk.Revit.DB.Categories cas = commandData.Application.ActiveUIDocument.Document.Settings.Categories;
                transaction = new Transaction(doc,"Filter");
                transaction.Start();
                // Both static lists are replaced on every run and are read later by
                // FormSystemClass_Load, which is why they are filled before the dialog is shown.
                listPipeTypeName = HYElementFilter.GetElementNameByClass(typeof(PipingSystemType), doc);
                listMechanicalTypeName = HYElementFilter.GetElementNameByClass(typeof(MechanicalSystemType), doc);
                var viewFamilies = HYElementFilter.GetElementByClass(typeof(Autodesk.Revit.DB.View), doc);
                var view3Ds = HYElementFilter.GetElementByClass(typeof(View3D), doc);
                // The using block disposes the dialog as soon as ShowDialog returns.
                using (SystemSet systemSet = new SystemSet(cas, viewFamilies, view3Ds, doc))
                {
                    systemSet.ShowDialog();
                }
                // Commit runs whatever the dialog returned, so any change made while it was open
                // is kept.
                transaction.Commit();
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A Revit cancellation is reported as success; because Commit was not reached, the
                // finally block rolls the transaction back.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Any other error is shown to the user and reported as Failed, and the finally
                // block then rolls back the uncommitted transaction.
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return Result.Failed;
            }
            finally
            {
                // Rolls back only a transaction that exists and was not committed, which happens
                // when an exception skipped Commit.
                if (transaction != null && transaction.GetStatus() != TransactionStatus.Committed)
                {
                    transaction.RollBack();
                }
                transaction?.Dispose();
            }
        }

        //查找管道类型名称
        private List<string> PipeTypeName(Document doc)
        {
            List<string> typeNames = new List<string>();
            // Collects every element of class PipingSystemType in the document and keeps only its
            // name.
            var pipingSystemTypes = new FilteredElementCollector(doc).OfClass(typeof(PipingSystemType)).ToElements();
            foreach (var item in pipingSystemTypes)
            {
                if (item != null && item is PipingSystemType)
                {
                    typeNames.Add(item.Name);
                }
            }
            return typeNames;
        }
    }

    /// <summary>
    /// 管道系统设置对话框
    /// </summary>
    public class FormSystemClass : Form
    {
        /// <summary>
        /// 引用本类textBox
        /// </summary>
        TextBox textBox;

        /// <summary>
        /// Only used in Dispose, where it is released if set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button ToRightButton;
        private Button ToLeftButton;
        private Button OkButton;
        private Button CancelFormButton;
        private Label SelectLabel;
        private Label SelectedLabel;
        private ListBox SelectedSystem;
        private ListBox SelectSystem;

        /// <summary>
        /// 创建窗体的类的实例
        /// </summary>
        /// <param name="txtBox"></param>
        public FormSystemClass(TextBox txtBox)
        {
            // Must run first, since it creates the controls that the rest of the form uses.
            InitializeComponent();
            textBox = txtBox;
            ShowInTaskbarChange();
            CenterToScreen();
        }

        /// <summary>
        /// 任务栏显示设置
        /// </summary>
        private void ShowInTaskbarChange()
        {
            new WelviVio.LIB.HYProcessTools().ShowInTaskbarChange(this);
        }

        /// <summary>
        /// 初始化时可选系统列表添加数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSystemClass_Load(object sender, EventArgs e)
        {
            // Pipe names are added before duct names, so the available list shows them in that
            // order; a name present in both lists appears twice.
            foreach (var str in Filter.listPipeTypeName)
            {
                SelectSystem.Items.Add(str);
            }
            foreach (var str in Filter.listMechanicalTypeName)
            {
                SelectSystem.Items.Add(str);
            }
        }
 
        /// <summary>
        /// 判断项目是否已在另一个ListBox
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private bool IsNotSameItem(ListBox source, ListBox target)
        {
            // Returns true when the target is empty or nothing is selected. The == on object
            // compares references, so a match needs the very same item instance, not merely equal
            // text.
            bool notSame = true;
            if (target.Items.Count > 0 && source.SelectedItem != null)
            {
                for (int i = 0; i < target.Items.Count; i++)
                {
                    if (source.SelectedItem == target.Items[i])
                    {
                        notSame = false;
                    }
                }
            }
            return notSame;
        }

        /// <summary>
        /// 向右选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToRightButton_Click(object sender, EventArgs e)
        {
            // The item is added to the chosen list before RemoveAt, while SelectedItem and
            // SelectedIndex still point at it.
            if (SelectSystem.SelectedItem != null && IsNotSameItem(SelectSystem, SelectedSystem))
            {
                SelectedSystem.Items.Add(SelectSystem.SelectedItem);
                SelectSystem.Items.RemoveAt(SelectSystem.SelectedIndex);
            }
        }

        /// <summary>
        /// 向左选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToLeftButton_Click(object sender, EventArgs e)
        {
            // Mirrors ToRightButton_Click, moving the selected chosen name back to the available
            // list.
            if (SelectedSystem.SelectedItem != null && IsNotSameItem(SelectedSystem, SelectSystem))
            {
                SelectSystem.Items.Add(SelectedSystem.SelectedItem);
                SelectedSystem.Items.RemoveAt(SelectedSystem.SelectedIndex);
            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // With chosen items "A" and "B" the loop builds "A,B," and TrimEnd leaves "A,B"; the
            // form closes only when at least one name is chosen.
            if (SelectedSystem.Items.Count > 0)
            {
                string str = "";
                for (int i = 0; i < SelectedSystem.Items.Count; i++)
                {
                    str = str + SelectedSystem.Items[i].ToString() + ",";
                }
                textBox.Text = str.TrimEnd(',');
                Close();
            }
            else
            {
                HYMessageBox.Show("您还没有选择参照系统名称，请选择！");
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closes without writing to the caller's TextBox, so its previous text stays.
            Close();
        }

        /// <summary>
        /// Releases the components container, if any, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the available list on the left, the chosen list on the right and the move
        /// buttons between them, and wires the Load handler that fills the available list.
        /// </summary>
        private void InitializeComponent()
        {
            ToRightButton = new Button();
            ToLeftButton = new Button();
            OkButton = new Button();
            CancelFormButton = new Button();
            SelectLabel = new Label();
            SelectedLabel = new Label();
            SelectedSystem = new ListBox();
            SelectSystem = new ListBox();
            this.SuspendLayout();
            // 
            // ToRightButton
            // 
            ToRightButton.Location = new System.Drawing.Point(121, 84);
            ToRightButton.Name = "ToRightButton";
            ToRightButton.Size = new System.Drawing.Size(48, 23);
            ToRightButton.TabIndex = 2;
            ToRightButton.Text = ">>";
            ToRightButton.UseVisualStyleBackColor = true;
            ToRightButton.Click += new EventHandler(ToRightButton_Click);
            // 
            // ToLeftButton
            // 
            ToLeftButton.Location = new System.Drawing.Point(121, 138);
            ToLeftButton.Name = "ToLeftButton";
            ToLeftButton.Size = new System.Drawing.Size(48, 23);
            ToLeftButton.TabIndex = 3;
            ToLeftButton.Text = "<<";
            ToLeftButton.UseVisualStyleBackColor = true;
            ToLeftButton.Click += new EventHandler(ToLeftButton_Click);
            // 
            // OkButton
            // 
            OkButton.Location = new System.Drawing.Point(122, 253);
            OkButton.Name = "OkButton";
            OkButton.Size = new System.Drawing.Size(75, 23);
            OkButton.TabIndex = 4;
            OkButton.Text = "确定";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += new EventHandler(OkButton_Click);
            // 
            // CancelFormButton
            // 
            CancelFormButton.Location = new System.Drawing.Point(203, 253);
            CancelFormButton.Name = "CancelFormButton";
            CancelFormButton.Size = new System.Drawing.Size(75, 23);
            CancelFormButton.TabIndex = 5;
            CancelFormButton.Text = "取消";
            CancelFormButton.UseVisualStyleBackColor = true;
            CancelFormButton.Click += new EventHandler(CancelButton_Click);
            // 
            // SelectLabel
            // 
            SelectLabel.AutoSize = true;
            SelectLabel.Location = new System.Drawing.Point(10, 11);
            SelectLabel.Name = "SelectLabel";
            SelectLabel.Size = new System.Drawing.Size(53, 12);
            SelectLabel.TabIndex = 6;
            SelectLabel.Text = "可选系统";
            // 
            // SelectedLabel
            // 
            SelectedLabel.AutoSize = true;
            SelectedLabel.Location = new System.Drawing.Point(171, 11);
            SelectedLabel.Name = "SelectedLabel";
            SelectedLabel.Size = new System.Drawing.Size(53, 12);
            SelectedLabel.TabIndex = 7;
            SelectedLabel.Text = "已选系统";
            // 
            // SelectedSystem
            // 
            SelectedSystem.FormattingEnabled = true;
            SelectedSystem.ItemHeight = 12;
            SelectedSystem.Location = new System.Drawing.Point(173, 32);
            SelectedSystem.Name = "SelectedSystem";
            SelectedSystem.Size = new System.Drawing.Size(103, 208);
            SelectedSystem.TabIndex = 1;
            // 
            // SelectSystem
            // 
            SelectSystem.FormattingEnabled = true;
            SelectSystem.ItemHeight = 12;
            SelectSystem.Location = new System.Drawing.Point(12, 32);
            SelectSystem.Name = "SelectSystem";
            SelectSystem.Size = new System.Drawing.Size(103, 208);
            SelectSystem.TabIndex = 0;
            // 
            // FormSystemClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 282);
            this.Controls.Add(SelectedLabel);
            this.Controls.Add(SelectLabel);
            this.Controls.Add(CancelFormButton);
            this.Controls.Add(OkButton);
            this.Controls.Add(ToLeftButton);
            this.Controls.Add(ToRightButton);
            this.Controls.Add(SelectedSystem);
            this.Controls.Add(SelectSystem);
            this.Name = "FormSystemClass";
            this.Text = "系统选择";
            this.Load += new EventHandler(FormSystemClass_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
