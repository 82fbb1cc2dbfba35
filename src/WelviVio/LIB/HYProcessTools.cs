/*
 * Keeps a given form off the Windows taskbar by clearing its ShowInTaskbar flag.
 */
using System.Windows.Forms;

namespace WelviVio.LIB
{
    public class HYProcessTools
    {
        /// <summary>
        /// 对话框不在任务栏显示
        /// </summary>
        public void ShowInTaskbarChange(Form form)
        {
            form.ShowInTaskbar = false;
        }
    }
}
