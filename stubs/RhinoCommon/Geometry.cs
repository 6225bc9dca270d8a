// Stand-in for Rhino's SDK (RhinoCommon): plain geometry, not a NURBS kernel. A curve is kept as points
// sampled densely along it, with its end tangents; every result is computed from the input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public override string ToString() => string.Format("{0:0.######},{1:0.######},{2:0.######}", X, Y, Z);

        internal Point3d Plus(Vector3d v) => new Point3d(X + v.X, Y + v.Y, Z + v.Z);

        internal Vector3d Minus(Point3d p) => new Vector3d(X - p.X, Y - p.Y, Z - p.Z);
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Vector3d XAxis => new Vector3d(1.0, 0.0, 0.0);
        public static Vector3d YAxis => new Vector3d(0.0, 1.0, 0.0);
        public static Vector3d ZAxis => new Vector3d(0.0, 0.0, 1.0);

        /// <summary>
        /// Rotates this vector about the axis by the right-hand rule.
        /// </summary>
        public bool Rotate(double angleRadians, Vector3d rotationAxis)
        {
            var k = rotationAxis.Unit;
            double cos = Math.Cos(angleRadians), sin = Math.Sin(angleRadians);
            this = Scale(cos).Plus(Cross(k, this).Scale(sin)).Plus(k.Scale(Dot(k, this) * (1.0 - cos)));
            return true;
        }

        internal double Length => Math.Sqrt(Dot(this, this));
        internal Vector3d Unit => Scale(1.0 / Length);
        internal Vector3d Scale(double s) => new Vector3d(X * s, Y * s, Z * s);
        internal Vector3d Plus(Vector3d v) => new Vector3d(X + v.X, Y + v.Y, Z + v.Z);
        internal static double Dot(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        internal static Vector3d Cross(Vector3d a, Vector3d b) => new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
    }

    public struct Plane
    {
        /// <summary>
        /// The Y axis is made square to the X axis, in the plane of both directions.
        /// </summary>
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            Origin = origin;
            XAxis = xDirection.Unit;
            ZAxis = Vector3d.Cross(xDirection, yDirection).Unit;
            YAxis = Vector3d.Cross(ZAxis, XAxis);
        }

        /// <summary>
        /// The plane y = 0.
        /// </summary>
        public static Plane WorldZX => new Plane(new Point3d(0.0, 0.0, 0.0), Vector3d.ZAxis, Vector3d.XAxis);

        /// <summary>
        /// The plane x = 0.
        /// </summary>
        public static Plane WorldYZ => new Plane(new Point3d(0.0, 0.0, 0.0), Vector3d.YAxis, Vector3d.ZAxis);

        internal Point3d Origin { get; }
        internal Vector3d XAxis { get; }
        internal Vector3d YAxis { get; }
        internal Vector3d ZAxis { get; }

        internal double DistanceTo(Point3d point) => Vector3d.Dot(point.Minus(Origin), ZAxis);

        internal Point3d PointAt(double x, double y) => Origin.Plus(XAxis.Scale(x)).Plus(YAxis.Scale(y));
    }

    public struct BoundingBox
    {
        readonly Point3d min, max;

        internal BoundingBox(List<Point3d> points)
        {
            min = new Point3d(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
            max = new Point3d(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
        }

        public Point3d Center => new Point3d((min.X + max.X) / 2.0, (min.Y + max.Y) / 2.0, (min.Z + max.Z) / 2.0);
    }

    public struct Transform
    {
        Plane from, to;

        /// <summary>
        /// Moves what lies on plane0 to the same place on plane1.
        /// </summary>
        public static Transform PlaneToPlane(Plane plane0, Plane plane1) => new Transform { from = plane0, to = plane1 };

        internal Vector3d Apply(Vector3d v) => to.XAxis.Scale(Vector3d.Dot(v, from.XAxis))
            .Plus(to.YAxis.Scale(Vector3d.Dot(v, from.YAxis))).Plus(to.ZAxis.Scale(Vector3d.Dot(v, from.ZAxis)));

        internal Point3d Apply(Point3d p) => to.Origin.Plus(Apply(p.Minus(from.Origin)));
    }

    public struct Ellipse
    {
        readonly Plane plane;
        readonly double radius1, radius2;

        /// <summary>
        /// radius1 along the plane's X axis, radius2 along its Y axis.
        /// </summary>
        public Ellipse(Plane plane, double radius1, double radius2)
        {
            this.plane = plane;
            this.radius1 = radius1;
            this.radius2 = radius2;
        }

        /// <summary>
        /// Starts and ends on the plane's X axis, turning towards its Y axis.
        /// </summary>
        public NurbsCurve ToNurbsCurve()
        {
            var e = this;
            var points = Enumerable.Range(0, 4 * Curve.Density + 1).Select(k => k * Math.PI / (2 * Curve.Density))
                .Select(t => e.plane.PointAt(e.radius1 * Math.Cos(t), e.radius2 * Math.Sin(t))).ToList();
            return new NurbsCurve(points, plane.YAxis, plane.YAxis);
        }
    }

    public struct Arc
    {
        readonly Point3d start, interior, end;

        public Arc(Point3d startPoint, Point3d pointOnInterior, Point3d endPoint)
        {
            start = startPoint;
            interior = pointOnInterior;
            end = endPoint;
        }

        /// <summary>
        /// The circle through the three points, from the start through the interior point to the end.
        /// </summary>
        public NurbsCurve ToNurbsCurve()
        {
            Vector3d u = interior.Minus(start), v = end.Minus(start), w = Vector3d.Cross(u, v);
            var center = start.Plus(Vector3d.Cross(v, w).Scale(Vector3d.Dot(u, u))
                .Plus(Vector3d.Cross(w, u).Scale(Vector3d.Dot(v, v))).Scale(0.5 / Vector3d.Dot(w, w)));
            // e1 and e2 are square to each other, both the radius long; the arc turns from e1 towards e2.
            Vector3d e1 = start.Minus(center), e2 = Vector3d.Cross(w.Unit, e1), toEnd = end.Minus(center);
            double sweep = Math.Atan2(Vector3d.Dot(toEnd, e2), Vector3d.Dot(toEnd, e1));
            if (sweep <= 0.0) sweep += 2.0 * Math.PI;
            var points = Enumerable.Range(0, 2 * Curve.Density + 1).Select(k => sweep * k / (2 * Curve.Density))
                .Select(t => center.Plus(e1.Scale(Math.Cos(t))).Plus(e2.Scale(Math.Sin(t)))).ToList();
            return new NurbsCurve(points, e2, e2.Scale(Math.Cos(sweep)).Plus(e1.Scale(-Math.Sin(sweep))));
        }
    }

    public class Polyline : List<Point3d>
    {
        public Polyline(IEnumerable<Point3d> collection) : base(collection) { }

        public NurbsCurve ToNurbsCurve() => new NurbsCurve(this, this[1].Minus(this[0]), this[Count - 1].Minus(this[Count - 2]));
    }

    public enum CurveKnotStyle { Chord }

    public class Curve
    {
        internal const int Density = 32;
        internal const double Tolerance = 1e-6;

        Vector3d startTangent, endTangent;

        internal Curve(IEnumerable<Point3d> points, Vector3d startTangent, Vector3d endTangent)
        {
            Points = points.ToList();
            this.startTangent = startTangent.Unit;
            this.endTangent = endTangent.Unit;
        }

        /// <summary>
        /// Samples in order along the curve, from its start to its end.
        /// </summary>
        internal List<Point3d> Points { get; private set; }

        public Point3d PointAtStart => Points[0];
        public Point3d PointAtEnd => Points[Points.Count - 1];
        public Vector3d TangentAtStart => startTangent;
        public Vector3d TangentAtEnd => endTangent;
        public bool IsClosed => Points.Count > 2 && Meets(PointAtStart, PointAtEnd);

        /// <summary>
        /// Joins the curves whose ends meet, reversing them where needed, into as few as possible.
        /// </summary>
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves)
        {
            var rest = inputCurves.ToList();
            var joined = new List<Curve>();
            while (rest.Count > 0)
            {
                var chain = rest[0];
                rest.RemoveAt(0);
                for (int i = 0; i < rest.Count && !chain.IsClosed; i++)
                {
                    var curve = rest[i];
                    if (Meets(chain.PointAtEnd, curve.PointAtEnd) || Meets(chain.PointAtStart, curve.PointAtStart))
                        curve = curve.Reversed();
                    if (Meets(chain.PointAtEnd, curve.PointAtStart))
                        chain = Join(chain, curve);
                    else if (Meets(curve.PointAtEnd, chain.PointAtStart))
                        chain = Join(curve, chain);
                    else
                        continue;
                    rest.RemoveAt(i);
                    i = -1;
                }
                joined.Add(chain);
            }
            return joined.ToArray();
        }

        /// <summary>
        /// A clamped uniform B-spline on the control points: it passes through the first and the last.
        /// </summary>
        public static Curve CreateControlPointCurve(IEnumerable<Point3d> points, int degree)
        {
            var cv = points.ToList();
            int n = cv.Count, p = Math.Min(degree, n - 1);
            var samples = Enumerable.Range(0, (n - p) * Density + 1).Select(k => DeBoor(cv, p, (double)k / Density));
            return new NurbsCurve(samples, cv[1].Minus(cv[0]), cv[n - 1].Minus(cv[n - 2]));
        }

        /// <summary>
        /// A cubic through every point in order, by chord length, leaving the first point along
        /// startTangent and reaching the last along endTangent. Fewer than two points give null.
        /// </summary>
        public static Curve CreateInterpolatedCurve(IEnumerable<Point3d> points, int degree, CurveKnotStyle knots, Vector3d startTangent, Vector3d endTangent)
        {
            var pts = points.ToList();
            int n = pts.Count;
            if (n < 2) return null;
            var tangents = pts.Select((pt, i) => i == 0 ? startTangent.Unit : i == n - 1 ? endTangent.Unit : pts[i + 1].Minus(pts[i - 1]).Unit).ToList();
            var samples = new List<Point3d> { pts[0] };
            for (int i = 0; i + 1 < n; i++)
            {
                double chord = pts[i + 1].Minus(pts[i]).Length;
                for (int k = 1; k <= Density; k++)
                {
                    double t = (double)k / Density, t2 = t * t, t3 = t2 * t;
                    // Cubic Hermite: the points weighted by h00 and h01, the tangents by h10 and h11.
                    samples.Add(pts[i].Plus(pts[i + 1].Minus(pts[i]).Scale(3 * t2 - 2 * t3))
                        .Plus(tangents[i].Scale((t3 - 2 * t2 + t) * chord)).Plus(tangents[i + 1].Scale((t3 - t2) * chord)));
                }
            }
            return new NurbsCurve(samples, startTangent, endTangent);
        }

        public BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(Points);

        public Curve DuplicateCurve() => ToNurbsCurve();

        public NurbsCurve ToNurbsCurve() => new NurbsCurve(Points, startTangent, endTangent);

        public bool Transform(Transform xform)
        {
            Points = Points.Select(p => xform.Apply(p)).ToList();
            startTangent = xform.Apply(startTangent);
            endTangent = xform.Apply(endTangent);
            return true;
        }

        static bool Meets(Point3d a, Point3d b) => a.Minus(b).Length <= Tolerance;

        static Curve Join(Curve first, Curve second) => new NurbsCurve(first.Points.Concat(second.Points.Skip(1)), first.startTangent, second.endTangent);

        Curve Reversed() => new NurbsCurve(Enumerable.Reverse(Points), endTangent.Scale(-1.0), startTangent.Scale(-1.0));

        /// <summary>
        /// The point at parameter u of the clamped uniform B-spline of degree p, whose knots run 0 to n - p.
        /// </summary>
        static Point3d DeBoor(List<Point3d> cv, int p, double u)
        {
            int n = cv.Count;
            Func<int, double> knot = i => Math.Max(0, Math.Min(i - p, n - p));
            int span = Math.Min(p + (int)u, n - 1);
            var d = cv.GetRange(span - p, p + 1);
            for (int r = 1; r <= p; r++)
                for (int j = p; j >= r; j--)
                {
                    double a = (u - knot(j + span - p)) / (knot(j + 1 + span - r) - knot(j + span - p));
                    d[j] = d[j - 1].Plus(d[j].Minus(d[j - 1]).Scale(a));
                }
            return d[p];
        }
    }

    public class NurbsCurve : Curve
    {
        internal NurbsCurve(IEnumerable<Point3d> points, Vector3d startTangent, Vector3d endTangent)
            : base(points, startTangent, endTangent) { }
    }
}

