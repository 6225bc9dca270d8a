/*
 * Checks the signet ring command end to end through a scripted Rhino run, then tests the section
 * and guide classes directly. Each command test feeds newline-separated answers to the prompts and
 * inspects the text output and the curves left in the document: the two sections come first and
 * the four guides after them. The unit tests build Sezione objects by type or from a curve and
 * read their four axis points. They then pass lists of sections to Profilo, whose Lstcurves holds
 * one guide per axis point.
 */
using System.Collections.Generic;
using System.Linq;

using RD_SignetRing;
using Rhino.Geometry;
using Xunit;

namespace Tests
{
    public class SignetRingTests
    {
        /// <summary>
        /// Compares each coordinate to 9 decimal places, so tiny rounding in the geometry does not
        /// fail a test.
        /// </summary>
        static void AssertPoint(double x, double y, double z, Point3d p)
        {
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
            Assert.Equal(z, p.Z, 9);
        }

        static void AssertVector(double x, double y, double z, Vector3d v) => AssertPoint(x, y, z, new Point3d(v.X, v.Y, v.Z));

        [Fact]
        public void SignetRingDrawsTheSectionsAndTheGuides()
        {
            // Answers are read in order. The radius 9 leads to guide ends at x = ±14 below, and
            // the guides run from the section at z = -1 to the one at z = 10.
            var host = RhinoRun.Run("RD_SignetRing\n9\n1\n10\n90\n0\n", out var output, typeof(RDSignetRingPlugIn));
            Assert.Contains("RD_SignetRing: Success", output);
            var curves = host.Doc.Objects.Curves;
            Assert.Equal(6, curves.Count);
            Assert.True(curves[0].IsClosed && curves[1].IsClosed);
            Assert.Equal(-1.0, curves[0].PointAtStart.Z, 9);
            Assert.Equal(10.0, curves[1].PointAtStart.Z, 9);
            var ends = new[] { (-14.0, 0.0), (14.0, 0.0), (0.0, -4.0), (0.0, 4.0) };
            for (int i = 0; i < 4; i++)
            {
                AssertPoint(ends[i].Item1, ends[i].Item2, -1, curves[i + 2].PointAtStart);
                AssertPoint(ends[i].Item1, ends[i].Item2, 10, curves[i + 2].PointAtEnd);
            }
        }

        [Fact]
        public void SignetRingAsksAgainForWhatItCannotTake()
        {
            // "nine" is not a number and 5 is not a known section type, so each prompt is shown
            // twice before 7 and 3 are accepted.
            var host = RhinoRun.Run("RD_SignetRing\nnine\n7\n5\n3\n\n\n\n", out var output, typeof(RDSignetRingPlugIn));
            Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("Ring radius")));
            Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("Section type")));
            AssertPoint(-12, 0, -1, host.Doc.Objects.Curves[2].PointAtStart);
            AssertPoint(-12, 4, 10, host.Doc.Objects.Curves[1].PointAtStart);
        }

        [Fact]
        public void SignetRingCancelledAddsNothing()
        {
            // The input stops after the radius, so the command ends with Cancel before adding any
            // curve.
            var host = RhinoRun.Run("RD_SignetRing\n9\n", out var output, typeof(RDSignetRingPlugIn));
            Assert.Contains("RD_SignetRing: Cancel", output);
            Assert.Empty(host.Doc.Objects.Curves);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void EachSectionTypeGivesItsAxisPoints(int tiposez)
        {
            // The arguments are the section height z, the half extent along Y and the half extent
            // along X. For every type the points come in the order -X, +X, -Y, +Y.
            var punti = new Sezione(2, 3, 7, tiposez).getquadpoint();
            AssertPoint(-7, 0, 2, punti[0]);
            AssertPoint(7, 0, 2, punti[1]);
            AssertPoint(0, -3, 2, punti[2]);
            AssertPoint(0, 3, 2, punti[3]);
        }

        [Fact]
        public void UnknownSectionTypeHasNoCurve()
        {
            var sez = new Sezione(2, 3, 7, 5);
            Assert.Null(sez.Sez);
            Assert.Null(sez.getquadpoint());
        }

        [Fact]
        public void SectionFromACurveIsMovedCopyCentredOnTheAxis()
        {
            var curva = new Polyline(new List<Point3d> { new Point3d(10, 20, 3), new Point3d(14, 20, 3), new Point3d(14, 22, 3), new Point3d(10, 20, 3) }).ToNurbsCurve();
            // The curve's box centre is (12, 21), so the copy is moved by (-12, -21) onto the axis
            // at z = 5. Its start (10, 20) becomes (-2, -1), while the original curve keeps its
            // place.
            var sez = new Sezione(curva, 5);
            AssertPoint(12, 21, 3, curva.GetBoundingBox(false).Center);
            AssertPoint(0, 0, 5, sez.Sez.GetBoundingBox(false).Center);
            AssertPoint(-2, -1, 5, sez.Sez.PointAtStart);
        }

        [Fact]
        public void GuidesJoinTheAxisPointsSkippingSectionsWithoutThem()
        {
            // Type 9 gives no axis points, so the middle section is skipped and each guide runs
            // from the first section's point to the matching point of the last.
            var sezioni = new List<Sezione> { new Sezione(0, 3, 7, 1), new Sezione(4, 3, 7, 9), new Sezione(6, 2, 5, 3) };
            var guide = new Profilo(sezioni, 90, 0).Lstcurves;
            Assert.Equal(4, guide.Count);
            var primi = sezioni[0].getquadpoint();
            var ultimi = sezioni[2].getquadpoint();
            for (int i = 0; i < 4; i++)
            {
                AssertPoint(primi[i].X, primi[i].Y, primi[i].Z, guide[i].PointAtStart);
                AssertPoint(ultimi[i].X, ultimi[i].Y, ultimi[i].Z, guide[i].PointAtEnd);
            }
            // With only one section that has points no guide can be made, so every entry is null.
            Assert.All(new Profilo(sezioni.Take(2).ToList(), 90, 0).Lstcurves, Assert.Null);
        }

        [Theory]
        [InlineData(90, 0, 0, 1)]
        [InlineData(0, 1, 0, 0)]
        public void GuideTangentsFollowTheAngles(double angle, double x, double y, double z)
        {
            // The angle sets the end tangent of the first guide (90 gives +Z, 0 gives +X), while
            // the start tangents point outward along the section's axes in both cases.
            var guide = new Profilo(new List<Sezione> { new Sezione(-1, 4, 14, 1), new Sezione(10, 4, 14, 1) }, angle, 0).Lstcurves;
            AssertVector(-1, 0, 0, guide[0].TangentAtStart);
            AssertVector(x, y, z, guide[0].TangentAtEnd);
            AssertVector(0, -1, 0, guide[2].TangentAtStart);
            AssertVector(0, 1, 0, guide[3].TangentAtStart);
        }
    }
}
