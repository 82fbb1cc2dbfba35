/*
 * Exposes one icon built from a blank 32×32 bitmap's icon handle.
 */
using System.Drawing;

namespace WelviVio.LIB
{
    public static class Resource
    {
        /// <summary>
        /// 图标：空白占位图（原图缺失）
        /// </summary>
        public static Icon WelviVioIcon { get; } = Icon.FromHandle(new Bitmap(32, 32).GetHicon());
    }
}
