/*
 * Runs the plug-in's draw action against the in-memory host with fixed numbers and checks the one
 * object it leaves. The checks cover its rounded points, extended-data keys and colour, and that a
 * missing colour entry throws.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class DrawTests
    {
        private static readonly Dictionary<string, string> red = new Dictionary<string, string> { ["color"] = "Red" };

        /// <summary>
        /// Only a and the degree, stored under 北偏角, vary between tests; every other dimension is
        /// fixed.
        /// </summary>
        private static Dictionary<string, double> Numbers(double a, double degree) => new Dictionary<string, double>
        {
            ["a"] = a, ["P"] = 45, ["W"] = 10, ["TMW1"] = 4, ["TMW2"] = 2, ["TMH1"] = 3, ["TML1"] = 2, ["TML2"] = 1,
            ["北偏角"] = degree, ["x"] = 100, ["y"] = 200, ["z"] = 0,
        };

        private static CadObject Draw(Dictionary<string, string> s, Dictionary<string, double> d)
        {
            // The store is static and shared by all tests, and lastId is never reset, so ids keep
            // growing across draws. Clearing the store first lets Single see only this draw and
            // fail unless exactly one object remains.
            CCreateObject.Objects.Clear();
            IDrawMethod plugin = new DrawMethod_UT_Z_TM_D_0.DrawMethod_UT_Z_TM_D_0();
            var (names, draw) = plugin.DrawMethod();
            Assert.Equal(new[] { "UT_Z_TM_D_0" }, names);
            draw(s, d, new List<ulong>());
            return CCreateObject.Objects.Values.Single();
        }

        /// <summary>
        /// Rounding to 9 places hides float error such as cos(π/2) ≈ 6.1e-17, so points that are
        /// equal on paper compare equal.
        /// </summary>
        private static (double, double, double)[] Rounded(IEnumerable<Point> points) =>
            points.Select(p => (Math.Round(p.X, 9), Math.Round(p.Y, 9), Math.Round(p.Z, 9))).ToArray();

        [Fact]
        public void DrawsTurnedMovedColouredSolid()
        {
            // With a = 90 the outlines are not leaned, and the degree of 90 turns them; the
            // expected points sit near the x of 100 and y of 200.
            var d = Numbers(90, 90);
            var solid = Draw(red, d);
            // The outer outline at x = -6, top 4, then the inner one at x = -4, top 6, turned by 90° and moved.
            Assert.Equal(Rounded(new[]
            {
                new Point(101, 194, 4), new Point(98, 194, 4), new Point(98, 194, 1), new Point(101, 194, 1),
                new Point(101, 196, 6), new Point(98, 196, 6), new Point(98, 196, 3), new Point(101, 196, 3),
            }), Rounded(solid.Points));
            // Keys are sorted on both sides because dictionary order is not part of the check;
            // every key of both dictionaries must appear, and no other key.
            Assert.Equal(red.Keys.Concat(d.Keys).OrderBy(k => k), solid.XData.Keys.OrderBy(k => k));
            Assert.Equal(((byte)255, (byte)0, (byte)0), solid.Color);
        }

        [Fact]
        public void SkewsBothOutlinesWhenANotNinety()
        {
            // a = 60 leans both outlines by 30°: runs grow by 1/cos 30°, sides shift by tan 30°.
            double sec = 1 / Math.Cos(Math.PI / 6), tan = Math.Tan(Math.PI / 6), top = 6 * sec;
            // With a degree of 0 nothing turns, so only the lean shows. With sec ≈ 1.1547 and tan
            // ≈ 0.5774, point 0 comes out at about (94, 202.309, 4.619) and point 5 at about (96,
            // 204.619, 6.928).
            var points = Draw(red, Numbers(60, 0)).Points;
            Assert.Equal(Rounded(new[]
            {
                new Point(94, 200 + 6 * tan - sec, top - 2 * sec), new Point(96, 200 + 4 * tan + 2 * sec, top),
            }), Rounded(new[] { points[0], points[5] }));
        }

        [Fact]
        public void MissingColorThrows()
        {
            // An empty text dictionary has no "color" key, so the draw throws and Single is never
            // reached.
            Assert.Throws<KeyNotFoundException>(() => Draw(new Dictionary<string, string>(), Numbers(90, 90)));
        }
    }
}
