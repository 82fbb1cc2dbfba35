/*
 * Thin extension wrappers over Revit API calls, plus helpers that keep mark information as
 * "key=value" pairs separated by ';' in an element's instance Comments parameter, and selection
 * helpers that rewrite the selected id set.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Revit
{
    /// <summary>
    /// MarkNameKey is a key for the dictionaries read and written through the mark-info helpers.
    /// </summary>
    public static class SN_Strings
    {
        /// <summary>
        /// 标记信息中名称的键
        /// </summary>
        public const string MarkNameKey = "MarkName";
    }

    /// <summary>
    /// Revit类型的扩展方法
    /// </summary>
    public static class HYExtensions
    {
        /// <summary>
        /// Index 0 is the curve's start and 1 its end.
        /// </summary>
        public static XYZ GetHYEndPoint(this Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }

        public static XYZ SetZToZero(this XYZ point)
        {
            return new XYZ(point.X, point.Y, 0);
        }

        public static BoundingBoxXYZ GetFamilyInstanceBox(this FamilyInstance instance)
        {
            // A null view asks for the model bounding box rather than a view-specific one.
            return instance.get_BoundingBox(null);
        }

        public static Element GetElementById(this Document doc, ElementId id)
        {
            return doc.GetElement(id);
        }

        public static void DeleteElement(this Document doc, Element element)
        {
            doc.Delete(element.Id);
        }

        public static Grid HyNewGrid(this Document doc, Line line)
        {
            // Creating a grid modifies the document, so it needs an open transaction.
            return Grid.Create(doc, line);
        }

        public static Group CreatHYGroup(this Document doc, ElementSet elements)
        {
            return doc.Create.NewGroup(elements.Cast<Element>().Select(e => e.Id).ToList());
        }

        public static Arc CreatHYArc(this Document doc, XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            return Arc.Create(end0, end1, pointOnArc);
        }

        public static GridType GetGridType(this Grid grid)
        {
            // Yields null when the grid's type element is not a GridType.
            return grid.Document.GetElement(grid.GetTypeId()) as GridType;
        }

        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element.get_Parameter(parameter);
        }

        /// <summary>
        /// 读取图元注释中的标记信息（键=值;键=值），无标记时为null
        /// </summary>
        public static IDictionary<string, string> GetMarkInfoFromElement(this Element element)
        {
            // Null when the parameter is absent; null or empty text returns null rather than an
            // empty dictionary.
            string text = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS)?.AsString();
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            // "MarkName=A;Size=2" gives {MarkName:A, Size:2}. Segments without exactly one '='
            // ("x", "a=b=c", a trailing empty one) are dropped, and a repeated key makes
            // ToDictionary throw.
            return text.Split(';').Select(pair => pair.Split('=')).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        /// <summary>
        /// 把标记信息（键=值）写入图元注释
        /// </summary>
        public static bool SetMarkInfoToElement(this Element element, string key, string value)
        {
            // Replaces the whole comment with one pair, so earlier pairs are lost; needs an open
            // transaction.
            return element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).Set(key + "=" + value);
        }

        public static void ClearSelection(this Selection selection)
        {
            selection.SetElementIds(new List<ElementId>());
        }

        public static void AddToSelection(this Selection selection, Element element)
        {
            // Current ids are copied and re-set with the new one appended, keeping the existing
            // selection.
            List<ElementId> ids = selection.GetElementIds().ToList();
            ids.Add(element.Id);
            selection.SetElementIds(ids);
        }
    }
}
