/*
 * Pins the conversion and value rules directly. Some tests deserialize a small JSON model into
 * JsonModel and call Convert, while others read labels and elements from the shared Models runs.
 * Each expected number follows from the model's inputs by one rule, such as unit scaling or
 * grouping bars by release pair.
 */
using System;
using System.Linq;
using System.Text.Json;
using Xunit;
using static Autodesk.RSATrans.Tests.ProgramRun;

namespace Autodesk.RSATrans.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: the model's conversion, the session hash, and the values
    /// that the labels, bars and elements take.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Convert runs once here, and a test may call it again.
        /// </summary>
        private static JsonModel Convert(string json)
        {
            var model = JsonSerializer.Deserialize<JsonModel>(json);
            model.Convert();
            return model;
        }

        [Fact]
        public void CipherGen_HashIsFixedByKeyAndTextAndNeedsBoth()
        {
            var cipher = new CipherGen();
            // Swapping the key 12 for 21 changes the hash. A negative key throws FormatException,
            // and empty text throws DivideByZeroException.
            Assert.Equal("395", cipher.Hash(12, "abcdef"));
            Assert.Equal("11", cipher.Hash(21, "abcdef"));
            Assert.Throws<FormatException>(() => cipher.Hash(-5, "abcdef"));
            Assert.Throws<DivideByZeroException>(() => cipher.Hash(5, ""));
        }

        [Fact]
        public void ConvertReleases_GroupsBarsByOrderedEndPairAndNamesPinnedPinned()
        {
            JsonModel model = Convert("""
            {
              "beamElements": [
                { "id": 1, "releaseStartId": 1, "releaseEndId": 2 }, { "id": 2, "releaseStartId": 2, "releaseEndId": 1 },
                { "id": 3, "releaseStartId": 1, "releaseEndId": 2 }, { "id": 4 }, { "id": 5, "releaseStartId": 3, "releaseEndId": 9 },
                { "id": 6, "releaseStartId": 1, "releaseEndId": 4 }
              ],
              "releases": [
                { "id": 1, "rx": "FREE", "ry": "free", "rz": "Free" },
                { "id": 2, "ry": "Free", "rz": "Free", "dx": "Hinge", "dy": "Spring", "dyValue": 4 },
                { "id": 3, "rx": "Free", "ry": "Free", "rz": "Free" },
                { "id": 4, "rx": "Free", "rz": "Free" }
              ]
            }
            """);
            // Ids go by ordered (start, end) pair: (1,2) of bars 1 and 3 shares id 1, and the
            // reversed (2,1) gets 2. A bar without releases gets 0, and (3,9) and (1,4) give 3 and
            // 4.
            Assert.Equal(new[] { 1, 2, 1, 0, 3, 4 }, model.Bars.Select(b => b.ReleaseId));
            Assert.Equal(new[] { "Pinned-Pinned", "Release_2", "Release_3", "Release_4" }, model.BarReleases.Select(r => r.Name()));
            ReleaseEnd end = model.BarReleases[0].end;
            // "Hinge" for dx stays Fixed, and dy "Spring" keeps dyValue 4; release 1's "FREE",
            // "free" and "Free" read alike.
            Assert.Equal(new[] { ReleaseType.Fixed, ReleaseType.Spring, ReleaseType.Fixed }, end.type.Take(3));
            Assert.Equal(4, end.value[1]);
            // Release 9 does not exist, so group 3 has no end release.
            Assert.Null(model.BarReleases[2].end);
        }

        [Fact]
        public void ConvertNodesAndStructureLines_KeepOnlyWellFormedPoints()
        {
            JsonModel model = Convert("""
            {
              "nodes": [ "1 0 0 0", "2 1.5 2 -3", "3  1 2 3", "x 1 2 3", "4 1 2", "5 1 y 3" ],
              "structureLines": [ { "id": 1, "name": "L", "geometry": [ "0 0 0", "1 2 3 ARC", "1 2", "4 5 6 bend", "a 2 3" ] } ]
            }
            """);
            // A double space, a non-numeric id, a missing coordinate and a bad number each drop
            // their line.
            Assert.Equal(new[] { (1, 0d, 0d, 0d), (2, 1.5, 2, -3) }, model.Nodes.Select(n => (n.id, n.x, n.y, n.z)));
            // Converting again leaves 2 nodes rather than adding them a second time.
            model.Convert();
            Assert.Equal(2, model.Nodes.Count);

            StructureLine line = Assert.Single(model.StructureLines);
            Assert.Equal((1, "L"), (line.id, line.name));
            // "ARC" in capitals marks an arc and "bend" does not, while "1 2" and "a 2 3" are
            // dropped.
            Assert.Equal(new[] { (0d, 0d, false), (1d, 3d, true), (4d, 6d, false) }, line.polyline.Select(p => (p.x, p.z, p.isArc)));
        }

        [Fact]
        public void JsonLoadCaseConvert_ParsesNumbersAndLeavesBadOnesAtZero()
        {
            // "four" and a null MyStr both end at 0 without an exception.
            var loadCase = new JsonLoadCase { NatureStr = "2", TypeStr = "four", FxStr = "1.5", FzStr = "-2", MyStr = null };
            loadCase.Convert();
            Assert.Equal((2, 0, 1.5, 0d, -2d, 0d), (loadCase.Nature, loadCase.Type, loadCase.Fx, loadCase.Fy, loadCase.Fz, loadCase.My));
        }

        [Fact]
        public void Supports_SpringFixedOrFreePerDirection()
        {
            ProgramRun run = Models.FrameRun;
            JsonElement spring = run.Label("Support_2");
            // For node 4, dx 5 becomes KX 5000 and rx 2 becomes HX 2 × 180000/π. Dy 0 fixes UY,
            // and the directions not given stay free.
            Assert.Equal(5000, Number(spring, "KX"));
            Assert.Equal(2 * 180000 / Math.PI, Number(spring, "HX"), 9);
            JsonElement fixedDirections = spring.GetProperty("Fixed");
            Assert.Equal(new[] { false, true, false, false, false, false },
                         new[] { "UX", "UY", "UZ", "RX", "RY", "RZ" }.Select(d => fixedDirections.GetProperty("I_NSFD_" + d).GetBoolean()));
            // All zeros fix node 1, and constraint 99 names no node and creates none.
            Assert.True(run.Label("Support_1").GetProperty("Fixed").GetProperty("I_NSFD_RZ").GetBoolean());
            Assert.False(run.Structure.GetProperty("Nodes").TryGetProperty("99", out _));
        }

        [Fact]
        public void Sections_ScaleToMetresAndEstimateShearOnlyWhenNoneIsGiven()
        {
            ProgramRun run = Models.FrameRun;
            JsonElement custom = run.Label("Custom").GetProperty("Values");
            // Ax 2500 scales to 0.0025 and iy 1e8 to 1e-4; with no shear given, Custom gets 0.025
            // for VY and VPZ.
            Assert.Equal(0.0025, Number(custom, "I_BSDV_AX"), 12);
            Assert.Equal(1e-4, Number(custom, "I_BSDV_IY"), 12);
            Assert.Equal(0.025, Number(custom, "I_BSDV_VY"), 12);
            Assert.Equal(0.025, Number(custom, "I_BSDV_VPZ"), 12);
            JsonElement shear = run.Label("Shear").GetProperty("Values");
            // Given shear values scale by 1/1000, so vy 10 becomes 0.01 and vpz 13 becomes 0.013.
            // The database section HEA 200 carries no values.
            Assert.Equal(0.01, Number(shear, "I_BSDV_VY"), 12);
            Assert.Equal(0.013, Number(shear, "I_BSDV_VPZ"), 12);
            Assert.False(run.Label("HEA 200").GetProperty("Values").EnumerateObject().Any());
        }

        [Fact]
        public void Materials_ModuliForIsotropicAndOrthotropic()
        {
            ProgramRun run = Models.FrameRun;
            JsonElement steel = run.Label("Steel");
            Assert.Equal("I_MT_STEEL", Text(steel, "Type"));
            // E = 210000000 × 1000 = 2.1e11, and Kirchoff = E / (2 × (1 + 0.3)) = E/2.6. Density
            // 7.85 × 1000 = 7850.
            Assert.Equal((2.1e11, 2.1e11 / 2.6, 7850, 1.2e-5), (Number(steel, "E"), Number(steel, "Kirchoff"), Number(steel, "RO"), Number(steel, "LX")));
            JsonElement timber = run.Label("Timber");
            Assert.Equal("I_MT_CONCRETE", Text(timber, "Type"));
            // With exx 12 and eyy 8, E is 8000, and Kirchoff is sqrt(12000 × 8000)/2.6 =
            // sqrt(96e6)/2.6.
            Assert.Equal(8000, Number(timber, "E"));
            Assert.Equal(Math.Sqrt(96e6) / 2.6, Number(timber, "Kirchoff"), 9);
        }

        [Fact]
        public void Releases_SpringsScaleFractionsStayAndFreeCarriesNoValue()
        {
            JsonElement release = Models.FrameRun.Label("Release_1");
            JsonElement start = release.GetProperty("StartNode");
            // DxValue 2 gives KX 2000 and rxValue 1 gives HX 180000/π, while dy, not given, stays
            // I_BERV_NONE.
            Assert.Equal(("I_BERV_ELASTIC", 2000d, "I_BERV_NONE"), (Text(start, "UX"), Number(start, "KX"), Text(start, "UY")));
            Assert.Equal(180000 / Math.PI, Number(start, "HX"), 9);
            JsonElement end = release.GetProperty("EndNode");
            // A Fractional 0.5 stays 0.5 as a reduced elastic value, and Free becomes elastic with
            // HZ 0.
            Assert.Equal(("I_BERV_ELASTIC_REDUCED", 0.5), (Text(end, "RY"), Number(end, "HY")));
            Assert.Equal(("I_BERV_ELASTIC", 0d), (Text(end, "RZ"), Number(end, "HZ")));
        }

        [Fact]
        public void Offsets_DroppedOnBarsThatAreNotStandard()
        {
            ProgramRun run = Models.FrameRun;
            // Three bars name an eccentricity, but bar 3, a truss, ends without an offset label.
            Assert.Contains("Create 3 bar offsets", run.Printed);
            Assert.Equal("Off_Global", Text(run.Item("Bars", 2).GetProperty("Labels"), "I_LT_BAR_OFFSET"));
            Assert.False(run.Item("Bars", 3).GetProperty("Labels").TryGetProperty("I_LT_BAR_OFFSET", out _));
        }

        [Fact]
        public void Elements_NodesTurnedToStartOnTheXOrElseTheYAxis()
        {
            ProgramRun run = Models.ShellRun;
            int[] Nodes(int element) => ProgramRun.Numbers(run.Item("FiniteElems", element).GetProperty("Nodes"));
            // Each list is a turn of the model's order. Element 1's 5,4,1,2 becomes 1,2,5,4, with
            // its first edge 1→2 along X, and triangle 4's 8,7,4 becomes 4,8,7.
            Assert.Equal(new[] { 1, 2, 5, 4 }, Nodes(1));
            Assert.Equal(new[] { 2, 3, 6, 5 }, Nodes(2));
            Assert.Equal(new[] { 4, 8, 7 }, Nodes(4));
            // Element 5 lies in the plane x = 0; its 10,9,1,4 becomes 1,4,10,9, whose first edge
            // 1→4 runs along +Y.
            Assert.Equal(new[] { 1, 4, 10, 9 }, Nodes(5));
        }
    }
}