namespace Rhino.Geometry.Intersect
{
    public static class Intersection
    {
        /// <summary>
        /// Each point where the curve crosses or touches the plane, in order along the curve; the seam
        /// of a closed curve counts once.
        /// </summary>
        public static CurveIntersections CurvePlane(Curve curve, Plane plane, double tolerance)
        {
            var events = new CurveIntersections();
            var points = curve.Points;
            int count = curve.IsClosed ? points.Count - 1 : points.Count;
            for (int i = 0; i < count; i++)
            {
                double d = plane.DistanceTo(points[i]);
                if (Math.Abs(d) <= tolerance)
                {
                    events.Add(points[i]);
                    continue;
                }
                if (i + 1 == points.Count) break;
                double e = plane.DistanceTo(points[i + 1]);
                if (Math.Abs(e) > tolerance && (d < 0) != (e < 0))
                    events.Add(points[i].Plus(points[i + 1].Minus(points[i]).Scale(d / (d - e))));
            }
            return events;
        }
    }

    public class CurveIntersections
    {
        readonly List<IntersectionEvent> events = new List<IntersectionEvent>();

        public int Count => events.Count;

        public IntersectionEvent this[int index] => events[index];

        internal void Add(Point3d point) => events.Add(new IntersectionEvent { PointA = point });
    }

    public class IntersectionEvent
    {
        public Point3d PointA { get; internal set; }
    }
}
