/*
 * Runs the plumbing system quick filter: the user ticks one or more water systems, and for each
 * one the form loads that system's categories and settings from the XML at path. It keeps the
 * elements whose description matches the Space setting and whose lowest point lies between the
 * datums, plus the walls, ceilings, floors, doors, windows and columns among those categories.
 * ApplyToViews then hides every element of the AllElement categories in each given plan and 3D
 * view and unhides the collected ones. showIdList is shared state that CollectSystemElements fills
 * and ApplyToViews reads, so collection must finish before applying.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.LIB;
using WelviVio.Revit;
using WelviVio.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ShortcutData;
using CategoryModel;

namespace WelviVio.Plumbing
{
    public partial class SystemSet : Form
    {
        #region 字段与方法
        /// <summary>
        /// The views come from the constructor; ApplyToViews casts each entry to View, so every
        /// entry must be a View.
        /// </summary>
        List<Element> _views;
        List<Element> _views3D;
        /// <summary>
        /// 类别集合
        /// </summary>
        Categories _groups;
        /// <summary>
        /// 当前文档
        /// </summary>
        Document oDoc;
        /// <summary>
        /// 要显示的构件ID
        /// </summary>
        List<ElementId> showIdList = new List<ElementId>();//要显示的构件ID
        /// <summary>
        /// 获取构件的位置点（线构件取较低端点）
        /// </summary>
        /// <param name="o">构件</param>
        /// <returns>位置点</returns>
        private XYZ GetLocationPoint(Element o)
        {
            XYZ Point = null;
            // Curve elements yield the endpoint with the smaller Z, and a tie gives endpoint 0;
            // for example, endpoints at Z 5 and Z 2 give the one at 2. Elements with neither
            // location type return null.
            if (o.Location is LocationCurve locationCurve)
            {
                if (locationCurve.Curve.GetHYEndPoint(0).Z > locationCurve.Curve.GetHYEndPoint(1).Z)
                {
                    Point = locationCurve.Curve.GetHYEndPoint(1);
                }
                else
                {
                    Point = locationCurve.Curve.GetHYEndPoint(0);
                }
            }
            if (o.Location is LocationPoint locationPoint)
            {
                Point = locationPoint.Point;
            }
            return Point;
        }
        /// <summary>
        /// 判断选项设置过程方法
        /// </summary>
        /// <param name="o">构件</param>
        /// <param name="s">以逗号分隔的设定值</param>
        /// <returns>是否匹配</returns>
        private bool CompareSpace(Element o, string s)
        {
            bool result = false;
            // An element without the description parameter never matches.
            if (o.get_Parameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM) != null)
            {
                string spaceString = o.get_Parameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM).AsString() ?? "";
                // A description containing a dash is treated as a comma list, and it matches if
                // any piece equals any setting entry; for example, "B1-1,B1-2" against "B1-2,B2-1"
                // matches on B1-2. The break exits only the inner loop, but result stays true.
                if (spaceString.Contains("-"))
                {
                    foreach (string str in spaceString.Split(','))
                    {
                        foreach (string spaceSet in s.Split(','))
                        {
                            if (str == spaceSet)
                            {
                                result = true;
                                break;
                            }
                        }

                    }
                }
                else
                {
                    // Without a dash the whole description must equal one entry, so "A" matches
                    // "A,B", but "A,C" does not match "A".
                    foreach (string str in s.Split(','))
                    {
                        if (spaceString == str)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 系统设置过程方法
        /// </summary>
        private void OK_Click(object o, EventArgs s)
        {
            // Each ticked box appends its system's elements to showIdList; the strings are node
            // names looked up in the XML file.
            if (checkBoxCold.Checked == true) { CollectSystemElements("Pipe_Cold"); }
            if (checkBoxHotWater.Checked == true) CollectSystemElements("Pipe_Hot");
            if (checkBoxRainWater.Checked == true) CollectSystemElements("Pipe_Rain");
            if (checkBoxSewage.Checked == true) CollectSystemElements("Pipe_Sanitary");
            if (checkBoxFireWater.Checked == true) CollectSystemElements("Pipe_Fire");
            // ApplyToViews runs before the empty-selection check, so with nothing ticked and an
            // empty list the user sees its no-elements message and then the prompt to pick a
            // system.
            ApplyToViews();
            if ((checkBoxCold.Checked == false) && (checkBoxHotWater.Checked == false) && (checkBoxRainWater.Checked == false) && (checkBoxSewage.Checked == false) && (checkBoxFireWater.Checked == false))
            {
                HYMessageBox.Show("请选择一个系统");
            }
        }
        /// <summary>
        /// 收集系统中要显示的构件
        /// </summary>
        /// <param name="ItemString">系统名称</param>
        private void CollectSystemElements(string ItemString)
        {
            // The categories come from the child nodes of the system node, while the settings list
            // is reread for each element and read as Space, bottom datum and top datum.
            foreach (CategoryItem item in ShortcutStorage.LoadCategoryEntries(ItemString, path))//找到有三个字符串的节点
            {
                List<Element> FilterElement = HYElementFilter.GetElementByCategory(oDoc, item.Category);//简化
                if (FilterElement.Count != 0)
                {
                    foreach (Element o in FilterElement)
                    {
                        // The && makes the elevation test run only when the description matches,
                        // and that test needs a non-null location point.
                        if (CompareSpace(o, ShortcutStorage.LoadCategoryParameters(ItemString).ElementAt(0))
                            && ShortcutStorage.IsInElevationRange(GetLocationPoint(o), ShortcutStorage.LoadCategoryParameters(ItemString).ElementAt(1), ShortcutStorage.LoadCategoryParameters(ItemString).ElementAt(2)))
                        {
                            showIdList.Add(o.Id);
                        }
                        else if (o is Wall || o is Ceiling || o is Floor || o.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors || o.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows || o.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns)
                        {
                            // Elements in these building categories are kept without the
                            // description or elevation tests.
                            showIdList.Add(o.Id);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 最后一步：在各视图中隐藏可隐藏的构件，再显示所选系统的构件
        /// </summary>
        private void ApplyToViews()
        {
            // When no element was collected, nothing is hidden and the form stays open so the user
            // can change the selection.
            if (showIdList.Count > 0)
            {
                foreach (Autodesk.Revit.DB.View view in _views)
                {
                    // Hiding comes before unhiding so that collected elements which also belong to
                    // AllElement categories end up visible; the hidden list is reloaded for each
                    // view.
                    view.HideElements(ShortcutStorage.LoadHiddenElementIds(oDoc, path));
                    view.UnhideElements(showIdList);
                }
                foreach (Autodesk.Revit.DB.View view in _views3D)
                {
                    view.HideElements(ShortcutStorage.LoadHiddenElementIds(oDoc, path));
                    view.UnhideElements(showIdList);
                }
                // The form closes only after a successful apply.
                this.Close();
            }
            else//管道标高内无构件
            {
                HYMessageBox.Show("所选系统管道标高内无构件");
            }
        }
        private void buttonSetParameter_Click(object o, EventArgs s)
        {//详细设置
            // Opens the detailed settings dialog modally with the same document.
            FormSystemSetDetailed SetDetailed = new FormSystemSetDetailed(oDoc);
            SetDetailed.ShowDialog();
        }

        private void buttonQuit_Click(object o, EventArgs s)
        {
            this.Close();
        }
        #endregion
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="groups">类别集合</param>
        /// <param name="views">视图集合</param>
        /// <param name="views3D">三维视图集合</param>
        /// <param name="doc">当前文档</param>
        public SystemSet(Categories groups, List<Element> views, List<Element> views3D, Document doc)
        {
            InitializeComponent();
            new HYProcessTools().ShowInTaskbarChange(this);
            _views = views;
            _views3D = views3D;
            _groups = groups;
            oDoc = doc;
            CenterToScreen();
        }
    }
}
