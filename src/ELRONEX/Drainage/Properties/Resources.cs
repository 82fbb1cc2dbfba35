/*
 * Static Chinese strings for the shortcut-settings screen: a tree root title, three column headers
 * and message-box texts, each returned fresh by an expression-bodied property.
 */
namespace ELRONEX.Drainage.Properties
{
    /// <summary>
    /// 快捷键设置界面的字符串资源
    /// </summary>
    internal static class Resources
    {
        internal static string TreeNodeTitle => "全部命令";
        internal static string ShortcutsColumnOneHeaderText => "命令名称";
        internal static string ShortcutsColumnTwoHeaderText => "快捷键";
        internal static string ShortcutsColumnThreeHeaderText => "命令路径";
        internal static string MessageBoxSaveText => "快捷键已修改，是否保存？";
        /// <summary>
        /// Ends with an opening quote and MessageBoxShowText2 starts with the closing one, so the
        /// two are joined with text placed between them.
        /// </summary>
        internal static string MessageBoxShowText1 => "该快捷键已被命令“";
        internal static string MessageBoxShowText2 => "”使用，是否替换？";
        internal static string MessageBoxInformation => "快捷键已保存！";
    }
}
