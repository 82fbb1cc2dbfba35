/*
 * Reads a filter-settings XML file whose root FilterSetInfo holds named child nodes, and turns
 * them into category lists, element ID lists and an elevation test for the plumbing system filter.
 * A named node carries Space, BottomDatum and ToTheTopDatum attributes, and its child nodes each
 * carry a Category attribute naming a BuiltInCategory member. The node named AllElement lists the
 * categories whose elements get hidden. The three loaders reload the file on every call, and the
 * class keeps no state, so callers may use the methods in any order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.LIB;
using WelviVio.Revit;
using WelviVio.Controls;
using WelviVio.Plumbing;
using CategoryModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ShortcutData
{
    class ShortcutStorage
    {
        /// <summary>
        /// 获取当前需求下的value
        /// </summary>
        /// <param name="s">节点名称</param>
        /// <returns>设定值集合</returns>
        public static List<string> LoadCategoryParameters(string s)
        {
            //创建单元：当前按钮下的value集合表
            List<string> valueLists = new List<string>();
            XmlDocument doc = new XmlDocument();
            // Reads the fixed SystemSet.path, whereas the other loaders take the path from the
            // caller.
            doc.Load(SystemSet.path);
            // Every root child whose Name equals s appends its three attributes in the order
            // Space, BottomDatum, ToTheTopDatum, and callers read them as indexes 0, 1 and 2; no
            // match gives an empty list, and two matches give six entries.
            foreach (XmlNode item in doc.SelectSingleNode("FilterSetInfo").ChildNodes)
            {
                // Every root child must be an element with a Name attribute, or the cast or the
                // Value read throws.
                XmlElement xelKey = (XmlElement)item;
                if (xelKey.Attributes["Name"].Value == s)//找到有三个字符串的节点
                {
                    valueLists.Add(xelKey.Attributes["Space"].Value);
                    valueLists.Add(xelKey.Attributes["BottomDatum"].Value);
                    valueLists.Add(xelKey.Attributes["ToTheTopDatum"].Value);
                }
            }
            return valueLists;
        }
        /// <summary>
        /// 获取颜色和系统配置文件的设定值，输出可隐藏的构件集合
        /// </summary>
        /// <param name="doc">当前文档</param>
        /// <param name="Path">配置文件路径</param>
        /// <returns>可隐藏的构件ID集合</returns>
        public static List<ElementId> LoadHiddenElementIds(Document doc, string Path)//从配置文件里获得hide构件
        {
            //读取配置xml
            XmlDocument WorkXml = new XmlDocument();
            WorkXml.Load(Path);
            XmlNodeList xmlnodelistRootNode = WorkXml.SelectSingleNode("FilterSetInfo").ChildNodes;
            XmlNodeList xmlnodelistDifferRootNode = null;
            // The file must contain a child named AllElement, and only the first one is used;
            // otherwise the list stays null and reading Count below throws.
            foreach (XmlNode xn in xmlnodelistRootNode)
            {
                XmlElement xelKey = (XmlElement)xn;
                if (xelKey.Attributes["Name"].Value == "AllElement")
                {
                    xmlnodelistDifferRootNode = xelKey.ChildNodes;
                    break;
                }
            }
            int xmlListLength = xmlnodelistDifferRootNode.Count;
            // The array is sized from ChildNodes.Count and filled in document order, so index i
            // holds the category of the i-th child node.
            CategoryItem[] categoryItems = new CategoryItem[xmlListLength];
            for (int i = 0; i <= xmlListLength - 1; i++)
            {
                categoryItems[i] = new CategoryItem();
            }
            int itemNumber = 0;
            foreach (XmlNode xn in xmlnodelistDifferRootNode)
            {
                XmlElement xelKey = (XmlElement)xn;
                if (itemNumber < xmlListLength)
                {
                    // Names are parsed ignoring case; a name that is not a BuiltInCategory member
                    // makes Enum.Parse throw and stops the load.
                    categoryItems[itemNumber].Category = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), xelKey.Attributes["Category"].Value, true);
                    itemNumber++;
                }
            }
            //从对应的document中解析数据
            List<ElementId> hideElement = new List<ElementId>();
            // Gathers every element of every listed category through HYElementFilter, so a
            // category listed twice adds its IDs twice.
            for (int item = 0; item < xmlListLength; item++)
            {
                List<Element> FilterElement = HYElementFilter.GetElementByCategory(doc, categoryItems[item].Category);
                foreach (Element e in FilterElement)
                {
                    hideElement.Add(e.Id);
                }
            }
            return hideElement;
        }
        /// <summary>
        /// 获取当前需求下的类别
        /// </summary>
        /// <param name="s">节点名称</param>
        /// <param name="Path">配置文件路径</param>
        /// <returns>类别集合</returns>
        public static CategoryItem[] LoadCategoryEntries(string s, string Path)
        {
            //读取配置xml
            XmlDocument WorkXml = new XmlDocument();
            WorkXml.Load(Path);
            XmlNodeList xmlnodelistRootNode = WorkXml.SelectSingleNode("FilterSetInfo").ChildNodes;
            XmlNodeList xmlnodelistDifferRootNode = null;
            // The first child whose Name equals s supplies the categories, so s must exist in the
            // file, just as AllElement must above.
            foreach (XmlNode xn in xmlnodelistRootNode)
            {//循环过去，找到一级节点
                XmlElement xelKey = (XmlElement)xn;
                if (xelKey.Attributes["Name"].Value == s)
                {//找到一级节点
                    xmlnodelistDifferRootNode = xelKey.ChildNodes;
                    break;
                }
            }
            //创建一个当前xml以及区分childnode的大小集合
            int xmlListLength = xmlnodelistDifferRootNode.Count;
            CategoryItem[] categoryItems = new CategoryItem[xmlListLength];
            for (int i = 0; i <= xmlListLength - 1; i++)
            {
                categoryItems[i] = new CategoryItem();
            }
            int itemNumber = 0;
            foreach (XmlNode xn in xmlnodelistDifferRootNode)
            {//循环处理二级节点的内容
                XmlElement xelKey = (XmlElement)xn;
                if (itemNumber < xmlListLength)
                {
                    categoryItems[itemNumber].Category = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), xelKey.Attributes["Category"].Value, true);
                    itemNumber++;
                }
            }
            return categoryItems;
        }
        /// <summary>
        /// 判断点的标高是否在给定范围内
        /// </summary>
        /// <param name="Point">位置点</param>
        /// <param name="bottomDatum">底部标高</param>
        /// <param name="topDatum">顶部标高</param>
        /// <returns>是否在范围内</returns>
        public static bool IsInElevationRange(XYZ Point, string bottomDatum, string topDatum)//比较标高是否在范围内
        {
            bool compareResult = false;
            // Z is in Revit's internal feet, and multiplying by 0.3048 gives metres, so the datums
            // are metre strings; for example, Z = 10 ft gives 3.048 m, which lies inside bottom
            // "0" and top "3.5", so the result is true, since both bounds are inclusive.
            // double.Parse uses the current culture and throws on text it cannot read.
            if (Point.Z * 0.3048 >= double.Parse(bottomDatum) && Point.Z * 0.3048 <= double.Parse(topDatum))
            {
                compareResult = true;
            }
            return compareResult;
        }
    }
}
