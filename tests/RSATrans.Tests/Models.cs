/*
 * Holds two model texts and one cached run of each, so the many tests that read them pay for a
 * single program run per model. Each Lazy field starts its run on the first read of FrameRun or
 * ShellRun, and every later caller gets the same ProgramRun. Tests must therefore only read from
 * these runs and never write into their folders.
 */
using System;

namespace Autodesk.RSATrans.Tests
{
    /// <summary>
    /// Two models that exercise the jobs, each run once through the program: a space frame with
    /// every kind of label and bar, and a shell model with panels, surface loads and structure
    /// lines.
    /// </summary>
    internal static class Models
    {
        /// <summary>
        /// Besides its valid parts, the frame holds cases the program must handle. Constraint 99
        /// names a node the model lacks, and bar 2 uses release 3 at both ends. Bar 3 is a truss
        /// with an eccentricity, and material 1 and section 1 come only from a database, with no
        /// values of their own.
        /// </summary>
        public const string Frame = """
        {
          "attributes": { "useMetricAsDefault": false, "structureType": "SPACE_FRAME" },
          "nodes": [ "1 0 0 0", "2 0 0 3", "3 4 0 3", "4 4 0 0", "5 2 1 3" ],
          "beamElements": [
            { "id": 1, "n1": 1, "n2": 2, "sectionId": 1, "releaseStartId": 1, "releaseEndId": 2, "eccentricityId": 2 },
            { "id": 2, "n1": 2, "n2": 3, "sectionId": 2, "releaseStartId": 3, "releaseEndId": 3, "eccentricityId": 1 },
            { "id": 3, "n1": 3, "n2": 4, "sectionId": 3, "type": "truss", "eccentricityId": 1 },
            { "id": 4, "n1": 1, "n2": 3, "sectionId": 3, "type": "Cable", "inactive": true },
            { "id": 5, "n1": 2, "n2": 4, "sectionId": 3, "type": "compression_only" }
          ],
          "releases": [
            { "id": 1, "dx": "Spring", "dxValue": 2, "rx": "Spring", "rxValue": 1 },
            { "id": 2, "ry": "Fractional", "ryValue": 0.5, "rz": "Free" },
            { "id": 3, "rx": "Free", "ry": "Free", "rz": "Free" }
          ],
          "eccentricities": [
            { "id": 1, "name": "Off_Global", "startZ": 0.1, "endZ": -0.1 },
            { "id": 2, "name": "Off_Local", "startXLocal": 0.2, "endYLocal": 0.3 }
          ],
          "rigidLinks": [ { "id": 1, "n1": 2, "n2": 5 } ],
          "materials": [
            { "id": 1, "name": "S355", "database": "EC" },
            { "id": 2, "name": "Steel", "e": 210000000, "nu": 0.3, "density": 7.85, "thermalExp": 0.000012 },
            { "id": 3, "name": "Timber", "exx": 12, "eyy": 8, "nu": 0.3 }
          ],
          "sections": [
            { "id": 1, "name": "HEA 200", "database": "EURO" },
            { "id": 2, "name": "Custom", "materialId": 2, "ax": 2500, "iy": 100000000 },
            { "id": 3, "name": "Shear", "materialId": 3, "ax": 400, "vy": 10, "vpy": 11, "vz": 12, "vpz": 13 }
          ],
          "constraints": [
            { "nodeId": 1, "dx": 0, "dy": 0, "dz": 0, "rx": 0, "ry": 0, "rz": 0 },
            { "nodeId": 4, "dx": 5, "dy": 0, "rx": 2, "alpha": 90 },
            { "nodeId": 99, "dx": 0 }
          ],
          "loadCases": [ { "id": 2, "name": "Wind", "nature": "3", "type": "3", "fx": "1.5", "members": [ "2", "3" ] } ]
        }
        """;

        public const string Shell = """
        {
          "attributes": { "useMetricAsDefault": true, "structureType": "SHELL" },
          "nodes": [ "1 0 0 0", "2 1 0 0", "3 2 0 0", "4 0 1 0", "5 1 1 0", "6 2 1 0", "7 0 2 0", "8 1 2 0", "9 0 0 1", "10 0 1 1" ],
          "shellElements": [
            { "id": 1, "n1": 5, "n2": 4, "n3": 1, "n4": 2, "sectionId": 1, "modelGroupId": 1 },
            { "id": 2, "n1": 2, "n2": 3, "n3": 6, "n4": 5, "sectionId": 2, "modelGroupId": 1 },
            { "id": 3, "n1": 4, "n2": 5, "n3": 8, "sectionId": 1, "modelGroupId": 1 },
            { "id": 4, "n1": 8, "n2": 7, "n3": 4, "sectionId": 1, "modelGroupId": 2 },
            { "id": 5, "n1": 10, "n2": 9, "n3": 1, "n4": 4, "sectionId": 1, "modelGroupId": 3 },
            { "id": 6, "n1": 5, "n2": 6, "n3": 8, "sectionId": 1, "modelGroupId": 1, "inactive": true }
          ],
          "modelGroups": [ { "id": 1, "name": "Deck", "surfaceType": "2D" }, { "id": 2, "name": "Solid", "surfaceType": "3D" } ],
          "materials": [
            { "id": 1, "name": "C30", "e": 33000000, "nu": 0.2, "density": 2.5 },
            { "id": 2, "name": "CLT", "exx": 12000000, "eyy": 8000000, "nu": 0.3 }
          ],
          "sections": [ { "id": 1, "name": "Slab", "materialId": 1, "depth": 0.2 }, { "id": 2, "name": "Timber", "materialId": 2, "depth": 0.15 } ],
          "constraints": [ { "nodeId": 1, "dx": 0, "dy": 0, "dz": 0 } ],
          "loadCases": [
            { "id": 1, "name": "Dead", "nature": "1", "type": "4", "fz": "-2.5", "sections": [ 2 ], "members": [ "3" ] },
            { "id": 2, "name": "Live", "nature": "2", "type": "4", "fz": "-3", "members": [ "3" ] },
            { "id": 3, "name": "Empty", "nature": "2", "type": "7" }
          ],
          "structureLines": [
            { "id": 1, "name": "Route", "geometry": [ "0 0 0", "1 0 0 Arc", "1.5 0.5 0 arc", "2 1 0 Arc", "2.5 1.5 0 Arc", "3 3 0" ] },
            { "id": 2, "name": "Edge", "geometry": [ "0 2 0", "1 2 0" ] },
            { "id": 3, "name": "Nothing", "geometry": [ "x y" ] }
          ]
        }
        """;

        /// <summary>
        /// Only the shell run passes results "yes", and the analysis checks in Job 10 rely on that
        /// difference between the two runs.
        /// </summary>
        private static readonly Lazy<ProgramRun> frame = new Lazy<ProgramRun>(() => ProgramRun.Start(Frame));
        private static readonly Lazy<ProgramRun> shell = new Lazy<ProgramRun>(() => ProgramRun.Start(Shell, "yes"));

        /// <summary>
        /// Reading Value starts the run the first time; Lazy's default mode is thread-safe, so the
        /// run is started at most once and its ProgramRun is shared by every test that reads it.
        /// </summary>
        public static ProgramRun FrameRun => frame.Value;
        public static ProgramRun ShellRun => shell.Value;
    }
}
