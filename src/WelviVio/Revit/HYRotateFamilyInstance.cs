/*
 * Moves a list of elements by one vector in a single call, using the first element's document; an
 * empty list does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    public class HYRotateFamilyInstance
    {
        /// <summary>
        /// 按向量移动图元
        /// </summary>
        public void MoveElements(XYZ vector, List<Element> elements)
        {
            if (elements.Count > 0)
            {
                ElementTransformUtils.MoveElements(elements[0].Document, elements.Select(e => e.Id).ToList(), vector);
            }
        }
    }
}
