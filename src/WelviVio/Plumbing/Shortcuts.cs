/*
 * Holds shortcut records of command name, key and saved path, and defines the Revit command that
 * opens the shortcut settings dialog modally and reports success once it closes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using WelviVio.Controls;
using WelviVio.LIB;

namespace WelviVio.Plumbing
{
    public class Shortcuts
    {
        public string CommandName;//命令名称

        public string Shortcut;//快捷键

        public string Paths;//程序保存地址
    }

    /// <summary>
    /// With manual transaction mode, Revit opens no transaction around the command.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]//事务模式，manual，此功能是避免出现保存时的报错信息。
    public class SettingShortcutsCommand : HYExternalCommand
    {
        public override void FilterProcess()
        {
            // Removes floor and ceiling plans from FilterViewType before the base FilterProcess
            // runs.
            FilterViewType.Remove(Autodesk.Revit.DB.ViewType.FloorPlan);
            FilterViewType.Remove(Autodesk.Revit.DB.ViewType.CeilingPlan);
            base.FilterProcess();
        }
        /// <summary>
        /// 重载HYExecute
        /// </summary>
        /// <param name="TranName">事务名称</param>
        /// <returns>执行结果</returns>
        public override Result HYExecute(ref string TranName)
        {
            // The transaction name is handed back to the caller through ref.
            TranName = "快捷键设置";

            FormShortcutsSetting ShortcutsSettingForm = new FormShortcutsSetting();
            ShortcutsSettingForm.ShowDialog();

            return Result.Succeeded;
        }
    }
}
