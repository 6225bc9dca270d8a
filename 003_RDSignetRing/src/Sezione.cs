/*
 * Builds one closed cross-section curve in a horizontal plane and finds its four extreme points on
 * the world axes. A section comes from one of four preset shapes at a given height. It can also be
 * a copy of an existing curve, either centered at a height or moved by a given transform.
 * getquadpoint then cuts the curve with the world ZX and YZ planes, and a null result marks a
 * section that callers skip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rhino;
using Rhino.Geometry;

namespace RD_SignetRing
{
    class Sezione
    {
        Curve sez;
        public double H, Larg, Lung;
        public Curve Sez { get => sez; set => sez = value; }

        public Sezione(double h, double larg, double lung, int tiposez)
        {
            // Each preset is centered on the Z axis, with half-extent lung along X and larg along
            // Y. Any other tiposez leaves sez null.
            switch (tiposez)
            {
                case 1://Ellisse
                    Point3d p = new Point3d(0.0, 0.0, h);
                    Plane plane = new Plane(p, Vector3d.XAxis, Vector3d.YAxis);
                    Ellipse ell = new Ellipse(plane, lung, larg);
                    sez = ell.ToNurbsCurve();
                    break;
                case 2://Stadio perfetto
                    // Stadium: straight edges at y = ±larg, closed by arcs of radius larg through
                    // (±lung, 0). With lung 15 and larg 4, the edges run from x = -11 to x = 11.
                    List<Point3d> pt1 = new List<Point3d>
                    {
                        new Point3d(-lung+larg, larg, h),
                        new Point3d(lung-larg, larg, h)
                    };
                    Polyline polylin1 = new Polyline(pt1);
                    Point3d tanpt3d = pt1[1];
                    Point3d pmid = new Point3d(lung, 0, h);
                    Point3d pend = new Point3d(lung - larg, -larg, h);
                    Arc arc1 = new Arc(tanpt3d, pmid, pend);

                    List<Point3d> pt2 = new List<Point3d>
                    {
                        new Point3d(lung-larg, -larg, h),
                        new Point3d(-lung+larg, -larg, h)
                    };
                    Polyline polylin2 = new Polyline(pt2);
                    tanpt3d = pt2[1];
                    pmid = new Point3d(-lung, 0, h);
                    pend = new Point3d(-lung + larg, larg, h);
                    Arc arc2 = new Arc(tanpt3d, pmid, pend);
                    Curve[] jcurve = Curve.JoinCurves(new List<Curve>{polylin1.ToNurbsCurve(),
                        arc1.ToNurbsCurve(), polylin2.ToNurbsCurve(), arc2.ToNurbsCurve()});
                    // If the join returns nothing, sez stays null and the section later yields no
                    // points.
                    if (jcurve != null && jcurve.Length > 0)
                        sez = jcurve[0];
                    break;
                case 3://Polylinea quadro circonferenza
                    Polyline polyline = new Polyline(new List<Point3d>()
                    {
                        new Point3d(-lung, larg, h),
                        new Point3d(lung, larg, h),
                        new Point3d(lung, -larg, h),
                        new Point3d(-lung, -larg, h),
                        new Point3d(-lung, larg, h)
                    });
                    sez = polyline.ToNurbsCurve();
                    break;
                case 4://curva quadrata ristretta
                    // Degree-2 curve on the rectangle's corners and edge midpoints. It starts and
                    // ends at (-lung, 0, h), so it closes and stays within the rectangle of case
                    // 3.
                    Curve prcurve = Curve.CreateControlPointCurve(new List<Point3d>()
                    {
                        new Point3d(-lung, 0.0, h),
                        new Point3d(-lung, larg, h),
                        new Point3d(0.0, larg, h),
                        new Point3d(lung, larg, h),
                        new Point3d(lung, 0.0, h),
                        new Point3d(lung, -larg, h),
                        new Point3d(0.0, -larg, h),
                        new Point3d(-lung, -larg, h),
                        new Point3d(-lung, 0.0, h)
                    },2);
                    sez = prcurve.ToNurbsCurve();
                    break;
            }
        }

        public Sezione(Curve curve, double altezza)
        {
            // The estimated bounding-box center is mapped to (0, 0, altezza). Both planes share
            // their axes, so the transform is a pure translation.
            BoundingBox bbox1 = curve.GetBoundingBox(false);
            Plane plane1 = new Plane(bbox1.Center, Vector3d.XAxis, Vector3d.YAxis);
            Plane plane2 = new Plane(new Point3d(0.0, 0.0, altezza), Vector3d.XAxis, Vector3d.YAxis);
            Transform xform = Transform.PlaneToPlane(plane1, plane2);
            // Works on a copy, leaving the caller's curve as it was.
            sez = curve.DuplicateCurve();
            sez.Transform(xform);
        }

        public Sezione(Curve curve, Transform xform)
        {
            sez = curve.DuplicateCurve();
            sez.Transform(xform);
        }

        public List<Point3d> getquadpoint()
        {
            if (sez == null) return null;
            // The tolerance is 2^-32. The ZX plane (y = 0) gives the X extremes and the YZ plane
            // (x = 0) the Y extremes, which lie on the outline when the section is centered on the
            // Z axis.
            var intersectX = Rhino.Geometry.Intersect.Intersection.CurvePlane(sez, Plane.WorldZX, 1.0 / (UInt32.MaxValue + 1.0));
            var intersectY = Rhino.Geometry.Intersect.Intersection.CurvePlane(sez, Plane.WorldYZ, 1.0 / (UInt32.MaxValue + 1.0));
            if (intersectX == null || intersectY == null) return null;
            // Only the first two hits on each plane are used.
            if (intersectX.Count < 2 || intersectY.Count < 2) return null;
            Point3d P1 = intersectX[0].PointA;
            Point3d P2 = intersectX[1].PointA;
            Point3d Pa = intersectY[0].PointA;
            Point3d Pb = intersectY[1].PointA;
            // Sorting fixes the order. For an ellipse with lung 15 and larg 4 at height h, the
            // result is (-15,0,h), (15,0,h), (0,-4,h), (0,4,h).
            if (P1.X > P2.X)
            {
                Point3d temp = P1;
                P1 = P2;
                P2 = temp;
            }
            if (Pa.Y > Pb.Y)
            {
                Point3d temp = Pa;
                Pa = Pb;
                Pb = temp;
            }
            var lstpoint = new List<Point3d>() { P1, P2, Pa, Pb };
            return lstpoint;
        }
    }
}
