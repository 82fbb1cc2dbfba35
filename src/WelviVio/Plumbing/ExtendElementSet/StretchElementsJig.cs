/*
 * Interactive jig that previews stretching a set of lines as the cursor moves. GetHoriAndVertLines
 * picks two reference directions from the outer lines. Each Draw call turns the cursor into a
 * model point at the start point's elevation, snaps it to those reference directions (or, when
 * none exist, to the view's axes and diagonals) and stores the offset from StartPoint in
 * MovingVector. Inner lines are drawn shifted by that offset. Outer lines are stretched by moving
 * their end points, or shifted whole when they run across the snapped direction. StartPoint and
 * the line lists must be set before drawing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using HYJig;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviVio.Plumbing.ExtendElementSet
{
    public class StretchElementsJig : XUiJigBase
    {
        private List<HYLine> outSideLines;//外部线
        public List<HYLine> OutSideLines//外部线
        {
            get { return outSideLines; }
            set { outSideLines = value; }
        }

        private List<HYLine> inSideLines;//内部线
        public List<HYLine> InSideLines//内部线
        {
            get { return inSideLines; }
            set { inSideLines = value; }
        }
        private XYZ startPoint;
        public XYZ StartPoint
        {
            get => startPoint;
            set => startPoint = value;
        }
        /// <summary>
        /// Offset from StartPoint to the snapped cursor point, rewritten on every Draw; its Z is
        /// zero because the cursor point takes StartPoint's elevation.
        /// </summary>
        private XYZ movingVector;
        public XYZ MovingVector
        {
            get { return movingVector; }
            set { movingVector = value; }
        }
        private UIDocument uiDoc;
        public UIDocument UIDoc
        {
            get => uiDoc;
            set => uiDoc = value;
        }
        public StretchElementsJig(UIDocument uiDoc) : base(uiDoc)
        {
            this.UIDoc = uiDoc;
        }
        /// <summary>
        /// Nothing is drawn until both a cursor position and StartPoint exist, nor while the outer
        /// lines fail ElementSetIsMovable.
        /// </summary>
        public override void Draw(PaintEventArgs paintEventArgs)
        {
            base.Draw(paintEventArgs);
            if (!m_ptCur.IsEmpty && paintEventArgs != null && StartPoint != null)
            {
                try
                {
                    if (ElementSetIsMovable(outSideLines))
                    {
                        XYZ userPoint = Client2Revit(m_ptCur);
                        // Flattening to StartPoint.Z keeps the offset in the plane of the start
                        // point.
                        XYZ setUserPoint = new XYZ(userPoint.X, userPoint.Y, startPoint.Z);
                        XYZ newMovingPoint = null;
                        MovingDirection direction = MovingDirection.undefined;
                        // Without reference lines (GetHoriAndVertLines not called, or no outer
                        // lines), snapping uses the view's axes; direction then stays undefined,
                        // so no outer line is shifted whole.
                        if (HorizontalLine == null && VerticalLine == null)
                        {
                            newMovingPoint = GetAxisPoint(UIDoc, setUserPoint, StartPoint);
                        }
                        else
                        {
                            newMovingPoint = GetHoriOrVertPoint(UIDoc, setUserPoint, StartPoint, ref direction);
                        }

                        // When no snap applies, the raw cursor point is used as the target.
                        if (newMovingPoint != null)
                        {
                            setUserPoint = newMovingPoint;
                        }
                        movingVector = setUserPoint - startPoint;
                        XYZ lineStartPoint = null;
                        XYZ lineEndPoint = null;
                        XGraphics graphics = new XGraphics(paintEventArgs.Graphics, JigPen);
                        if (outSideLines != null)
                        {
                            foreach (var item in outSideLines)
                            {
                                lineStartPoint = item.StartPoint;
                                // When moving along the horizontal reference, lines perpendicular
                                // to it are shifted whole, while other outer lines keep their
                                // start point and stretch. Example: with the reference along X and
                                // an offset of (3,0,0), a line (0,0)-(0,5) becomes (3,0)-(3,5),
                                // but (0,0)-(5,0) becomes (0,0)-(8,0).
                                if (direction == MovingDirection.Horizontal && HorizontalLine != null && this.HorizontalLine.IsVertical(item.Line))
                                {
                                    lineStartPoint = item.StartPoint.Add(movingVector);
                                }
                                if (direction == MovingDirection.Vertical && VerticalLine != null && this.VerticalLine.IsVertical(item.Line))
                                {
                                    lineStartPoint = item.StartPoint.Add(movingVector);
                                }
                                lineEndPoint = item.EndPoint.Add(movingVector);
                                XLine2D line2d = new XLine2D(Revit2Client(lineStartPoint), Revit2Client(lineEndPoint));
                                line2d.Draw(graphics);
                            }
                        }
                        if (inSideLines != null)
                        {
                            foreach (var item in inSideLines)
                            {
                                lineStartPoint = item.StartPoint.Add(movingVector);
                                lineEndPoint = item.EndPoint.Add(movingVector);
                                XLine2D line2d = new XLine2D(Revit2Client(lineStartPoint), Revit2Client(lineEndPoint));
                                line2d.Draw(graphics);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends this frame's drawing and is otherwise discarded.
                    ex.ToString();
                }
            }
        }

        /// <summary>
        /// Reference directions for snapping, filled by GetHoriAndVertLines; while both are null,
        /// Draw uses GetAxisPoint instead.
        /// </summary>
        protected HYLine HorizontalLine = null;
        protected HYLine VerticalLine = null;
        /// <summary>
        /// HorizontalLine becomes the first outer line, and VerticalLine the first outer line
        /// perpendicular to it. If none is perpendicular, a synthetic perpendicular line is built,
        /// which needs StartPoint already set; otherwise the exception is caught and VerticalLine
        /// stays null. A null or empty list leaves both fields unchanged.
        /// </summary>
        public void GetHoriAndVertLines()
        {
            try
            {
                if (outSideLines != null && outSideLines.Count > 0)
                {
                    HorizontalLine = outSideLines[0];
                    foreach (var item in outSideLines)
                    {
                        if (HorizontalLine.IsVertical(item.Line))
                        {
                            VerticalLine = item;
                            break;
                        }
                    }
                    if (VerticalLine == null)
                    {
                        VerticalLine = GetNormalVecLine(HorizontalLine);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// True for a null or empty list; otherwise every line must be parallel (tolerance 0.0001)
        /// or perpendicular to the first one, so sets with other angles are not previewed.
        /// </summary>
        protected bool ElementSetIsMovable(List<HYLine> lineSet)
        {
            bool b = true;
            if (lineSet != null && lineSet.Count > 0)
            {
                var templateLine = lineSet[0];
                foreach (var item in lineSet)
                {
                    b &= (templateLine.IsParallel(item.Line, 0.0001) || templateLine.IsVertical(item.Line));

                }
            }
            return b;
        }

        /// <summary>
        /// 自动判断水平垂直方向，
        /// </summary>
        protected XYZ GetHoriOrVertPoint(UIDocument uiDoc, XYZ ptUser, XYZ ptOrigin, ref MovingDirection direction)
        {
            // Cursor positions this close to the origin produce no snap.
            if (ptUser.DistanceTo(ptOrigin) < 0.0032808398950131233)
            {
                return null;
            }
            XYZ newMovingPoint = null;
            Line line0;
            if (this.HorizontalLine != null)
            {
                // Projects the cursor onto an infinite line through the origin along the reference
                // direction. The projection is accepted when it lies more than 0.1 away and within
                // 45 degrees of the cursor direction. Example: with origin (0,0,0), direction X
                // and cursor (3,1,0), the projection is (3,0,0) at about 18.4 degrees, so
                // Horizontal is chosen; cursor (1,3,0) gives about 71.6 degrees and falls through
                // to the vertical test.
                line0 = Line.CreateUnbound(ptOrigin, HorizontalLine.EndPoint - HorizontalLine.StartPoint);
                newMovingPoint = line0.Project(ptUser).XYZPoint;

                if (newMovingPoint.DistanceTo(ptOrigin) > 0.1 && Get3PtAngle(newMovingPoint, ptOrigin, ptUser) < Math.PI / 4)
                {
                    direction = MovingDirection.Horizontal;
                    return newMovingPoint;
                }
            }
            // Horizontal is tried first, so it wins when both tests would pass; direction is
            // written only on success.
            if (VerticalLine != null)
            {
                line0 = Line.CreateUnbound(ptOrigin, this.VerticalLine.EndPoint - this.VerticalLine.StartPoint);
                newMovingPoint = line0.Project(ptUser).XYZPoint;

                if (newMovingPoint.DistanceTo(ptOrigin) > 0.1 && Get3PtAngle(newMovingPoint, ptOrigin, ptUser) < Math.PI / 4)
                {
                    direction = MovingDirection.Vertical;
                    return newMovingPoint;
                }
            }
            return null;

        }
        /// <summary>
        /// /自动判断轴网方向，
        /// </summary>
        protected XYZ GetAxisPoint(UIDocument uiDoc, XYZ ptUser, XYZ ptOrigin)
        {
            if (ptUser.DistanceTo(ptOrigin) < 0.0032808398950131233)
            {
                return null;
            }
            Autodesk.Revit.DB.View activeView = uiDoc.ActiveView;
            XYZ newMovingPoint = null;
            Line line0;
            // Tries the view's right and up directions, then both rotated 45 degrees about the
            // view direction. It accepts the first whose projection lies more than 0.1 from the
            // origin and within 3 degrees (PI/60) of the cursor direction, and returns null
            // otherwise.
            line0 = Line.CreateUnbound(ptOrigin, activeView.RightDirection);
            newMovingPoint = line0.Project(ptUser).XYZPoint;
            if (newMovingPoint.DistanceTo(ptOrigin) > 0.1 && Get3PtAngle(newMovingPoint, ptOrigin, ptUser) < Math.PI / 60)
            {
                return newMovingPoint;
            }
            line0 = Line.CreateUnbound(ptOrigin, activeView.UpDirection);
            newMovingPoint = line0.Project(ptUser).XYZPoint;
            if (newMovingPoint.DistanceTo(ptOrigin) > 0.1 && Get3PtAngle(newMovingPoint, ptOrigin, ptUser) < Math.PI / 60)
            {
                return newMovingPoint;
            }
            Transform t45Degree = Transform.CreateRotation(activeView.ViewDirection, Math.PI / 4);
            XYZ newVector = t45Degree.OfVector(activeView.RightDirection);

            line0 = Line.CreateUnbound(ptOrigin, newVector);
            newMovingPoint = line0.Project(ptUser).XYZPoint;
            if (newMovingPoint.DistanceTo(ptOrigin) > 0.1 && Get3PtAngle(newMovingPoint, ptOrigin, ptUser) < Math.PI / 60)
            {
                return newMovingPoint;
            }
            newVector = t45Degree.OfVector(activeView.UpDirection);
            line0 = Line.CreateUnbound(ptOrigin, newVector);
            newMovingPoint = line0.Project(ptUser).XYZPoint;
            if (newMovingPoint.DistanceTo(ptOrigin) > 0.1 && Get3PtAngle(newMovingPoint, ptOrigin, ptUser) < Math.PI / 60)
            {
                return newMovingPoint;
            }
            return null;

        }

        /// <summary>
        /// 获取指定线的正交线
        /// </summary>
        public HYLine GetNormalVecLine(HYLine originalLine)
        {
            // The result starts at StartPoint plus half the reference vector and points along Z
            // cross vector, which is the reference direction turned 90 degrees counterclockwise in
            // the XY plane with the same length; for a vector of (2,0,0) the direction is (0,2,0).
            var vector = originalLine.EndPoint - originalLine.StartPoint;//横向向量

            var original = this.StartPoint.Add(vector / 2);
            var nVector = new XYZ(0, 0, 1).CrossProduct(vector);//法向量
            XYZ endPoint = original.Add(nVector);
            return new HYLine(original, endPoint);
        }
        /// <summary>
        /// Unsigned angle at ptOrigin between the directions to the two points, from 0 to PI as
        /// returned by AngleTo.
        /// </summary>
        protected double Get3PtAngle(XYZ pt1, XYZ ptOrigin, XYZ pt2)
        {
            XYZ v1 = pt1 - ptOrigin;
            XYZ v2 = pt2 - ptOrigin;
            return v1.AngleTo(v2);
        }
    }
}
