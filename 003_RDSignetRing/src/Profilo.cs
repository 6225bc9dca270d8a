/*
 * Builds four rail curves for a ring profile from a stack of cross-sections. Each section yields
 * four extreme points. For each point index, the matching points of all sections are joined by a
 * cubic interpolated curve, whose end tangents come from two angles given in degrees. The rails
 * come out in the order min-X, max-X, min-Y, max-Y, matching the point order of
 * Sezione.getquadpoint.
 */
using System;
using System.Collections.Generic;

using Rhino;
using Rhino.Geometry;

namespace RD_SignetRing
{
    class Profilo
    {
        static public Curve curvasigillo;
        static public Curve profilo1;
        static public double startLungSigillo, startLargSigillo, startLungProfilo, startLargProfilo;

        List<Curve> lstcurves;

        public List<Curve> Lstcurves { get => lstcurves; set => lstcurves = value; }

        public Profilo(List<Sezione> lstsez, double angle, double anglebase)
        {
            var lstlstpoint = new List<List<Point3d>>();
            foreach (Sezione sez in lstsez)
            {
                var lstpoint = sez.getquadpoint();
                // A section with no curve, or with fewer than two hits on either axis plane, is
                // skipped, so the rails only run through usable sections.
                if (lstpoint != null)
                    lstlstpoint.Add(lstpoint);
            }
            lstcurves = new List<Curve>();
                angle = angle / 180.0 * Math.PI;
                anglebase = anglebase / 180.0 * Math.PI;
                for (int i=0;i<4;i++)
                {
                    var pttan = new List<Point3d>();
                    for (int j=0;j<lstlstpoint.Count;j++)
                    {
                        pttan.Add(lstlstpoint[j][i]);
                    }
                    Vector3d vxTan = new Vector3d(-1.0, 0.0, 0.0);
                    Vector3d vxFromTan = new Vector3d(-1.0, 0.0, 0.0);
                    // An angle of 180 gives a rotation of 0 and leaves the end tangent along -X,
                    // while an angle of 90 turns it to +Z.
                    vxFromTan.Rotate(Math.PI - angle, Vector3d.YAxis);
                    switch (i)
                    {
                        case 1:
                            // The Z rotations turn the base -X tangents toward each rail's own
                            // side: +X for rail 1, -Y for rail 2 and +Y for rail 3. Only rails 2
                            // and 3 also tilt their start tangent by anglebase.
                            vxTan.Rotate(Math.PI, Vector3d.ZAxis);
                            vxFromTan.Rotate(Math.PI, Vector3d.ZAxis);
                            break;
                        case 2:
                            vxTan.Rotate(anglebase, Vector3d.YAxis);
                            vxFromTan.Rotate(Math.PI / 2.0, Vector3d.ZAxis);
                            vxTan.Rotate(Math.PI / 2.0, Vector3d.ZAxis);
                            break;
                        case 3:
                            vxTan.Rotate(anglebase, Vector3d.YAxis);
                            vxFromTan.Rotate(Math.PI * 3.0 / 2.0, Vector3d.ZAxis);
                            vxTan.Rotate(Math.PI * 3.0 / 2.0, Vector3d.ZAxis);
                            break;
                    }
                    lstcurves.Add(Curve.CreateInterpolatedCurve(pttan, 3, CurveKnotStyle.Chord, vxTan, vxFromTan));
                }
        }
    }
}
