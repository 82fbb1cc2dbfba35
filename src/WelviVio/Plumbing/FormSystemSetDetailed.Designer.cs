using System.Windows.Forms;

namespace WelviVio.Plumbing
{
    partial class FormSystemSetDetailed
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSystem = new System.Windows.Forms.Label();
            this.labelSpace = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelCold = new System.Windows.Forms.Label();
            this.textBoxColdSpace = new System.Windows.Forms.TextBox();
            this.buttonColdSelect = new System.Windows.Forms.Button();
            this.textBoxColdBottom = new System.Windows.Forms.TextBox();
            this.textBoxColdTop = new System.Windows.Forms.TextBox();
            this.labelHotWater = new System.Windows.Forms.Label();
            this.textBoxHotWaterSpace = new System.Windows.Forms.TextBox();
            this.buttonHotWaterSelect = new System.Windows.Forms.Button();
            this.textBoxHotWaterBottom = new System.Windows.Forms.TextBox();
            this.textBoxHotWaterTop = new System.Windows.Forms.TextBox();
            this.labelRainWater = new System.Windows.Forms.Label();
            this.textBoxRainWaterSpace = new System.Windows.Forms.TextBox();
            this.buttonRainWaterSelect = new System.Windows.Forms.Button();
            this.textBoxRainWaterBottom = new System.Windows.Forms.TextBox();
            this.textBoxRainWaterTop = new System.Windows.Forms.TextBox();
            this.labelSewage = new System.Windows.Forms.Label();
            this.textBoxSewageSpace = new System.Windows.Forms.TextBox();
            this.buttonSewageSelect = new System.Windows.Forms.Button();
            this.textBoxSewageBottom = new System.Windows.Forms.TextBox();
            this.textBoxSewageTop = new System.Windows.Forms.TextBox();
            this.labelFireWater = new System.Windows.Forms.Label();
            this.textBoxFireWaterSpace = new System.Windows.Forms.TextBox();
            this.buttonFireWaterSelect = new System.Windows.Forms.Button();
            this.textBoxFireWaterBottom = new System.Windows.Forms.TextBox();
            this.textBoxFireWaterTop = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSystem
            // 
            this.labelSystem.AutoSize = true;
            this.labelSystem.Location = new System.Drawing.Point(14, 11);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new System.Drawing.Size(29, 12);
            this.labelSystem.TabIndex = 0;
            this.labelSystem.Text = "系统";
            // 
            // labelSpace
            // 
            this.labelSpace.AutoSize = true;
            this.labelSpace.Location = new System.Drawing.Point(86, 11);
            this.labelSpace.Name = "labelSpace";
            this.labelSpace.Size = new System.Drawing.Size(53, 12);
            this.labelSpace.TabIndex = 1;
            this.labelSpace.Text = "系统名称";
            // 
            // labelBottom
            // 
            this.labelBottom.AutoSize = true;
            this.labelBottom.Location = new System.Drawing.Point(276, 11);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(65, 12);
            this.labelBottom.TabIndex = 2;
            this.labelBottom.Text = "底标高(m)";
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(354, 11);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(65, 12);
            this.labelTop.TabIndex = 3;
            this.labelTop.Text = "顶标高(m)";
            // 
            // labelCold
            // 
            this.labelCold.AutoSize = true;
            this.labelCold.Location = new System.Drawing.Point(14, 37);
            this.labelCold.Name = "labelCold";
            this.labelCold.Size = new System.Drawing.Size(29, 12);
            this.labelCold.TabIndex = 4;
            this.labelCold.Text = "给水";
            // 
            // textBoxColdSpace
            // 
            this.textBoxColdSpace.Location = new System.Drawing.Point(86, 33);
            this.textBoxColdSpace.Name = "textBoxColdSpace";
            this.textBoxColdSpace.Size = new System.Drawing.Size(150, 21);
            this.textBoxColdSpace.TabIndex = 5;
            // 
            // buttonColdSelect
            // 
            this.buttonColdSelect.Location = new System.Drawing.Point(240, 32);
            this.buttonColdSelect.Name = "buttonColdSelect";
            this.buttonColdSelect.Size = new System.Drawing.Size(30, 23);
            this.buttonColdSelect.TabIndex = 6;
            this.buttonColdSelect.Text = "...";
            this.buttonColdSelect.UseVisualStyleBackColor = true;
            this.buttonColdSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // textBoxColdBottom
            // 
            this.textBoxColdBottom.Location = new System.Drawing.Point(276, 33);
            this.textBoxColdBottom.Name = "textBoxColdBottom";
            this.textBoxColdBottom.Size = new System.Drawing.Size(70, 21);
            this.textBoxColdBottom.TabIndex = 7;
            // 
            // textBoxColdTop
            // 
            this.textBoxColdTop.Location = new System.Drawing.Point(354, 33);
            this.textBoxColdTop.Name = "textBoxColdTop";
            this.textBoxColdTop.Size = new System.Drawing.Size(70, 21);
            this.textBoxColdTop.TabIndex = 8;
            // 
            // labelHotWater
            // 
            this.labelHotWater.AutoSize = true;
            this.labelHotWater.Location = new System.Drawing.Point(14, 64);
            this.labelHotWater.Name = "labelHotWater";
            this.labelHotWater.Size = new System.Drawing.Size(53, 12);
            this.labelHotWater.TabIndex = 9;
            this.labelHotWater.Text = "热水给水";
            // 
            // textBoxHotWaterSpace
            // 
            this.textBoxHotWaterSpace.Location = new System.Drawing.Point(86, 60);
            this.textBoxHotWaterSpace.Name = "textBoxHotWaterSpace";
            this.textBoxHotWaterSpace.Size = new System.Drawing.Size(150, 21);
            this.textBoxHotWaterSpace.TabIndex = 10;
            // 
            // buttonHotWaterSelect
            // 
            this.buttonHotWaterSelect.Location = new System.Drawing.Point(240, 59);
            this.buttonHotWaterSelect.Name = "buttonHotWaterSelect";
            this.buttonHotWaterSelect.Size = new System.Drawing.Size(30, 23);
            this.buttonHotWaterSelect.TabIndex = 11;
            this.buttonHotWaterSelect.Text = "...";
            this.buttonHotWaterSelect.UseVisualStyleBackColor = true;
            this.buttonHotWaterSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // textBoxHotWaterBottom
            // 
            this.textBoxHotWaterBottom.Location = new System.Drawing.Point(276, 60);
            this.textBoxHotWaterBottom.Name = "textBoxHotWaterBottom";
            this.textBoxHotWaterBottom.Size = new System.Drawing.Size(70, 21);
            this.textBoxHotWaterBottom.TabIndex = 12;
            // 
            // textBoxHotWaterTop
            // 
            this.textBoxHotWaterTop.Location = new System.Drawing.Point(354, 60);
            this.textBoxHotWaterTop.Name = "textBoxHotWaterTop";
            this.textBoxHotWaterTop.Size = new System.Drawing.Size(70, 21);
            this.textBoxHotWaterTop.TabIndex = 13;
            // 
            // labelRainWater
            // 
            this.labelRainWater.AutoSize = true;
            this.labelRainWater.Location = new System.Drawing.Point(14, 91);
            this.labelRainWater.Name = "labelRainWater";
            this.labelRainWater.Size = new System.Drawing.Size(53, 12);
            this.labelRainWater.TabIndex = 14;
            this.labelRainWater.Text = "雨水排水";
            // 
            // textBoxRainWaterSpace
            // 
            this.textBoxRainWaterSpace.Location = new System.Drawing.Point(86, 87);
            this.textBoxRainWaterSpace.Name = "textBoxRainWaterSpace";
            this.textBoxRainWaterSpace.Size = new System.Drawing.Size(150, 21);
            this.textBoxRainWaterSpace.TabIndex = 15;
            // 
            // buttonRainWaterSelect
            // 
            this.buttonRainWaterSelect.Location = new System.Drawing.Point(240, 86);
            this.buttonRainWaterSelect.Name = "buttonRainWaterSelect";
            this.buttonRainWaterSelect.Size = new System.Drawing.Size(30, 23);
            this.buttonRainWaterSelect.TabIndex = 16;
            this.buttonRainWaterSelect.Text = "...";
            this.buttonRainWaterSelect.UseVisualStyleBackColor = true;
            this.buttonRainWaterSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // textBoxRainWaterBottom
            // 
            this.textBoxRainWaterBottom.Location = new System.Drawing.Point(276, 87);
            this.textBoxRainWaterBottom.Name = "textBoxRainWaterBottom";
            this.textBoxRainWaterBottom.Size = new System.Drawing.Size(70, 21);
            this.textBoxRainWaterBottom.TabIndex = 17;
            // 
            // textBoxRainWaterTop
            // 
            this.textBoxRainWaterTop.Location = new System.Drawing.Point(354, 87);
            this.textBoxRainWaterTop.Name = "textBoxRainWaterTop";
            this.textBoxRainWaterTop.Size = new System.Drawing.Size(70, 21);
            this.textBoxRainWaterTop.TabIndex = 18;
            // 
            // labelSewage
            // 
            this.labelSewage.AutoSize = true;
            this.labelSewage.Location = new System.Drawing.Point(14, 118);
            this.labelSewage.Name = "labelSewage";
            this.labelSewage.Size = new System.Drawing.Size(29, 12);
            this.labelSewage.TabIndex = 19;
            this.labelSewage.Text = "污水";
            // 
            // textBoxSewageSpace
            // 
            this.textBoxSewageSpace.Location = new System.Drawing.Point(86, 114);
            this.textBoxSewageSpace.Name = "textBoxSewageSpace";
            this.textBoxSewageSpace.Size = new System.Drawing.Size(150, 21);
            this.textBoxSewageSpace.TabIndex = 20;
            // 
            // buttonSewageSelect
            // 
            this.buttonSewageSelect.Location = new System.Drawing.Point(240, 113);
            this.buttonSewageSelect.Name = "buttonSewageSelect";
            this.buttonSewageSelect.Size = new System.Drawing.Size(30, 23);
            this.buttonSewageSelect.TabIndex = 21;
            this.buttonSewageSelect.Text = "...";
            this.buttonSewageSelect.UseVisualStyleBackColor = true;
            this.buttonSewageSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // textBoxSewageBottom
            // 
            this.textBoxSewageBottom.Location = new System.Drawing.Point(276, 114);
            this.textBoxSewageBottom.Name = "textBoxSewageBottom";
            this.textBoxSewageBottom.Size = new System.Drawing.Size(70, 21);
            this.textBoxSewageBottom.TabIndex = 22;
            // 
            // textBoxSewageTop
            // 
            this.textBoxSewageTop.Location = new System.Drawing.Point(354, 114);
            this.textBoxSewageTop.Name = "textBoxSewageTop";
            this.textBoxSewageTop.Size = new System.Drawing.Size(70, 21);
            this.textBoxSewageTop.TabIndex = 23;
            // 
            // labelFireWater
            // 
            this.labelFireWater.AutoSize = true;
            this.labelFireWater.Location = new System.Drawing.Point(14, 145);
            this.labelFireWater.Name = "labelFireWater";
            this.labelFireWater.Size = new System.Drawing.Size(41, 12);
            this.labelFireWater.TabIndex = 24;
            this.labelFireWater.Text = "消火栓";
            // 
            // textBoxFireWaterSpace
            // 
            this.textBoxFireWaterSpace.Location = new System.Drawing.Point(86, 141);
            this.textBoxFireWaterSpace.Name = "textBoxFireWaterSpace";
            this.textBoxFireWaterSpace.Size = new System.Drawing.Size(150, 21);
            this.textBoxFireWaterSpace.TabIndex = 25;
            // 
            // buttonFireWaterSelect
            // 
            this.buttonFireWaterSelect.Location = new System.Drawing.Point(240, 140);
            this.buttonFireWaterSelect.Name = "buttonFireWaterSelect";
            this.buttonFireWaterSelect.Size = new System.Drawing.Size(30, 23);
            this.buttonFireWaterSelect.TabIndex = 26;
            this.buttonFireWaterSelect.Text = "...";
            this.buttonFireWaterSelect.UseVisualStyleBackColor = true;
            this.buttonFireWaterSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // textBoxFireWaterBottom
            // 
            this.textBoxFireWaterBottom.Location = new System.Drawing.Point(276, 141);
            this.textBoxFireWaterBottom.Name = "textBoxFireWaterBottom";
            this.textBoxFireWaterBottom.Size = new System.Drawing.Size(70, 21);
            this.textBoxFireWaterBottom.TabIndex = 27;
            // 
            // textBoxFireWaterTop
            // 
            this.textBoxFireWaterTop.Location = new System.Drawing.Point(354, 141);
            this.textBoxFireWaterTop.Name = "textBoxFireWaterTop";
            this.textBoxFireWaterTop.Size = new System.Drawing.Size(70, 21);
            this.textBoxFireWaterTop.TabIndex = 28;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(268, 173);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 29;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(349, 173);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 30;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormSystemSetDetailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 206);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxFireWaterTop);
            this.Controls.Add(this.textBoxFireWaterBottom);
            this.Controls.Add(this.buttonFireWaterSelect);
            this.Controls.Add(this.textBoxFireWaterSpace);
            this.Controls.Add(this.labelFireWater);
            this.Controls.Add(this.textBoxSewageTop);
            this.Controls.Add(this.textBoxSewageBottom);
            this.Controls.Add(this.buttonSewageSelect);
            this.Controls.Add(this.textBoxSewageSpace);
            this.Controls.Add(this.labelSewage);
            this.Controls.Add(this.textBoxRainWaterTop);
            this.Controls.Add(this.textBoxRainWaterBottom);
            this.Controls.Add(this.buttonRainWaterSelect);
            this.Controls.Add(this.textBoxRainWaterSpace);
            this.Controls.Add(this.labelRainWater);
            this.Controls.Add(this.textBoxHotWaterTop);
            this.Controls.Add(this.textBoxHotWaterBottom);
            this.Controls.Add(this.buttonHotWaterSelect);
            this.Controls.Add(this.textBoxHotWaterSpace);
            this.Controls.Add(this.labelHotWater);
            this.Controls.Add(this.textBoxColdTop);
            this.Controls.Add(this.textBoxColdBottom);
            this.Controls.Add(this.buttonColdSelect);
            this.Controls.Add(this.textBoxColdSpace);
            this.Controls.Add(this.labelCold);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.labelBottom);
            this.Controls.Add(this.labelSpace);
            this.Controls.Add(this.labelSystem);
            this.Name = "FormSystemSetDetailed";
            this.Text = "详细设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label labelSystem;
        private Label labelSpace;
        private Label labelBottom;
        private Label labelTop;
        private Label labelCold;
        private TextBox textBoxColdSpace;
        private Button buttonColdSelect;
        private TextBox textBoxColdBottom;
        private TextBox textBoxColdTop;
        private Label labelHotWater;
        private TextBox textBoxHotWaterSpace;
        private Button buttonHotWaterSelect;
        private TextBox textBoxHotWaterBottom;
        private TextBox textBoxHotWaterTop;
        private Label labelRainWater;
        private TextBox textBoxRainWaterSpace;
        private Button buttonRainWaterSelect;
        private TextBox textBoxRainWaterBottom;
        private TextBox textBoxRainWaterTop;
        private Label labelSewage;
        private TextBox textBoxSewageSpace;
        private Button buttonSewageSelect;
        private TextBox textBoxSewageBottom;
        private TextBox textBoxSewageTop;
        private Label labelFireWater;
        private TextBox textBoxFireWaterSpace;
        private Button buttonFireWaterSelect;
        private TextBox textBoxFireWaterBottom;
        private TextBox textBoxFireWaterTop;
        private Button buttonOK;
        private Button buttonCancel;

    }
}
