/*
 * Covers the active Revit view window with a borderless, topmost form whose white background is
 * keyed out as transparent, then polls the cursor every 20 ms. When the cursor moves inside the
 * overlay, it clears the form and calls the virtual Draw, which subclasses override to paint
 * preview graphics. Client2Revit and Revit2Client map between overlay pixels and model XY using
 * the view's current zoom corners, so a subclass can draw model geometry under the cursor.
 * XGraphics pairs a Graphics with a Pen, and XLine2D draws one segment through it. Dispose must be
 * called to remove the overlay and stop the timer.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace HYJig
{
    /// <summary>
    /// 橡皮筋预览：在活动视图窗口上覆盖一层透明窗口，鼠标移动时调用Draw
    /// 透明处的鼠标消息会落到下面的视图上（拾取点仍由Revit接收），所以用定时器跟踪鼠标位置
    /// </summary>
    public class XUiJigBase : IDisposable
    {
        /// <summary>
        /// 鼠标当前位置（覆盖窗口的客户区坐标），鼠标移动前为空
        /// </summary>
        protected System.Drawing.Point m_ptCur = System.Drawing.Point.Empty;

        /// <summary>
        /// Red pen for subclasses; anything drawn in pure white would vanish because white is the
        /// transparency key.
        /// </summary>
        protected Pen JigPen { get; } = new Pen(System.Drawing.Color.Red, 1);

        private readonly UIView uiView;
        private readonly Form overlay;
        /// <summary>
        /// Polls at 20 ms because mouse messages over transparent pixels go to the view below, not
        /// to the overlay.
        /// </summary>
        private readonly Timer tracker = new Timer { Interval = 20 };

        public XUiJigBase(UIDocument uiDoc)
        {
            // First throws if no open UI view matches the active view.
            uiView = uiDoc.GetOpenUIViews().First(v => v.ViewId == uiDoc.ActiveView.Id);
            Autodesk.Revit.DB.Rectangle rect = uiView.GetWindowRectangle();
            overlay = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Bounds = new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top),
                BackColor = System.Drawing.Color.White,
                TransparencyKey = System.Drawing.Color.White
            };
            tracker.Tick += OnMouseMove;
            overlay.Show();
            tracker.Start();
        }

        private void OnMouseMove(object sender, EventArgs e)
        {
            System.Drawing.Point point = overlay.PointToClient(Control.MousePosition);
            // Unchanged or outside positions are ignored, so m_ptCur always holds the last
            // position seen inside the client area.
            if (point == m_ptCur || !overlay.ClientRectangle.Contains(point)) { return; }
            m_ptCur = point;
            using (Graphics graphics = overlay.CreateGraphics())
            {
                // Clearing with BackColor, which is the transparency key, erases the previous
                // frame back to full transparency before Draw paints again.
                graphics.Clear(overlay.BackColor);
                Draw(new PaintEventArgs(graphics, overlay.ClientRectangle));
            }
        }

        public virtual void Draw(PaintEventArgs paintEventArgs)
        {
        }

        /// <summary>
        /// 客户区坐标转模型坐标（平面）
        /// </summary>
        public XYZ Client2Revit(System.Drawing.Point point)
        {
            // Corner 0 is taken as lower-left and corner 1 as upper-right; Y is flipped because
            // client Y grows downward. Example: corners (0,0) and (100,50), client 200×100, point
            // (50,25) gives X=25, Y=50−12.5=37.5, Z=0.
            XYZ lowerLeft = uiView.GetZoomCorners()[0];
            XYZ upperRight = uiView.GetZoomCorners()[1];
            return new XYZ(lowerLeft.X + point.X * (upperRight.X - lowerLeft.X) / overlay.ClientSize.Width,
                upperRight.Y - point.Y * (upperRight.Y - lowerLeft.Y) / overlay.ClientSize.Height, 0);
        }

        /// <summary>
        /// 模型坐标转客户区坐标（平面）
        /// </summary>
        public System.Drawing.Point Revit2Client(XYZ point)
        {
            // Inverse of Client2Revit, rounded with Math.Round's default to-even midpoint rule:
            // (25,37.5) under the same corners maps back to (50,25). Z of the input is ignored.
            XYZ lowerLeft = uiView.GetZoomCorners()[0];
            XYZ upperRight = uiView.GetZoomCorners()[1];
            return new System.Drawing.Point((int)Math.Round((point.X - lowerLeft.X) * overlay.ClientSize.Width / (upperRight.X - lowerLeft.X)),
                (int)Math.Round((upperRight.Y - point.Y) * overlay.ClientSize.Height / (upperRight.Y - lowerLeft.Y)));
        }

        public void Dispose()
        {
            // Timer goes first so no tick can reach the overlay after it is disposed.
            tracker.Dispose();
            overlay.Dispose();
            JigPen.Dispose();
        }
    }

    public class XGraphics
    {
        public XGraphics(Graphics graphics, Pen pen)
        {
            Graphics = graphics;
            Pen = pen;
        }

        public Graphics Graphics { get; }
        public Pen Pen { get; }
    }

    public class XLine2D
    {
        private readonly System.Drawing.Point start;
        private readonly System.Drawing.Point end;

        public XLine2D(System.Drawing.Point start, System.Drawing.Point end)
        {
            this.start = start;
            this.end = end;
        }

        public void Draw(XGraphics graphics)
        {
            graphics.Graphics.DrawLine(graphics.Pen, start, end);
        }
    }
}
