/*
 * Repeatedly has the user select elements, pick a start point, then pick an end point while a jig
 * tracks the stretch, and extends or moves the selection by the jig's vector. ExtendElementsHelper
 * splits the selection into crossing and inside lines, which the jig needs before the end point is
 * picked.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.LIB;
using WelviVio.Revit;
using System;

namespace WelviVio.Plumbing.ExtendElementSet
{
    [Transaction(TransactionMode.Manual)]
    public class CommandExtend : HYExternalCommand
    {
        public override Autodesk.Revit.UI.Result HYExecute(ref string TranName)
        {
            var flag = false;
            // The command runs only under the MEIPRO product or with a passing module
            // authorization check; otherwise it fails before touching the document.
            if (Product.IsMEIPRO())
            {
                flag = true;
            }
            else
            {
                flag = EMIAutorizeCheck.IsEmiAuthorizeOk(EMIModuleType.P_EMI_PipeS);
            }
            if (!flag)
            {
                return Result.Failed;
            }
            if (commandData == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // The loop has no exit condition and ends only when an exception reaches the
                // catch, such as one raised when the user cancels a pick.
                while (true)
                {
                    XYZ sPnt = null;
                    var exElemMgr = new ExtendElementsHelper(base.UiDoc);
                    if (!exElemMgr.SelectAndGroupExtendingElements())
                    {
                        continue;
                    }
                    sPnt = base.Sel.PickPoint("选择一个起点");
                    if (sPnt == null)
                    {
                        continue;
                    }

                    using (var jig = new StretchElementsJig(base.UiDoc))
                    {
                        jig.StartPoint = sPnt;
                        jig.OutSideLines = exElemMgr.IntersectElemsLine;
                        jig.InSideLines = exElemMgr.InsideElemsLine;
                        jig.GetHoriAndVertLines();
                        base.Sel.PickPoint("选择一个终点");
                        // The point returned by the end pick is not used; the move vector comes
                        // from the jig.
                        var vecPnt = jig.MovingVector;
                        exElemMgr.ExtendAndMovePickedElements(vecPnt);
                        jig.Dispose();
                    }
                }
            }
            catch
            {
                return Result.Succeeded;
            }
        }


        public override void FilterProcess()
        {
            base.FilterViewType.Add(ViewType.FloorPlan);
            base.FilterViewType.Add(ViewType.EngineeringPlan);
            base.FilterProcess();
        }
    }
}
