/*
 * Holds two points as a segment that MakeUnBound turns into an infinite line, and tests it against
 * Revit lines: perpendicular, parallel, point projection and crossing in the XY plane. The Revit
 * Line is rebuilt from the points on every access, so the bound state at the time of a call
 * decides projections and intersections.
 */
using System;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 直线（默认有界，MakeUnBound后为无界）
    /// </summary>
    public class HYLine
    {
        private const double Tolerance = 0.0001;
        private bool isBound = true;

        public HYLine(XYZ startPoint, XYZ endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public XYZ StartPoint { get; }
        public XYZ EndPoint { get; }
        private XYZ Direction => (EndPoint - StartPoint).Normalize();

        public Line Line => isBound ? Line.CreateBound(StartPoint, EndPoint) : Line.CreateUnbound(StartPoint, Direction);

        public void MakeUnBound()
        {
            isBound = false;
        }

        /// <summary>
        /// 是否与给定线垂直
        /// </summary>
        public bool IsVertical(Line line)
        {
            // A dot product of the unit directions under 0.0001 counts as perpendicular; for
            // example, (1,0,0) and (0,1,0) give 0.
            return Math.Abs(Direction.DotProduct(line.Direction)) < Tolerance;
        }

        /// <summary>
        /// 是否与给定线平行
        /// </summary>
        public bool IsParallel(Line line, double tolerance)
        {
            // The cross product of unit directions has the length of the sine of their angle, so
            // opposite directions also count as parallel, and a tolerance of 0.01 accepts about
            // 0.57 degrees.
            return Direction.CrossProduct(line.Direction).GetLength() < tolerance;
        }

        /// <summary>
        /// 点在本线上的投影
        /// </summary>
        public XYZ GetProject(XYZ point)
        {
            // On a bound line the closest point stays between the ends; call MakeUnBound first to
            // get the foot on the infinite line.
            return Line.Project(point).XYZPoint;
        }

        /// <summary>
        /// 平面内与给定线段的交点，无交点时为null
        /// </summary>
        public XYZ IntersectionPoint(Line line)
        {
            XYZ p = StartPoint;
            XYZ r = EndPoint - StartPoint;
            XYZ q = line.GetEndPoint(0);
            XYZ s = line.GetEndPoint(1) - q;
            // This is the 2D cross product of the two directions, and Z is ignored: near zero
            // means they are parallel or collinear in plan, which gives null.
            double denominator = r.X * s.Y - r.Y * s.X;
            if (Math.Abs(denominator) < 1e-12)
            {
                return null;
            }
            // Solves p + t·r = q + u·s. For this line from (0,0) to (2,0) and the other from
            // (1,-1) to (1,1): the denominator is 4, t = 2/4 = 0.5 and u = 2/4 = 0.5, so the
            // result is (1,0) at this line's Z.
            double t = ((q.X - p.X) * s.Y - (q.Y - p.Y) * s.X) / denominator;
            double u = ((q.X - p.X) * r.Y - (q.Y - p.Y) * r.X) / denominator;
            // The given line always counts as bounded by its ends; the 1e-9 margins let a touch at
            // an end count as a crossing.
            bool onThis = !isBound || (t >= -1e-9 && t <= 1 + 1e-9);
            return onThis && u >= -1e-9 && u <= 1 + 1e-9 ? p + r * t : null;
        }
    }
}
