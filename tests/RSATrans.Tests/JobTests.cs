/*
 * Runs the program end to end through ProgramRun, one test per job, and checks both what it prints
 * and the project file it saves. Most tests read the two cached runs in Models, so each model is
 * run once for the whole class; tests that need a special case start their own small run. Culture
 * and working folder belong to the whole process, so the tests that change them restore them in
 * finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;
using static Autodesk.RSATrans.Tests.ProgramRun;

namespace Autodesk.RSATrans.Tests
{
    /// <summary>
    /// One test a job of the program (../shared/JOBS.md), each run from RSATrans.Main.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Job1_ReadsTheConfigurationOrSaysWhyNot()
        {
            var run = new ProgramRun();
            // Three failures happen before any model is read: a missing config path, JSON without
            // a "config" section, and invalid JSON. The invalid JSON message is checked only by
            // its prefix because the parser's own text follows it.
            Assert.Equal("Error: Unable to find configuration file.", run.Main(Path.Combine(run.Folder, "none.json")).Trim());
            File.WriteAllText(run.ConfigFile, "{ \"other\": {} }");
            Assert.Equal("Config section not found in configuration file.", run.Main(run.ConfigFile).Trim());
            File.WriteAllText(run.ConfigFile, "{ \"config\": [");
            Assert.StartsWith("Error loading config: ", run.Main(run.ConfigFile));

            // Without an argument the program reads config.json in the working folder.
            run.WriteConfig(Models.Frame);
            // Restored in finally so that a failed assertion does not leave later tests working in
            // the temp folder.
            string folder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(run.Folder);
            try
            {
                Assert.Contains("RSA model saved: 'model.rtd'", run.Main());
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
        }

        [Fact]
        public void Job2_ReplacesAnOldOutputFileAndStopsOnOneInUse()
        {
            // The old file goes before the run, so a run that stops on its labels leaves none.
            var run = new ProgramRun();
            // Section 1 names material 9, which the model lacks, so label creation fails after the
            // old output file is already gone.
            run.WriteConfig("""{ "attributes": {}, "sections": [ { "id": 1, "name": "S", "materialId": 9 } ] }""");
            File.WriteAllText(run.OutputFile, "old");
            Assert.Contains("Error: Robot could not initialize labels.", run.Main(run.ConfigFile));
            Assert.False(File.Exists(run.OutputFile));

            File.WriteAllText(run.OutputFile, "held");
            // FileShare.None keeps the file locked while the program runs; the program reports it
            // in use and leaves its content untouched.
            using (new FileStream(run.OutputFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Equal("RSA file is in use", run.Main(run.ConfigFile).Trim());
            }
            Assert.Equal("held", File.ReadAllText(run.OutputFile));
        }

        [Fact]
        public void Job3_ReadsTheModel()
        {
            // A machine whose culture writes a decimal comma reads the model's numbers all the same.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes two and a half as 2,5, so the asserts show that "2.5" in the model
            // still reads as 2.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            ProgramRun run;
            try
            {
                // Nodes "3 x 0 0" and "4 1 1" are malformed and dropped, leaving 2 nodes; bar 7's
                // single start release becomes label Release_1.
                run = ProgramRun.Start("""
                {
                  "attributes": { "structureType": "SPACE_FRAME" },
                  "nodes": [ "1 0 0 0", "2 2.5 0 0", "3 x 0 0", "4 1 1" ],
                  "beamElements": [ { "id": 7, "n1": 1, "n2": 2, "releaseStartId": 4 } ],
                  "releases": [ { "id": 4, "dy": "free" } ],
                  "sections": [],
                  "loadCases": [ { "id": 1, "name": "Snow", "nature": "2", "type": "3", "fz": "-4.5", "members": [ "7" ] } ]
                }
                """);
            }
            finally
            {
                // Restored before the asserts, and even if Start throws.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Contains("Create 2 nodes", run.Printed);
            Assert.Contains("Create 1 release", run.Printed);
            Assert.Equal(2.5, Number(run.Item("Nodes", 2), "X"));
            Assert.Equal("Release_1", Text(run.Item("Bars", 7).GetProperty("Labels"), "I_LT_BAR_RELEASE"));
            JsonElement snow = run.Item("Cases", 1);
            // Nature "2" is saved as 1, and fz -4.5 lands under key "2" of the record's values.
            Assert.Equal(1, Number(snow, "Nature"));
            Assert.Equal(-4.5, Number(snow.GetProperty("Records")[0].GetProperty("Values"), "2"));
        }

        [Fact]
        public void Job4_StartsTheKernelAndOpensAProjectOfTheStructureType()
        {
            ProgramRun frame = Models.FrameRun;
            ProgramRun shell = Models.ShellRun;
            // The run also writes kernelInfo and the output path back into the config file that
            // WriteConfig created.
            Assert.StartsWith("Initializing KernelOM stand-in v1.0", frame.Printed);
            var config = JsonDocument.Parse(File.ReadAllText(frame.ConfigFile)).RootElement.GetProperty("config");
            Assert.Equal("KernelOM stand-in v1.0 (stand-in, no analysis)", Text(config, "kernelInfo"));
            Assert.Equal(frame.OutputFile, Text(config, "output"));

            // SPACE_FRAME maps to I_PT_FRAME_3D and SHELL to I_PT_SHELL, and each model's
            // useMetricAsDefault (false for the frame, true for the shell) reaches the unit
            // preferences.
            Assert.Equal("I_PT_FRAME_3D", Text(frame.Structure, "ProjectType"));
            Assert.Equal("I_PT_SHELL", Text(shell.Structure, "ProjectType"));
            JsonElement units = shell.Project.GetProperty("ProjectPreferences").GetProperty("Units");
            Assert.True(units.GetProperty("UseMetricAsDefault").GetBoolean());
            Assert.False(frame.Project.GetProperty("ProjectPreferences").GetProperty("Units").GetProperty("UseMetricAsDefault").GetBoolean());
            Assert.True(units.GetProperty("Data").GetProperty("I_UT_TEMPERATURE").GetProperty("E").GetBoolean());
        }

        [Fact]
        public void Job5_CreatesTheLabels()
        {
            ProgramRun run = Models.FrameRun;
            // The two releases come from the distinct end pairs (1,2) of bar 1 and (3,3) of bar 2.
            foreach (string count in new[] { "3 materials", "3 sections", "3 supports", "2 bar offset groups", "2 releases" })
            {
                Assert.Contains("Create " + count, run.Printed);
            }
            Assert.Equal("EC", Text(run.Label("S355"), "Database"));
            Assert.Equal("EURO", Text(run.Label("HEA 200"), "Database"));
            Assert.Equal("Steel", Text(run.Label("Custom"), "MaterialName"));
            Assert.Equal("I_GCS_GLOBAL", Text(run.Label("Off_Global"), "CoordinateSystem"));
            Assert.Equal(0.3, Number(run.Label("Off_Local").GetProperty("End"), "UY"));
            // Fully_Fixed is the label that the rigid link carries in Job 6.
            Assert.True(run.Label("Fully_Fixed").GetProperty("RZ").GetBoolean());
            // Bar 2's release 3 frees every rotation at both ends, and a free rotation is stored
            // as elastic.
            Assert.Equal("I_BERV_ELASTIC", Text(run.Label("Pinned-Pinned").GetProperty("EndNode"), "RY"));
            // Alpha 90 is given in degrees and is stored as 90 × π/180 = π/2.
            Assert.Equal(Math.PI / 2, Number(run.Label("Support_2"), "Alpha"), 12);
        }

        [Fact]
        public void Job6_CreatesNodesAndBarsWithTheirLabelsAndTypes()
        {
            ProgramRun run = Models.FrameRun;
            Assert.Contains("Create 5 nodes", run.Printed);
            Assert.Contains("Create 5 bars", run.Printed);
            Assert.Contains("Create 1 rigid link", run.Printed);
            // Node 4 is the second constraint, so it takes Support_2.
            Assert.Equal("Support_2", Text(run.Item("Nodes", 4).GetProperty("Labels"), "I_LT_NODE_SUPPORT"));

            // Bar 1 takes section 1's name, its end pair's release label, and Off_Local from
            // eccentricity 2.
            JsonElement first = run.Item("Bars", 1);
            Assert.Equal("HEA 200", Text(first, "SectionName"));
            Assert.Equal("Release_1", Text(first.GetProperty("Labels"), "I_LT_BAR_RELEASE"));
            Assert.Equal("Off_Local", Text(first.GetProperty("Labels"), "I_LT_BAR_OFFSET"));
            Assert.Equal("Pinned-Pinned", Text(run.Item("Bars", 2).GetProperty("Labels"), "I_LT_BAR_RELEASE"));

            // "Cable" gives a tension-only truss and "inactive": true carries over;
            // "compression_only" gives the opposite limit.
            JsonElement cable = run.Item("Bars", 4);
            Assert.Equal("I_BTC_TENSION_ONLY", Text(cable, "TensionCompression"));
            Assert.True(cable.GetProperty("TrussBar").GetBoolean());
            Assert.True(cable.GetProperty("InactiveBar").GetBoolean());
            Assert.Equal("I_BTC_COMPRESSION_ONLY", Text(run.Item("Bars", 5), "TensionCompression"));

            JsonElement link = run.Structure.GetProperty("RigidLinks")[0];
            // The link's n1 2 becomes the master and its n2 5 becomes the slave list, as text.
            Assert.Equal((2, "5", "Fully_Fixed"), ((int)Number(link, "Master"), Text(link, "Slaves"), Text(link, "Label")));
        }

        [Fact]
        public void Job7_CreatesShellElementsAndPanels()
        {
            ProgramRun run = Models.ShellRun;
            Assert.Contains("Create 5 shell elements", run.Printed);
            Assert.Contains("Create 4 panels", run.Printed);
            // Element 6 is inactive, so no element 6 exists.
            Assert.False(run.Structure.GetProperty("FiniteElems").TryGetProperty("6", out _));

            // Objects 1 to 4 are the panels, read as name, element list and thickness label.
            var panels = Enumerable.Range(1, 4).Select(n => run.Item("Objects", n))
                .Select(p => (Text(p, "NameTemplate"), Text(p, "FiniteElems"), Text(p.GetProperty("Labels"), "I_LT_PANEL_THICKNESS")));
            // Deck's elements split by section: 1 and 3 are on section 1, and 2 is on section 2.
            // Element 4 (group Solid, 3D) and element 5 (group 3, which is not listed) each get an
            // unnamed panel.
            Assert.Equal(new[] { ("Deck", "1 3", "Iso t=0.2 C30"), ("Deck", "2", "Ortho t=0.15 CLT"), ("", "4", "Iso t=0.2 C30"), ("", "5", "Iso t=0.2 C30") }, panels);
            Assert.Equal(0.2, Number(run.Label("Iso t=0.2 C30").GetProperty("Data"), "ThickConst"));
            // N1 is exx/eyy of CLT: 12000000 / 8000000 = 1.5.
            Assert.Equal(1.5, Number(run.Label("Ortho t=0.15 CLT").GetProperty("Data"), "N1"));

            // Equal depths of two materials keep a thickness each; a section without a material
            // gives its element no panel.
            var slab = ProgramRun.Start("""
            {
              "attributes": {}, "nodes": [ "1 0 0 0", "2 1 0 0", "3 1 1 0" ],
              "shellElements": [
                { "id": 1, "n1": 1, "n2": 2, "n3": 3, "sectionId": 1, "modelGroupId": 1 },
                { "id": 2, "n1": 1, "n2": 2, "n3": 3, "sectionId": 2, "modelGroupId": 1 },
                { "id": 3, "n1": 1, "n2": 2, "n3": 3, "sectionId": 3, "modelGroupId": 1 }
              ],
              "modelGroups": [ { "id": 1, "name": "Slab" } ],
              "materials": [ { "id": 1, "name": "C30", "e": 33 }, { "id": 2, "name": "C50", "e": 37 } ],
              "sections": [ { "id": 1, "materialId": 1, "depth": 0.25 }, { "id": 2, "materialId": 2, "depth": 0.25 }, { "id": 3, "depth": 0.25 } ]
            }
            """);
            Assert.Equal(new[] { "Iso t=0.25 C30", "Iso t=0.25 C50" },
                         slab.Structure.GetProperty("Objects").EnumerateObject().Select(p => Text(p.Value.GetProperty("Labels"), "I_LT_PANEL_THICKNESS")));
            Assert.Equal("C50", Text(slab.Label("Iso t=0.25 C50"), "MaterialName"));
        }

        [Fact]
        public void Job8_CreatesLoadCasesWithBarAndSurfaceLoads()
        {
            // Type "3" with fx 1.5 gives a bar uniform load, with value 1.5 under key "0", on
            // members 2 and 3.
            JsonElement wind = Models.FrameRun.Item("Cases", 2).GetProperty("Records")[0];
            Assert.Equal("I_LRT_BAR_UNIFORM", Text(wind, "Type"));
            Assert.Equal(1.5, Number(wind.GetProperty("Values"), "0"));
            Assert.Equal(new[] { 2, 3 }, ProgramRun.Numbers(wind.GetProperty("Objects")));

            ProgramRun shell = Models.ShellRun;
            Assert.Contains("Create 3 load cases", shell.Printed);
            // Sections name the elements on them; members without sections name the panels that
            // hold those elements.
            JsonElement dead = shell.Item("Cases", 1).GetProperty("Records")[0];
            // Dead names section 2 and member "3", yet only element 2, the one on section 2, is
            // listed.
            Assert.Equal("I_LRT_UNIFORM", Text(dead, "Type"));
            Assert.Equal(-2.5, Number(dead.GetProperty("Values"), "2"));
            Assert.Equal(new[] { 2 }, ProgramRun.Numbers(dead.GetProperty("Objects")));
            // Live names only member "3"; element 3 sits in panel 1, so object 1 is named. Empty
            // has no forces and gets no record.
            Assert.Equal(new[] { 1 }, ProgramRun.Numbers(shell.Item("Cases", 2).GetProperty("Records")[0].GetProperty("Objects")));
            Assert.Equal(0, shell.Item("Cases", 3).GetProperty("Records").GetArrayLength());
        }

        [Fact]
        public void Job9_CreatesStructureLinesAndTheMovingCaseRoute()
        {
            ProgramRun run = Models.ShellRun;
            // 'Nothing' counts among the three, though its only point "x y" is malformed and
            // skipped.
            Assert.Contains("Create 3 structure lines", run.Printed);
            Assert.Contains("WARNING: Structure line 'Nothing' has no segments - skipping", run.Printed);

            JsonElement route = run.Item("Objects", 5);
            Assert.Equal("Route", Text(route, "NameTemplate"));
            var segments = route.GetProperty("Main").GetProperty("Geometry").GetProperty("Segments").EnumerateArray()
                .Select(s => Text(s, "$type") + " " + Number(s.GetProperty("P1"), "X") + (s.TryGetProperty("P2", out var p2) ? "-" + Number(p2, "X") : ""));
            Assert.Equal(new[] { "Line 0", "Arc 1-1.5", "Arc 2-2.5", "Line 3" }, segments);
            Assert.Equal("Edge", Text(run.Item("Objects", 6), "NameTemplate"));

            // The route's case is added as case 4, after the three load cases; it points at object
            // 5 and loads along −Z.
            JsonElement moving = run.Item("Cases", 4);
            Assert.Equal("Route", Text(moving, "Name"));
            Assert.Equal(5, Number(moving.GetProperty("Route"), "Geometry"));
            Assert.Equal(-1, Number(moving.GetProperty("Route").GetProperty("LoadDirection"), "Z"));
        }

        [Fact]
        public void Job10_AnalysesOnlyWithoutReleasesAndSavesTheProject()
        {
            ProgramRun shell = Models.ShellRun;
            Assert.Contains("Model analyzed successfully.", shell.Printed);
            Assert.Contains("Node: 10", shell.Printed);
            Assert.Contains("DZ (mm): 0.00", shell.Printed);
            Assert.EndsWith("RSA model saved: 'model.rtd'", shell.Printed.Trim());

            // Of nodes 1 to 10 only those that the model holds have results.
            var few = ProgramRun.Start("""{ "attributes": {}, "nodes": [ "1 0 0 0", "3 1 0 0" ], "loadCases": [ { "id": 1, "name": "L", "nature": "1" } ] }""", "yes");
            Assert.Contains("Node: 3", few.Printed);
            Assert.DoesNotContain("Node: 2", few.Printed);
            Assert.EndsWith("RSA model saved: 'model.rtd'", few.Printed.Trim());

            // Started without results and holding releases, the frame run prints no analysis step
            // yet still saves.
            ProgramRun frame = Models.FrameRun;
            Assert.DoesNotContain("Analyze model...", frame.Printed);
            Assert.EndsWith("RSA model saved: 'model.rtd'", frame.Printed.Trim());
            Assert.True(File.Exists(frame.OutputFile));
        }
    }
}
