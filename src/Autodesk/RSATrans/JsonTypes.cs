/*
 * Declares members, nested types and enums of the JSON data model that RSAModel turns into
 * KernelOM nodes, bars, panels, load cases and structure lines. Most classes are declared partial,
 * so each declaration here adds its members to that type. Of the members declared here, RSAModel
 * reads only MemberType directly. It parses MemberType from each bar's type string and maps it to
 * tension/compression and truss settings; the other members are held as model data.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.RSATrans
{

    // -----------------------------------------------------------------

    // =================================================================
    // MAIN JSON MODEL
    // =================================================================
    internal partial class JsonModel
    {
        /// <summary>
        /// Holds several type strings for one node, unlike JsonSupport, whose Type is a single
        /// string.
        /// </summary>
        public class SupportCondition
        {
            public int           NodeId { get; set; }
            public List<string>   Type   { get; set; }
        }
        /// <summary>
        /// Start and End are kept as strings rather than as integer node ids.
        /// </summary>
        public class BarConnectivity
        {
            public int    BarId   { get; set; }
            public string Start   { get; set; }
            public string End     { get; set; }
        };

        // properties
        public List< int >              LoadingReportCases { get; set; }
        public List< string >           Comments        { get; set; }
    }

    // =================================================================
    // STRUCTURAL NODE
    // =================================================================
    internal partial class StructuralNode
    {
        // properties
        public double   restinghgt  { get; set; }
    }

    // =================================================================
    // BAR
    // =================================================================
    internal partial class JsonBar
    {
        // properties
        public int      CodeId      { get; set; }
    }

    // =================================================================
    // MEMBER TYPE
    // =================================================================
    internal enum MemberType
    {
        /// <summary>
        /// Parsed from a bar's type string by Enum.TryParse with case ignored, so "truss" and
        /// "TRUSS" both give Truss. A numeric string also parses: "4" gives Cable, and an undefined
        /// number such as "9" is recorded but matches no branch in SetBarProperties, so that bar is
        /// left unchanged. Text that does not parse falls back to Basic, and Basic bars are never
        /// recorded for later settings.
        /// </summary>
        Basic = 0,
        Truss = 1,
        Compression_Only = 2,
        Tension_Only = 3,
        /// <summary>
        /// Cable is set to tension only with the truss flag on, while Tension_Only is set to
        /// tension only with it off.
        /// </summary>
        Cable = 4
    };

    // =================================================================
    // BAR OFFSET
    // =================================================================
    internal partial class JsonBarOffset
    {
        // properties
        public string                   ComponentX  { get; set; }
        /// <summary>
        /// RSAModel links an offset to a bar by the offset's Name, not through these components,
        /// and applies it only to bars that are still standard and non-truss.
        /// </summary>
        public string                   ComponentY  { get; set; }
        public string                   ComponentZ  { get; set; }
        public string                   ConnectionX { get; set; }
        public string                   ConnectionY { get; set; }
        public string                   ConnectionZ { get; set; }
        public bool                     ScaleRelativeToLength   { get; set; }
    }

    // =================================================================
    // RELEASE TYPE
    // =================================================================
    enum ReleaseType
    {
        Fixed       = 0,
        Free        = 1,
        Spring      = 2,
        Fractional  = 3
    }

    // =================================================================
    // BAR RELEASE
    // =================================================================
    internal partial class BarRelease
    {
        // properties
        /// <summary>
        /// The release label name comes from Name(), not from Label.
        /// </summary>
        public string   Label               { get; set; }
        public int      StartReleaseType    { get; set; }
        public int      EndReleaseType      { get; set; }
        public bool     Ux1;
        public bool     Uy1;
        public bool     Uz1;
        public bool     Rx1;
        public bool     Ry1;
        public bool     Rz1;
        public bool     Ux2;
        public bool     Uy2;
        public bool     Uz2;
        public bool     Rx2;
        public bool     Ry2;
        public bool     Rz2;
    }

    // =================================================================
    // RIGID LINK BAR
    // =================================================================
    internal partial class JsonBarRigidLink
    {
        // properties
        public bool     Rx1;
        /// <summary>
        /// RSAModel creates each rigid link from N1, N2 and one shared label, so it does not pass
        /// these flags on.
        /// </summary>
        public bool     Ry1;
        public bool     Rz1;
        public bool     Rx2;
        public bool     Ry2;
        public bool     Rz2;
    }

    // =================================================================
    // FINITE ELEMENT
    // =================================================================
    internal partial class JsonElem
    {
        // properties
        public double   Resolution  { get; set; }
    }

    // =================================================================
    // STRUCTURE LINE
    // =================================================================
    enum StructureLineTypes
    {
        BoundingBox             = 0,
        AlignedBoundingBox      = 1,
        ClampedBezierCurve      = 2,
        ClosedCurve             = 3
    }

    internal partial class StructureLine
    {
        /// <summary>
        /// RSAModel builds a structure line from its polyline points, and does not branch on this
        /// type.
        /// </summary>
        public StructureLineTypes   type        { get; set; }
        public string               code        { get; set; }
        public bool                 isWall      { get; set; }
        public double               weight      { get; set; }
        public string               width       { get; set; }
    }

    internal partial class StructureLinePoint
    {
    }

    // =================================================================
    // MATERIAL
    // =================================================================
    internal partial class JsonMaterial
    {
        /// <summary>
        /// RSAModel chooses the "Ortho" or "Iso" thickness label prefix by calling IsOrthotropic(),
        /// not by reading this property.
        /// </summary>
        public bool     Orthotropic  { get; set; }
        public string   Nuxx        { get; set; }
        public string   PoissonRatio{ get; set; }
        public string   Mass        { get; set; }
        public string   GammaQ      { get; set; }
    }

    // =================================================================
    // MODEL GROUP
    // =================================================================
    internal partial class JsonModelGroup
    {
    }

    // =================================================================
    // SECTION
    // =================================================================
    internal partial class JsonSection
    {
    }

    // =================================================================
    // SUPPORT
    // =================================================================
    internal partial class JsonSupport
    {
        public int      Code        { get; set; }
        public string   Type        { get; set; }
        public string   Spring      { get; set; }
    }

    // =================================================================
    // LOADCASE
    // =================================================================
    internal partial class JsonLoadCase
    {
    }
}
