/*
 * Dialog for viewing and editing keyboard shortcuts of ribbon commands. On load it builds a
 * two-level tree of ribbon menu names, read from XML under Product.DataLocation. It also reads
 * command entries (name, shortcut, path) from per-discipline XML under Product.UserDataLocation
 * into listAll, which backs the grid. Selecting a tree leaf narrows the grid to commands whose
 * path contains that menu name; edited shortcuts are upper-cased, checked for clashes against
 * listAll and stored there. OK, or Yes on Cancel's prompt, writes listAll back into the same XML
 * files, which depend on the product kind and the Discipline flags.
 */
using WelviVio.Controls;
using WelviVio.LIB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio.Plumbing
{
    public class FormShortcutsSetting : Form
    {
        /// <summary>
        /// Set to true when a grid edit is stored into listAll; Cancel prompts to save only while
        /// it is true, and OK resets it after saving.
        /// </summary>
        private bool isChanged = false;
        /// <summary>
        /// Discipline flags read once in the constructor; they are tested with
        /// Product.HasDiscipline only when the product is neither architecture/family leader,
        /// tunnel nor EDD.
        /// </summary>
        Product.DisciplineType Discipline = 0;
        /// <summary>
        /// In-memory list of every command entry: filled by ReadXmlAllMenu, changed by the grid
        /// handlers, written out and then emptied by UpdateNode.
        /// </summary>
        public List<Shortcuts> listAll = new List<Shortcuts>();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TreeView treeView1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormShortcutsSetting()
        {
            // Set before InitializeComponent, so the flags are in place before the Load handler
            // calls GetXmlPaths and GetAppMenuList.
            Discipline = (Product.DisciplineType)Product.GetDisciplineValue();

            //初始化界面控件
            InitializeComponent();
            new HYProcessTools().ShowInTaskbarChange(this);
            this.Icon = Resource.WelviVioIcon;
            this.CenterToScreen();
        }

        /// <summary>
        /// 获取软件的根目录
        /// </summary>
        /// <returns></returns>
        public static string GetAppRootPath()
        {
            // Cuts the path at its last backslash twice, dropping two trailing segments; e.g.
            // "C:\A\B\C" becomes "C:\A\B" and then "C:\A". A path with fewer than two backslashes
            // makes LastIndexOf return -1, and Substring then throws.
            string path = Product.InstallLocation;
            int posIndex = path.LastIndexOf('\\');
            string strSub = path.Substring(0, posIndex);
            posIndex = strSub.LastIndexOf('\\');
            string appRootPath = strSub.Substring(0, posIndex);
            return appRootPath;
        }

        /// <summary>
        /// Returns the user-data XML files that hold shortcut entries. The first three product
        /// branches exclude one another and give one file each. Otherwise one file is added per
        /// discipline flag, in HVAC, drainage, electric order, so the result has zero to three
        /// paths. Paths are not checked for existence; callers skip missing files.
        /// </summary>
        public List<string> GetXmlPaths()
        {
            List<string> xmlPathList = new List<string>();
            if (Product.IsArchitecture() || Product.IsFamliyLeader())
            {
                string xmlPath = Product.UserDataLocation + @"\LCGCmd.xml";
                xmlPathList.Add(xmlPath);
            }
            else if (Product.IsTunnel())
            {
                string xmlPath = Product.UserDataLocation + @"\TunnelCmd.xml";
                xmlPathList.Add(xmlPath);
            }
            else if (Product.IsEDD())
            {
                string xmlPath = Product.UserDataLocation + @"\Mass.xml";
                xmlPathList.Add(xmlPath);
            }
            else
            {
                if (Product.HasDiscipline((int)Discipline, Product.DisciplineType.HVAC))
                {
                    string strHVACXmlfile = Product.UserDataLocation + @"\HVACCmd.xml";
                    xmlPathList.Add(strHVACXmlfile);
                }
                if (Product.HasDiscipline((int)Discipline, Product.DisciplineType.Drainage))
                {
                    string strDrainageXmlFile = Product.UserDataLocation + @"\DrainageCmd.xml";
                    xmlPathList.Add(strDrainageXmlFile);
                }
                if (Product.HasDiscipline((int)Discipline, Product.DisciplineType.Electric))
                {
                    string strElectricXmlFile = Product.UserDataLocation + @"\ElectricalCmd.xml";
                    xmlPathList.Add(strElectricXmlFile);
                }
            }
            return xmlPathList;
        }

        /// <summary>
        /// 获取菜单栏列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetAppMenuList()
        {
            // Collects the menu names shown in the tree, choosing sources by the same branches and
            // order as GetXmlPaths.
            List<string> list = new List<string>();

            if (Product.IsArchitecture() || Product.IsFamliyLeader())
            {
                list.AddRange(GetArchRibbonList());
            }
            else if (Product.IsTunnel())
            {
                list.AddRange(GetTunnelRibbonList());
            }
            else if (Product.IsEDD())
            {
                list.AddRange(GetEDDRibbonList());
            }
            else
            {
                if (Product.HasDiscipline((int)Discipline, Product.DisciplineType.HVAC))
                {
                    list.AddRange(GetHVACRibbonList());
                }
                if (Product.HasDiscipline((int)Discipline, Product.DisciplineType.Drainage))
                {
                    list.AddRange(GetDrainageList());
                }
                if (Product.HasDiscipline((int)Discipline, Product.DisciplineType.Electric))
                {
                    list.AddRange(GetElectricRibbonList());
                }
            }

            // Removes exact duplicates, keeping the first occurrence, since disciplines share
            // ribbon files such as BIMRibbon.xml. The j-- re-checks the item that slid into slot
            // j: for ["A","B","A","A"] with i=0, j=2 is removed, then the new item at j=2 is
            // removed too, giving ["A","B"].
            if (list.Count > 1)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    for (int j = i + 1; j < list.Count; j++)
                    {
                        if (list[i] == list[j])
                        {
                            list.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取暖通菜单栏
        /// </summary>
        /// <returns></returns>
        public List<string> GetHVACRibbonList()
        {
            // HVAC names, in order: pipe, then mechanical accessory, then HVACStuff, then the BIM
            // and fabrication duct ribbons.
            List<string> list = new List<string>();
            //添加管道菜单栏
            string strHVACPipeXmlfile = System.IO.Path.Combine(Product.DataLocation, @"HVACRibbon\Pipe.xml");
            string strHVACXmlfile = System.IO.Path.Combine(Product.DataLocation, @"HVACRibbon\MechanicalAccessory.xml");
            list.AddRange(GetTwoXmlNode(strHVACPipeXmlfile, strHVACXmlfile));

            //添加附件菜单栏
            string strHVACXmlFile = System.IO.Path.Combine(Product.DataLocation, @"HVACRibbon\HVACStuff.xml");
            list.AddRange(GetXmlNode(strHVACXmlFile));

            //添加风管菜单栏
            string strBimRibbon = System.IO.Path.Combine(Product.DataLocation, @"DuctRibbon\BIMRibbon.xml");
            string strBimFabricationRibbon = System.IO.Path.Combine(Product.DataLocation, @"DuctRibbon\BimFabricationRibbon.xml");
            list.AddRange(GetTwoXmlNode(strBimRibbon, strBimFabricationRibbon));
            return list;
        }

        /// <summary>
        /// 获取水暖菜单栏
        /// </summary>
        public List<string> GetDrainageList()
        {
            // Reads HVACStuff.xml and the duct ribbon files as HVAC does, so names repeat when
            // both flags are set; GetAppMenuList drops the repeats.
            List<string> list = new List<string>();

            //添加管道菜单栏
            string strDrainageXmlfile = System.IO.Path.Combine(Product.DataLocation, @"GSGRibbon\Pipe.xml");
            string strHVACXmlfile = System.IO.Path.Combine(Product.DataLocation, @"HVACRibbon\HVACStuff.xml");
            list.AddRange(GetTwoXmlNode(strDrainageXmlfile, strHVACXmlfile));

            //添加风管菜单栏
            string strBimRibbon = System.IO.Path.Combine(Product.DataLocation, @"DuctRibbon\BIMRibbon.xml");
            string strBimFabricationRibbon = System.IO.Path.Combine(Product.DataLocation, @"DuctRibbon\BimFabricationRibbon.xml");
            list.AddRange(GetTwoXmlNode(strBimRibbon, strBimFabricationRibbon));
            return list;
        }

        /// <summary>
        /// 获取电气菜单栏列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetElectricRibbonList()
        {
            // Electric.xml names come first, then BIMRibbon.xml names.
            string strElectricXmlfile = System.IO.Path.Combine(Product.DataLocation, @"JDLRibbon\Electric.xml");
            string strBimRibbon = System.IO.Path.Combine(Product.DataLocation, @"DuctRibbon\BIMRibbon.xml");
            return GetTwoXmlNode(strElectricXmlfile, strBimRibbon);
        }

        public List<string> GetArchRibbonList()
        {
            // Single source for architecture and family-leader products.
            string strArchLeader = System.IO.Path.Combine(Product.DataLocation, @"LeaderRibbon\ArchLeader.xml");
            return GetXmlNode(strArchLeader);
        }

        public List<string> GetTunnelRibbonList()
        {
            // Reads the same ArchLeader.xml file as GetArchRibbonList.
            string strTunnelXmlfile = System.IO.Path.Combine(Product.DataLocation, @"LeaderRibbon\ArchLeader.xml");
            return GetXmlNode(strTunnelXmlfile);
        }

        public List<string> GetEDDRibbonList()
        {
            // Single source for EDD products.
            string strEddXmlfile = System.IO.Path.Combine(Product.DataLocation, @"EDDRibbon\EDD.xml");
            return GetXmlNode(strEddXmlfile);
        }

        /// <summary>
        /// 获取两个Xml文档
        /// </summary>
        /// <param name="strA"></param>
        /// <param name="strB"></param>
        /// <returns></returns>
        public List<string> GetTwoXmlNode(string strA, string strB)
        {
            // Returns the value of the first attribute of each child of A's root element, then of
            // B's, in document order. If either file is missing it returns null, and neither
            // file's names are returned. Every child of both roots must carry at least one
            // attribute, since Attributes.Item(0) is read unguarded.
            if (File.Exists(strA) && File.Exists(strB))
            {
                List<string> list = new List<string>();
                XmlDocument xmlDocA = new XmlDocument();
                XmlDocument xmlDocB = new XmlDocument();
                xmlDocA.Load(strA);
                xmlDocB.Load(strB);
                XmlElement rootA = xmlDocA.DocumentElement;
                XmlElement rootB = xmlDocB.DocumentElement;
                foreach (XmlNode node in rootA.ChildNodes)
                {
                    list.Add(node.Attributes.Item(0).Value);
                }
                foreach (XmlNode node in rootB.ChildNodes)
                {
                    list.Add(node.Attributes.Item(0).Value);
                }
                return list;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取一个Xml文档
        /// </summary>
        /// <param name="strA"></param>
        /// <returns></returns>
        public List<string> GetXmlNode(string strA)
        {
            // Single-file form of GetTwoXmlNode: the first-attribute value of each child of the
            // root, or null if the file is missing.
            if (File.Exists(strA))
            {
                List<string> list = new List<string>();
                XmlDocument xmlDocA = new XmlDocument();
                xmlDocA.Load(strA);
                XmlElement rootA = xmlDocA.DocumentElement;
                foreach (XmlNode node in rootA.ChildNodes)
                {
                    list.Add(node.Attributes.Item(0).Value);
                }
                return list;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 读取全部菜单
        /// </summary>
        public void ReadXmlAllMenu()
        {
            // Turns each root child of every existing file into a Shortcuts entry by attribute
            // position. With four attributes, item 0 is the name, item 2 the shortcut and item 3
            // the path. With three, item 0 is the name and item 2 the path, with an empty
            // shortcut. Item 1 is never read, and children with other counts are skipped. An
            // exception shows its message and stops reading, keeping the entries already added.
            try
            {
                List<string> listxmlfile = GetXmlPaths();
                foreach (string strxmlfile in listxmlfile)
                {
                    if (File.Exists(strxmlfile))
                    {
                        XmlDocument XmlDoc = new XmlDocument();
                        XmlDoc.Load(strxmlfile);
                        foreach (XmlNode node in XmlDoc.DocumentElement.ChildNodes)
                        {
                            if (node.Attributes.Count == 4)
                            {
                                Shortcuts shortcuts = new Shortcuts();
                                shortcuts.CommandName = node.Attributes.Item(0).Value;
                                shortcuts.Shortcut = node.Attributes.Item(2).Value;
                                shortcuts.Paths = node.Attributes.Item(3).Value;

                                if (!listAll.Contains(shortcuts))
                                {
                                    listAll.Add(shortcuts);
                                }
                            }
                            else if (node.Attributes.Count == 3)
                            {
                                Shortcuts shortcut = new Shortcuts();
                                shortcut.CommandName = node.Attributes.Item(0).Value;
                                shortcut.Shortcut = "";
                                shortcut.Paths = node.Attributes.Item(2).Value;

                                if (!listAll.Contains(shortcut))
                                {
                                    listAll.Add(shortcut);
                                }
                            }
                        }
                    }
                }

                // The same command and path can come from more than one discipline file. Entries
                // equal in both CommandName and Paths are cut to the first one read, so the
                // earlier file's shortcut wins. The j-- re-checks the shifted item, as in
                // GetAppMenuList.
                if (listAll.Count > 1)
                {
                    for (int i = 0; i < listAll.Count; i++)
                    {
                        for (int j = i + 1; j < listAll.Count; j++)
                        {
                            if (listAll[i].CommandName == listAll[j].CommandName && listAll[i].Paths == listAll[j].Paths)
                            {
                                listAll.Remove(listAll[j]);
                                j--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WelviVio.Controls.HYMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 获取子节点列表
        /// </summary>
        /// <param name="str"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<Shortcuts> ChildList(string str, List<Shortcuts> list)
        {
            // Keeps entries whose Paths contains the trimmed name followed by a backslash, in list
            // order. E.g. "Pipe" matches "R\Pipe\Valve" and also "R\XPipe\Valve", but not "R\Pipe"
            // with no trailing backslash.
            List<Shortcuts> tmpList = new List<Shortcuts>();
            foreach (Shortcuts shortcuts in list)
            {
                if (shortcuts.Paths.Contains(str.Trim() + @"\"))
                {
                    tmpList.Add(shortcuts);
                }
            }
            return tmpList;
        }

        /// <summary>
        /// 初始化树（Tree）
        /// </summary>
        public void InitTreeview()
        {
            // Builds a root node titled from resources, with one child per menu name, so the tree
            // has exactly two levels; AfterSelect tells leaves from the root by that.
            // GetAppMenuList runs twice, re-reading the files. Exceptions are swallowed, which can
            // leave only the root or part of its children.
            try
            {
                TreeNode treeNode = new TreeNode();
                treeNode.Text = ELRONEX.Drainage.Properties.Resources.TreeNodeTitle;
                this.treeView1.Nodes.Add(treeNode);
                if (GetAppMenuList().Count > 0)
                {
                    foreach (string str in GetAppMenuList())
                    {
                        TreeNode treeNode1 = new TreeNode();
                        treeNode1.Text = str.Trim();
                        treeNode.Nodes.Add(treeNode1);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// 初始化界面显示内容
        /// </summary>
        private void FormShortcutsSetting_Load(object sender, EventArgs e)
        {
            // Order matters: the tree and listAll are filled first, and the columns are created
            // before any rows are added. The handlers read cells 0, 1 and 2 as name, shortcut and
            // path, so the column order must match the items arrays. Only column 1 is editable.
            textBox1.Enabled = false;
            InitTreeview();
            ReadXmlAllMenu();

            //第一列
            var FirstColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = ELRONEX.Drainage.Properties.Resources.ShortcutsColumnOneHeaderText,
                Width = 150,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = true
            };
            dataGridView1.Columns.AddRange(FirstColumn);

            //第二列
            var SecondColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = ELRONEX.Drainage.Properties.Resources.ShortcutsColumnTwoHeaderText,
                Width = 100,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = false
            };
            dataGridView1.Columns.AddRange(SecondColumn);

            //第三列
            var ThirdColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = ELRONEX.Drainage.Properties.Resources.ShortcutsColumnThreeHeaderText,
                Width = 180,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = true
            };
            dataGridView1.Columns.AddRange(ThirdColumn);

            // Starts by showing every entry; the first row is deselected only when at least one
            // row exists, since Rows[0] needs one.
            dataGridView1.Rows.Clear();
            if (listAll.Count > 0)
            {
                foreach (Shortcuts shortcuts in listAll)
                {
                    object[] items = { shortcuts.CommandName, shortcuts.Shortcut, shortcuts.Paths };
                    dataGridView1.Rows.Add(items);
                }
                dataGridView1.Rows[0].Selected = false;
            }
            // Only textBox1_TextChanged enables this button again, and only for non-blank text.
            buttonSave.Enabled = false;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 确定按钮单击事件
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Saves even when nothing was edited, so every existing shortcut file is rewritten and
            // listAll is emptied before the form closes.
            SaveShortcuts();
            isChanged = false;
            Close();
        }

        /// <summary>
        /// 保存快捷键
        /// </summary>
        private void SaveShortcuts()
        {
            // The information message appears only when UpdateNode succeeds; on failure UpdateNode
            // has already shown its error.
            if (UpdateNode())
            {
                WelviVio.Controls.HYMessageBox.Information(ELRONEX.Drainage.Properties.Resources.MessageBoxInformation);
            }
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private bool UpdateNode()
        {
            // For each existing file, matches every listAll entry to the first root child with the
            // same name (attribute 0) and the same path, and writes the shortcut. Each file is
            // saved even if nothing matched. On success listAll is emptied; on failure the error
            // is shown and false returned, and files already saved stay saved.
            try
            {
                List<string> listxmlfile = GetXmlPaths();
                foreach (string strxmlfile in listxmlfile)
                {
                    if (File.Exists(strxmlfile))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(strxmlfile);
                        XmlElement xmlElement = xmlDoc.DocumentElement;
                        foreach (Shortcuts shortcuts in listAll)
                        {
                            foreach (XmlNode node in xmlElement.ChildNodes)
                            {
                                if (shortcuts.CommandName == node.Attributes.Item(0).Value)
                                {
                                    // A four-attribute node already has the shortcut at item 2 and
                                    // the path at item 3, so only item 2 is overwritten.
                                    if (node.Attributes.Count == 4 && shortcuts.Paths == node.Attributes.Item(3).Value)
                                    {
                                        node.Attributes.Item(2).Value = shortcuts.Shortcut;
                                        break;

                                    }
                                    else if (node.Attributes.Count == 3 && shortcuts.Paths == node.Attributes.Item(2).Value)
                                    {
                                        // A three-attribute node has its path (item 2) removed,
                                        // then Shortkey and Path are appended. This gives the
                                        // four-attribute layout that ReadXmlAllMenu reads:
                                        // shortcut at 2, path at 3.
                                        node.Attributes.RemoveAt(2);
                                        XMLOperating.AddAttribute(node as XmlElement, "Shortkey", shortcuts.Shortcut);
                                        XMLOperating.AddAttribute(node as XmlElement, "Path", shortcuts.Paths);
                                        break;
                                    }
                                }
                            }
                        }
                        xmlDoc.Save(strxmlfile);
                    }
                }
                // Emptying listAll means the rows still shown no longer match any entry until the
                // data is read again.
                listAll.Clear();
                return true;
            }
            catch (Exception ex)
            {
                WelviVio.Controls.HYMessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 取消按钮单击事件
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // With no stored edits it closes at once. Otherwise Yes saves and closes, No closes
            // without saving, and any other result leaves the form open.
            if (!isChanged)
            {
                Close();
                return;
            }

            DialogResult Save = WelviVio.Controls.HYMessageBox.Show(ELRONEX.Drainage.Properties.Resources.MessageBoxSaveText, MessageBoxButtons.YesNo);
            if (Save == DialogResult.Yes)
            {
                SaveShortcuts();
                Close();
                return;
            }
            else if (Save == DialogResult.No)
            {
                Close();
            }
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only text leaves the button as it is; it is never disabled here.
            if (textBox1.Text.Trim() != "")
            {
                buttonSave.Enabled = true;
            }
        }

        /// <summary>
        /// 单击单元格开始编辑
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Starts editing on a single click without selecting the existing text; on the
            // read-only columns 0 and 2 no edit begins.
            dataGridView1.BeginEdit(false);
        }

        /// <summary>
        /// Highlights the new node (BeforeSelect has reset the old one) and refills the grid. A
        /// node without children, i.e. a menu name, shows the entries from ChildList; the root
        /// shows all of listAll. Any exception is ignored, which can leave the grid partly filled.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                this.treeView1.SelectedNode.BackColor = Color.DodgerBlue;
                this.treeView1.SelectedNode.ForeColor = Color.White;
                dataGridView1.Rows.Clear();
                if (e.Node.Nodes == null || e.Node.Nodes.Count < 1)
                {
                    List<Shortcuts> tmpList = ChildList(e.Node.Text, listAll);
                    if (tmpList.Count > 0)
                    {
                        foreach (Shortcuts shortcuts in tmpList)
                        {
                            object[] items = { shortcuts.CommandName, shortcuts.Shortcut, shortcuts.Paths };
                            dataGridView1.Rows.Add(items);
                        }
                        // Rows[0] is only touched after at least one row has been added.
                        dataGridView1.Rows[0].Selected = false;
                    }
                    textBox1.Enabled = false;
                }
                else
                {
                    dataGridView1.Rows.Clear();
                    if (listAll.Count > 0)
                    {
                        foreach (Shortcuts shortcuts in listAll)
                        {
                            object[] items = { shortcuts.CommandName, shortcuts.Shortcut, shortcuts.Paths };
                            dataGridView1.Rows.Add(items);
                        }
                        dataGridView1.Rows[0].Selected = false;
                    }
                    textBox1.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // SelectedNode is still the old node here, so its colours go back to black on white
            // before AfterSelect colours the new one.
            if (this.treeView1.SelectedNode != null)
            {
                this.treeView1.SelectedNode.BackColor = Color.White;
                this.treeView1.SelectedNode.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 解析值单元格变化事件（修改后解析）
        /// </summary>
        private void dataGridView1_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Every committed edit is upper-cased, so "ab" is stored and compared as "AB".
            // ParsingApplied tells the grid to use e.Value as it is, without its own parsing.
            e.Value = e.Value.ToString().ToUpper();
            e.ParsingApplied = true;
        }

        /// <summary>
        /// 单元格内容改变事件
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!dataGridView1.IsCurrentCellInEditMode) return;//Mono的Rows.Add也触发此事件，只处理用户编辑
            #region 检测快捷键是否已被占用      
            // Ends true only if some other entry already uses the new value, because the loop
            // below breaks on the first match.
            bool flag = false;
            if (dataGridView1.CurrentCell.Value.ToString() != "")
            {
                // Search for an entry whose shortcut equals the new value; on a match the user is
                // asked whether to reuse it.
                foreach (Shortcuts shortcuts in listAll)
                {
                    if (shortcuts.Shortcut == dataGridView1.CurrentCell.Value.ToString())
                    {
                        flag = true;
                        DialogResult dialogResult = WelviVio.Controls.HYMessageBox.Show(ELRONEX.Drainage.Properties.Resources.MessageBoxShowText1 + shortcuts.CommandName + ELRONEX.Drainage.Properties.Resources.MessageBoxShowText2, MessageBoxButtons.OKCancel);
                        // OK stores the new shortcut on the edited row's entry, found by name
                        // (cell 0) and path (cell 2); the clashing entry keeps its shortcut
                        // unchanged.
                        if (dialogResult == DialogResult.OK)
                        {
                            foreach (Shortcuts srt in listAll)
                            {
                                if (srt.CommandName == dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[0].Value.ToString() && srt.Paths == dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[2].Value.ToString())
                                {
                                    srt.Shortcut = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[1].Value.ToString();
                                    break;
                                }
                            }
                            textBox1.Text = "";
                            isChanged = true;
                            break;
                        }
                        else if (dialogResult == DialogResult.Cancel)
                        {
                            // Cancel blanks the edited cell and ends the search.
                            dataGridView1.CurrentCell.Value = "";
                            break;
                        }
                    }
                    else
                    {
                        // A non-match only moves on; flag is reset here but can end true only
                        // through a break after a match.
                        flag = false;
                        continue;
                    }
                }
                if (!flag)
                {
                    // No clash: the value is copied into column 1 of the current row, which is the
                    // cell being edited. The entry with the same name and path then receives it,
                    // and isChanged is set.
                    dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[1].Value = dataGridView1.CurrentCell.Value;
                    foreach (Shortcuts shortcuts in listAll)
                    {
                        if (shortcuts.CommandName == dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[0].Value.ToString() && shortcuts.Paths == dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[2].Value.ToString())
                        {
                            shortcuts.Shortcut = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[1].Value.ToString();
                            break;
                        }
                    }
                    textBox1.Text = "";
                    isChanged = true;
                    return;
                }
            }
            else if (dataGridView1.CurrentCell.Value.ToString() == "")
            {
                // A cleared shortcut writes the empty string into the matching entry. isChanged is
                // not set on this path, so Cancel alone does not prompt for it.
                foreach (Shortcuts shortcuts in listAll)
                {
                    if (shortcuts.CommandName == dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[0].Value.ToString() && shortcuts.Paths == dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[2].Value.ToString())
                    {
                        shortcuts.Shortcut = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[1].Value.ToString();
                        break;
                    }
                }
                return;
            }
            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on explicit disposal, then lets the base form dispose
            // its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid allows no new rows and selects one full row at a time. The
        /// label, the save button and the text box are created invisible, and the text box
        /// upper-cases its input. OK and Cancel are the form's accept and cancel buttons, and the
        /// event wiring here connects the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(173, 12);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(473, 362);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridView1_CellParsing);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 397);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "快捷键：";
            this.label1.Visible = false;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(178, 393);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Visible = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(479, 393);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(566, 393);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBox1
            // 
            this.textBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox1.Location = new System.Drawing.Point(85, 393);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(82, 21);
            this.textBox1.TabIndex = 7;
            this.textBox1.Visible = false;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(11, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(156, 362);
            this.treeView1.TabIndex = 8;
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // FormShortcutsSetting
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(658, 430);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormShortcutsSetting";
            this.Text = "快捷键设置";
            this.Load += new System.EventHandler(this.FormShortcutsSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
