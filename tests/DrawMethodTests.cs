/*
 * Runs the plug-in's single registered action against the in-memory stub drawing and checks what
 * it leaves there. xUnit builds a fresh instance for each test, and its constructor first empties
 * the shared static object table. One test checks the tagged, coloured solid from a full run. The
 * other two drop a number or the colour, then check how far the drawing got before the
 * KeyNotFoundException.
 */
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DrawMethod_LBT_6LB_ZT_CT_0.Tests
{
    public class DrawMethodTests
    {
        public DrawMethodTests()
        {
            // Only the table is cleared; the stub's id counter keeps counting, so object ids
            // differ from test to test and must not be asserted.
            Drawing.Objects.Clear();
        }

        static Dictionary<string, double> Numbers()
        {
            return new Dictionary<string, double>
            {
                ["CTH1"] = 10, ["CTH2"] = 20, ["CTL1"] = 5, ["CTL2"] = 30, ["CTL3"] = 40,
                ["CTW1"] = 10, ["CTW2"] = 100, ["CTW3"] = 50, ["a"] = 30, ["北偏角"] = 0.5,
                ["x"] = 1000, ["y"] = 2000, ["z"] = 300
            };
        }

        static void Draw(Dictionary<string, string> s, Dictionary<string, double> d)
        {
            MainFormWithIterface.IDrawMethod plugin = new DrawMethod_LBT_6LB_ZT_CT_0();
            var (names, action) = plugin.DrawMethod();
            Assert.Equal(new[] { "LBT_6LB_ZT_CT_0" }, names);
            action(s, d, new List<ulong>());
        }

        [Fact]
        public void DrawsTurnedTaggedColouredSolid()
        {
            var s = new Dictionary<string, string> { ["color"] = "#FF8000" };
            var d = Numbers();
            Draw(s, d);

            var solid = Assert.Single(Drawing.Objects.Values);
            Assert.Equal("solid", solid.Kind);
            // The stub's loft appends each profile's vertices in order, so 88 means two profiles
            // of 44 points: the first at z 290, the second at z 270.
            Assert.Equal(88, solid.Vertices.Count);
            Assert.All(solid.Vertices.Take(44), v => Assert.Equal(290, v.Z, 6));
            Assert.All(solid.Vertices.Skip(44), v => Assert.Equal(270, v.Z, 6));
            Assert.Equal(980.319, solid.Vertices[0].X, 3);
            Assert.Equal(2006.136, solid.Vertices[0].Y, 3);
            Assert.Equal("30", solid.XData["a"]);
            Assert.Equal(s.Count + d.Count, solid.XData.Count);
            // Both sides use double.ToString() in the current culture, so this matches whatever
            // that culture is.
            Assert.All(d, p => Assert.Equal(p.Value.ToString(), solid.XData[p.Key]));
            Assert.Equal("#FF8000", solid.XData["color"]);
            // The hex pairs FF, 80 and 00 are 255, 128 and 0.
            Assert.Equal(new[] { 255, 128, 0 }, solid.Color);
        }

        [Fact]
        public void MissingNumberThrowsBeforeDrawing()
        {
            var d = Numbers();
            d.Remove("CTL3");
            Assert.Throws<KeyNotFoundException>(() => Draw(new Dictionary<string, string> { ["color"] = "green" }, d));
            Assert.Empty(Drawing.Objects);
        }

        [Fact]
        public void MissingColorThrowsAfterTagging()
        {
            var d = Numbers();
            Assert.Throws<KeyNotFoundException>(() => Draw(new Dictionary<string, string>(), d));
            var solid = Assert.Single(Drawing.Objects.Values);
            // With no colour key the solid is still tagged with every number before the failure,
            // and its colour stays unset.
            Assert.Equal(d.Count, solid.XData.Count);
            Assert.Null(solid.Color);
        }
    }
}
