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
        List<Element> _list;
        List<Element> _list3D;
        /// <summary>
        /// 类别集合
        /// </summary>
        Categories _groups;
        /// <summary>
        /// 当前文档
        /// </summary>
        Document oDoc;
        /// <summary>
        /// 可隐藏的构件ID
        /// </summary>
        List<ElementId> hideIdList = new List<ElementId>();//可隐藏长期的构件ID
        /// <summary>
        /// 获取构件的位置点（线构件取较低端点）
        /// </summary>
        /// <param name="o">构件</param>
        /// <returns>位置点</returns>
        private XYZ Location(Element o)
        {
            XYZ Point = null;
            if (o.Location is LocationCurve)
            {
                if ((o.Location as LocationCurve).Curve.GetHYEndPoint(0).Z > (o.Location as LocationCurve).Curve.GetHYEndPoint(1).Z)
                {
                    Point = (o.Location as LocationCurve).Curve.GetHYEndPoint(1);
                }
                else
                {
                    Point = (o.Location as LocationCurve).Curve.GetHYEndPoint(0);
                }
            }
            if (o.Location is LocationPoint)
            {
                Point = (o.Location as LocationPoint).Point;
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
            if (o.get_Parameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM) != null)
            {
                string spaceString = o.get_Parameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM).AsString() ?? "";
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
        private void SetVisi(object o, EventArgs s)
        {
            if (checkBoxCold.Checked == true) { ColorSetMethod("Pipe_Cold"); }
            if (checkBoxHotWater.Checked == true) ColorSetMethod("Pipe_Hot");
            if (checkBoxRainWater.Checked == true) ColorSetMethod("Pipe_Rain");
            if (checkBoxSewage.Checked == true) ColorSetMethod("Pipe_Sanitary");
            if (checkBoxFireWater.Checked == true) ColorSetMethod("Pipe_Fire");
            isOk();
            if ((checkBoxCold.Checked == false) && (checkBoxHotWater.Checked == false) && (checkBoxRainWater.Checked == false) && (checkBoxSewage.Checked == false) && (checkBoxFireWater.Checked == false))
            {
                HYMessageBox.Show("请选择一个系统");
            }
        }
        /// <summary>
        /// 颜色设置方法
        /// </summary>
        /// <param name="ItemString">系统名称</param>
        private void ColorSetMethod(string ItemString)
        {
            foreach (CategoryItem item in ShortcutStorage.LoadCategoryEntries(ItemString, path))//找到有三个字符串的节点
            {
                List<Element> FilterElement = HYElementFilter.GetElementByCategory(oDoc, item.Category);//简化
                if (FilterElement.Count != 0)
                {
                    foreach (Element o in FilterElement)
                    {
                        if (CompareSpace(o, ShortcutStorage.LoadCategoryParameters(ItemString).ElementAt(0))
                            && ShortcutStorage.IsInElevationRange(Location(o), ShortcutStorage.LoadCategoryParameters(ItemString).ElementAt(1), ShortcutStorage.LoadCategoryParameters(ItemString).ElementAt(2)))
                        {
                            hideIdList.Add(o.Id);
                        }
                        else if (o is Wall || o is Ceiling || o is Floor || o.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors || o.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows || o.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns)
                        {
                            hideIdList.Add(o.Id);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 最后一步系统设置的过程方法
        /// </summary>
        private void isOk()
        {
            if (hideIdList.Count > 0)
            {
                foreach (Autodesk.Revit.DB.View view in _list)
                {
                    view.HideElements(ShortcutStorage.LoadHiddenElementIds(oDoc, path));
                    view.UnhideElements(hideIdList);
                }
                foreach (Autodesk.Revit.DB.View view in _list3D)
                {
                    view.HideElements(ShortcutStorage.LoadHiddenElementIds(oDoc, path));
                    view.UnhideElements(hideIdList);
                }
                this.Close();
            }
            else//管道标高内无构件
            {
                HYMessageBox.Show("所选系统管道标高内无构件");
            }
        }
        private void buttonSetParameter_Click(object o, EventArgs s)
        {//详细设置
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
        /// <param name="list">平面视图集合</param>
        /// <param name="list3D">三维视图集合</param>
        /// <param name="doc">当前文档</param>
        public SystemSet(Categories groups, List<Element> list, List<Element> list3D, Document doc)
        {
            InitializeComponent();
            new HYProcessTools().ShowInTaskbarChange(this);
            _list = list;
            _list3D = list3D;
            _groups = groups;
            oDoc = doc;
            CenterToScreen();
        }
    }
}
