/*
 * Edits the name and bottom and top elevations, in metres, of five piping systems. The constructor
 * fills one row of text boxes per entry in systemNames from
 * ShortcutStorage.LoadCategoryParameters. Four control arrays share systemNames' order, so index i
 * means the same system everywhere. The "..." buttons open FormSystemClass on their row's name
 * box. OK rejects non-numeric elevations, then rewrites matching child elements of FilterSetInfo
 * in SystemSet.path; Cancel closes without writing.
 */
using Autodesk.Revit.DB;
using WelviVio.LIB;
using WelviVio.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ShortcutData;

namespace WelviVio.Plumbing
{
    /// <summary>
    /// 系统详细设置：各系统的系统名称及底、顶标高（米）
    /// </summary>
    public partial class FormSystemSetDetailed : Form
    {
        /// <summary>
        /// 配置文件中各系统的节点名称，与界面各行对应
        /// </summary>
        private static readonly string[] systemNames = { "Pipe_Cold", "Pipe_Hot", "Pipe_Rain", "Pipe_Sanitary", "Pipe_Fire" };
        /// <summary>
        /// 当前文档
        /// </summary>
        Document oDoc;
        /// <summary>
        /// Parallel to systemNames: reordering either array without the others mismatches rows and
        /// configuration nodes.
        /// </summary>
        TextBox[] spaceBoxes;
        TextBox[] bottomBoxes;
        TextBox[] topBoxes;
        Button[] selectButtons;

        /// <summary>
        /// 构造方法：从配置文件读取各系统的设定值
        /// </summary>
        /// <param name="doc">当前文档</param>
        public FormSystemSetDetailed(Document doc)
        {
            InitializeComponent();
            new HYProcessTools().ShowInTaskbarChange(this);
            oDoc = doc;
            spaceBoxes = new[] { textBoxColdSpace, textBoxHotWaterSpace, textBoxRainWaterSpace, textBoxSewageSpace, textBoxFireWaterSpace };
            bottomBoxes = new[] { textBoxColdBottom, textBoxHotWaterBottom, textBoxRainWaterBottom, textBoxSewageBottom, textBoxFireWaterBottom };
            topBoxes = new[] { textBoxColdTop, textBoxHotWaterTop, textBoxRainWaterTop, textBoxSewageTop, textBoxFireWaterTop };
            selectButtons = new[] { buttonColdSelect, buttonHotWaterSelect, buttonRainWaterSelect, buttonSewageSelect, buttonFireWaterSelect };
            for (int i = 0; i < systemNames.Length; i++)
            {
                // Each list must hold at least three items, in order name, bottom elevation, top
                // elevation; a shorter list throws on indexing.
                List<string> values = ShortcutStorage.LoadCategoryParameters(systemNames[i]);
                spaceBoxes[i].Text = values[0];
                bottomBoxes[i].Text = values[1];
                topBoxes[i].Text = values[2];
            }
            CenterToScreen();
        }

        /// <summary>
        /// 选择系统名称
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // All five select buttons share this handler; the sender's position in selectButtons
            // picks the matching name box.
            FormSystemClass systemClass = new FormSystemClass(spaceBoxes[Array.IndexOf(selectButtons, sender)]);
            systemClass.ShowDialog();
        }

        /// <summary>
        /// 确定：标高须为数字，写回配置文件
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            double datum;
            // All ten elevation boxes are checked, using current-culture parsing, before the file
            // is opened, so one bad or empty box leaves the file untouched.
            if (bottomBoxes.Concat(topBoxes).Any(box => !double.TryParse(box.Text, out datum)))
            {
                HYMessageBox.Show("标高必须为数字，请重新输入");
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(SystemSet.path);
            // The root must be FilterSetInfo, and every child node is cast to XmlElement.
            foreach (XmlElement item in doc.SelectSingleNode("FilterSetInfo").ChildNodes)
            {
                // Children whose Name is missing or not in systemNames yield −1 and keep their
                // attributes.
                int i = Array.IndexOf(systemNames, item.GetAttribute("Name"));
                if (i >= 0)
                {
                    item.SetAttribute("Space", spaceBoxes[i].Text);
                    item.SetAttribute("BottomDatum", bottomBoxes[i].Text);
                    item.SetAttribute("ToTheTopDatum", topBoxes[i].Text);
                }
            }
            doc.Save(SystemSet.path);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
