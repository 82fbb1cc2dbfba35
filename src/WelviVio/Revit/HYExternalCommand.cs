/*
 * Revit calls Execute, which stores the command context, limits the command to floor and ceiling
 * plans through FilterProcess, and returns Cancelled when the view is rejected. Otherwise it opens
 * a transaction named after the concrete class, runs HYExecute, renames the transaction to
 * whatever name HYExecute leaves in its ref argument, and commits only on Succeeded. Every other
 * result, or an exception, rolls the transaction back.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;

namespace WelviVio.Revit
{
    /// <summary>
    /// 外部命令基类：检查视图类型，在事务中执行HYExecute
    /// </summary>
    public abstract class HYExternalCommand : IExternalCommand
    {
        public ExternalCommandData commandData;
        public UIDocument UiDoc;
        public Selection Sel;

        /// <summary>
        /// 允许的视图类型，为空时不限制
        /// </summary>
        public List<ViewType> FilterViewType;

        private bool viewAccepted;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            this.commandData = commandData;
            UiDoc = commandData.Application.ActiveUIDocument;
            Sel = UiDoc.Selection;
            // Reassigned on every run, so a list set before Execute is overwritten; a subclass
            // that needs other view types must change it in an override of FilterProcess.
            FilterViewType = new List<ViewType> { ViewType.FloorPlan, ViewType.CeilingPlan };
            // Reset each run so a rejection from an earlier run does not block this one.
            viewAccepted = true;
            FilterProcess();
            if (!viewAccepted)
            {
                return Result.Cancelled;
            }

            string tranName = GetType().Name;
            Transaction transaction = new Transaction(UiDoc.Document, tranName);
            transaction.Start();
            try
            {
                Result result = HYExecute(ref tranName);
                transaction.SetName(tranName);
                if (result == Result.Succeeded)
                {
                    transaction.Commit();
                }
                return result;
            }
            finally
            {
                // Runs even when HYExecute throws, rolling back uncommitted changes before the
                // exception propagates.
                if (transaction.GetStatus() != TransactionStatus.Committed)
                {
                    transaction.RollBack();
                }
                transaction.Dispose();
            }
        }

        /// <summary>
        /// Runs inside an already started transaction; assigning TranName sets the transaction's
        /// final name.
        /// </summary>
        public abstract Result HYExecute(ref string TranName);

        /// <summary>
        /// 视图类型过滤：当前视图不在列表中时拒绝执行
        /// </summary>
        public virtual void FilterProcess()
        {
            // An empty list disables the check.
            if (FilterViewType.Count > 0 && !FilterViewType.Contains(UiDoc.ActiveView.ViewType))
            {
                HYMessageBox.Show("当前视图不能使用该命令，请切换到平面视图。");
                viewAccepted = false;
            }
        }
    }
}
