using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Mechanical;

namespace WelviVio.Plumbing.ExtendElementSet
{
    public enum MovingDirection { Horizontal, Vertical, undefined }
}
