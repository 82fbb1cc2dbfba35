// Stand-in for Revit's geometry (Autodesk.Revit.DB): points, curves, transforms and boxes, computed for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public static XYZ operator *(double k, XYZ a) => new XYZ(k * a.X, k * a.Y, k * a.Z);
        public static XYZ operator *(XYZ a, double k) => k * a;
        public static XYZ operator /(XYZ a, double k) => new XYZ(a.X / k, a.Y / k, a.Z / k);

        public XYZ Add(XYZ other) => this + other;
        public XYZ Subtract(XYZ other) => this - other;
        public double DotProduct(XYZ other) => X * other.X + Y * other.Y + Z * other.Z;
        public XYZ CrossProduct(XYZ o) => new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public XYZ Normalize() => GetLength() == 0 ? Zero : this / GetLength();
        public double DistanceTo(XYZ other) => (this - other).GetLength();
        public bool IsAlmostEqualTo(XYZ other) => IsAlmostEqualTo(other, 1e-9);
        public bool IsAlmostEqualTo(XYZ other, double tolerance) => DistanceTo(other) <= tolerance;

        public double AngleTo(XYZ other)
        {
            double cos = DotProduct(other) / (GetLength() * other.GetLength());
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }

        public override string ToString() => $"({X:0.000000000}, {Y:0.000000000}, {Z:0.000000000})";
    }

    public class Transform
    {
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;

        public static Transform Identity => new Transform();

        public static Transform CreateTranslation(XYZ vector) => new Transform { Origin = vector };

        /// <summary>Rotation about an axis through the origin (Rodrigues).</summary>
        public static Transform CreateRotation(XYZ axis, double angle)
        {
            XYZ k = axis.Normalize();
            Func<XYZ, XYZ> rotate = v => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            return new Transform { BasisX = rotate(XYZ.BasisX), BasisY = rotate(XYZ.BasisY), BasisZ = rotate(XYZ.BasisZ) };
        }

        public static Transform CreateReflection(Plane plane)
        {
            XYZ n = plane.Normal.Normalize();
            Func<XYZ, XYZ> reflect = v => v - n * (2 * v.DotProduct(n));
            return new Transform { Origin = n * (2 * plane.Origin.DotProduct(n)), BasisX = reflect(XYZ.BasisX), BasisY = reflect(XYZ.BasisY), BasisZ = reflect(XYZ.BasisZ) };
        }

        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
    }

    public class Plane
    {
        public XYZ Normal { get; private set; }
        public XYZ Origin { get; private set; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane { Normal = normal, Origin = origin };
    }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; internal set; }
        public double Distance { get; internal set; }
    }

    public abstract class Curve
    {
        public bool IsBound { get; protected set; } = true;
        public abstract XYZ GetEndPoint(int index);
        public abstract IList<XYZ> Tessellate();
        public abstract Curve CreateTransformed(Transform transform);
        public Curve Clone() => CreateTransformed(Transform.Identity);
    }

    public class Line : Curve
    {
        private readonly XYZ start;
        private readonly XYZ end;

        private Line(XYZ start, XYZ end, bool bound)
        {
            this.start = start;
            this.end = end;
            IsBound = bound;
        }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            // Only endpoints within 1e-6 of each other are rejected here, with an
            // ArgumentException; Revit refuses any line shorter than its short-curve tolerance,
            // which is far longer, so a line this stub accepts can still fail in Revit.
            if (endpoint1.IsAlmostEqualTo(endpoint2, 1e-6)) { throw new ArgumentException("Curve length is too small."); }
            return new Line(endpoint1, endpoint2, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction.Normalize(), false);

        public XYZ Direction => (end - start).Normalize();
        public double Length => start.DistanceTo(end);

        public override XYZ GetEndPoint(int index)
        {
            if (!IsBound) { throw new InvalidOperationException("The curve is unbound."); }
            return index == 0 ? start : end;
        }

        public override IList<XYZ> Tessellate() => new List<XYZ> { start, end };

        public override Curve CreateTransformed(Transform transform) => new Line(transform.OfPoint(start), transform.OfPoint(end), IsBound);

        public IntersectionResult Project(XYZ point)
        {
            double t = (point - start).DotProduct(Direction);
            if (IsBound) { t = Math.Max(0, Math.Min(Length, t)); }
            XYZ projected = start + Direction * t;
            return new IntersectionResult { XYZPoint = projected, Distance = projected.DistanceTo(point) };
        }
    }

    public class Arc : Curve
    {
        private const int Segments = 16;
        private readonly XYZ center;
        private readonly XYZ normal;
        private readonly XYZ startVector;
        private readonly double sweep;

        private Arc(XYZ center, XYZ normal, XYZ startVector, double sweep)
        {
            this.center = center;
            this.normal = normal;
            this.startVector = startVector;
            this.sweep = sweep;
        }

        /// <summary>The arc from end0 to end1 through pointOnArc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0 - pointOnArc;
            XYZ b = end1 - pointOnArc;
            XYZ axb = a.CrossProduct(b);
            if (axb.GetLength() < 1e-9) { throw new ArgumentException("The points are collinear."); }
            XYZ center = pointOnArc + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / (2 * axb.DotProduct(axb));
            XYZ normal = (pointOnArc - end0).CrossProduct(end1 - pointOnArc).Normalize();
            XYZ u = end0 - center;
            XYZ v = end1 - center;
            double sweep = Math.Atan2(normal.DotProduct(u.CrossProduct(v)), u.DotProduct(v));
            if (sweep <= 0) { sweep += 2 * Math.PI; }
            return new Arc(center, normal, u, sweep);
        }

        private XYZ PointAt(double angle) => center + Transform.CreateRotation(normal, angle).OfVector(startVector);

        public override XYZ GetEndPoint(int index) => PointAt(index == 0 ? 0 : sweep);

        /// <summary>
        /// This always gives 17 points, in 16 equal steps of the sweep, whatever the arc's size;
        /// Revit picks the number of points from its own tessellation tolerance, so point counts
        /// and spacing differ from Revit's.
        /// </summary>
        public override IList<XYZ> Tessellate() => Enumerable.Range(0, Segments + 1).Select(i => PointAt(sweep * i / Segments)).ToList();

        public override Curve CreateTransformed(Transform transform) =>
            Create(transform.OfPoint(GetEndPoint(0)), transform.OfPoint(GetEndPoint(1)), transform.OfPoint(PointAt(sweep / 2)));
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();

        /// <summary>
        /// The curve is added with no check; Revit's CurveLoop.Append throws when the curve is not
        /// contiguous with the previous one, so a loop built here may be rejected in Revit.
        /// </summary>
        public void Append(Curve curve) => curves.Add(curve);
        public CurveLoopIterator GetCurveLoopIterator() => new CurveLoopIterator(curves.GetEnumerator());
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CurveLoopIterator
    {
        private readonly IEnumerator<Curve> inner;

        internal CurveLoopIterator(IEnumerator<Curve> inner)
        {
            this.inner = inner;
        }

        public Curve Current => inner.Current;
        public bool MoveNext() => inner.MoveNext();
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
        public Transform Transform { get; set; } = Transform.Identity;

        internal static BoundingBoxXYZ Around(IEnumerable<XYZ> points)
        {
            List<XYZ> list = points?.ToList();
            if (list == null || list.Count == 0) { return null; }
            return new BoundingBoxXYZ
            {
                Min = new XYZ(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                Max = new XYZ(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z))
            };
        }
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            MinimumPoint = minimumPoint;
            MaximumPoint = maximumPoint;
        }

        public XYZ MinimumPoint { get; }
        public XYZ MaximumPoint { get; }

        public bool Contains(XYZ point, double tolerance) =>
            point.X >= MinimumPoint.X - tolerance && point.X <= MaximumPoint.X + tolerance
            && point.Y >= MinimumPoint.Y - tolerance && point.Y <= MaximumPoint.Y + tolerance
            && point.Z >= MinimumPoint.Z - tolerance && point.Z <= MaximumPoint.Z + tolerance;

        public bool Intersects(Outline other, double tolerance) =>
            MinimumPoint.X <= other.MaximumPoint.X + tolerance && other.MinimumPoint.X <= MaximumPoint.X + tolerance
            && MinimumPoint.Y <= other.MaximumPoint.Y + tolerance && other.MinimumPoint.Y <= MaximumPoint.Y + tolerance
            && MinimumPoint.Z <= other.MaximumPoint.Z + tolerance && other.MinimumPoint.Z <= MaximumPoint.Z + tolerance;
    }
}
