using System;
using System.Collections.Generic;

namespace Autodesk.RSATrans
{

    // -----------------------------------------------------------------

    // =================================================================
    // MAIN JSON MODEL
    // =================================================================
    internal class JsonModel
    {
        public class SupportCondition
        {
            public int           NodeId { get; set; }
            public List<string>   Type   { get; set; }
        }
        public class BarConnectivity
        {
            public int    BarId   { get; set; }
            public string Start   { get; set; }
            public string End     { get; set; }
        };

        // properties
        public List< StructuralNode >   Nodes           { get; set; }
        /// <summary>
        /// Lists absent from the JSON stay null; RSAModel checks Nodes, Bars, BarOffsets,
        /// BarReleases, BarRigidLinks, Elems, StructureLines, Supports and LoadCases for null
        /// before using them.
        /// </summary>
        public List< JsonBar >          Bars            { get; set; }
        public List< JsonBarOffset >    BarOffsets      { get; set; }
        public List< BarRelease >       BarReleases     { get; set; }
        public List< JsonBarRigidLink > BarRigidLinks   { get; set; }
        public List< JsonElem >         Elems           { get; set; }
        public List< StructureLine >    StructureLines  { get; set; }
        public List< JsonMaterial >     Materials       { get; set; }
        public List< JsonModelGroup >   ModelGroups     { get; set; }
        public List< JsonSection >      Sections        { get; set; }
        public List< JsonSupport >      Supports        { get; set; }
        public List< JsonLoadCase >     LoadCases       { get; set; }
        public List< int >              LoadingReportCases { get; set; }
        public List< string >           Comments        { get; set; }
    }

    // =================================================================
    // STRUCTURAL NODE
    // =================================================================
    internal class StructuralNode
    {
        // properties
        public int      id          { get; set; }
        /// <summary>
        /// The id above is the node number; bars, elements, supports and rigid links refer to nodes
        /// by it.
        /// </summary>
        public double   x           { get; set; }
        public double   y           { get; set; }
        public double   z           { get; set; }
        public double   restinghgt  { get; set; }
    }

    // =================================================================
    // BAR
    // =================================================================
    internal class JsonBar
    {
        // properties
        public int      Id          { get; set; }
        /// <summary>
        /// N1 and N2 are node ids.
        /// </summary>
        public int      N1          { get; set; }
        public int      N2          { get; set; }
        public int      CodeId      { get; set; }
        /// <summary>
        /// Matched against JsonSection.Id; no match leaves the bar with an empty section name.
        /// </summary>
        public int      SectionId   { get; set; }
        public double   Twist       { get; set; }
        /// <summary>
        /// EccentricityId and ReleaseId match JsonBarOffset.Id and BarRelease.id; an id with no
        /// match applies nothing.
        /// </summary>
        public int      EccentricityId  { get; set; }
        public int      ReleaseId   { get; set; }
        /// <summary>
        /// Parsed case-insensitively into MemberType; anything that does not parse means Basic.
        /// </summary>
        public string   Type        { get; set; }
        /// <summary>
        /// Inactive bars are still created, then flagged inactive.
        /// </summary>
        public bool     Inactive    { get; set; }
    }

    // =================================================================
    // MEMBER TYPE
    // =================================================================
    internal enum MemberType
    {
        /// <summary>
        /// The member names are the accepted Type strings, so renaming one changes the JSON text
        /// that selects it.
        /// </summary>
        Basic = 0,
        Truss = 1,
        Compression_Only = 2,
        Tension_Only = 3,
        Cable = 4
    };

    // =================================================================
    // BAR OFFSET
    // =================================================================
    internal class JsonBarOffset
    {
        // properties
        public int                      Id          { get; set; }
        /// <summary>
        /// Used verbatim as the bar-offset label name.
        /// </summary>
        public string                   Name        { get; set; }
        public string                   ComponentX  { get; set; }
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
    internal class BarRelease
    {
        // properties
        public int      id                  { get; set; }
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


        public string Name()
        {
            // id 12 gives "Release_12".
            return String.Format("Release_{0:D}", id);
        }
    }

    // =================================================================
    // RIGID LINK BAR
    // =================================================================
    internal class JsonBarRigidLink
    {
        // properties
        public int      Id      { get; set; }
        /// <summary>
        /// N1 goes to the rigid link as the single node, N2 as text.
        /// </summary>
        public int      N1      { get; set; }
        public int      N2      { get; set; }
        public bool     Rx1;
        public bool     Ry1;
        public bool     Rz1;
        public bool     Rx2;
        public bool     Ry2;
        public bool     Rz2;
    }

    // =================================================================
    // FINITE ELEMENT
    // =================================================================
    internal class JsonElem
    {
        // properties
        public int      Id          { get; set; }
        /// <summary>
        /// N1 to N4 are node ids; N4 of 0 or less makes a triangle.
        /// </summary>
        public int      N1          { get; set; }
        public int      N2          { get; set; }
        public int      N3          { get; set; }
        public int      N4          { get; set; }
        public double   Resolution  { get; set; }
        /// <summary>
        /// Selects the thickness label and splits model groups into per-section panel sets.
        /// </summary>
        public int      SectionId   { get; set; }
        /// <summary>
        /// Matched against JsonModelGroup.Id for panel grouping.
        /// </summary>
        public int      ModelGroupId   { get; set; }
        /// <summary>
        /// Inactive elements get no finite element and no panel.
        /// </summary>
        public bool     Inactive    { get; set; }
    }

    // =================================================================
    // STRUCURE-LINE
    // =================================================================
    enum StructureLineTypes
    {
        BoundingBox             = 0,
        AlignedBoundingBox      = 1,
        ClampedBezierCurve      = 2,
        ClosedCurve             = 3
    }

    internal class StructureLine
    {
        public StructureLineTypes   type        { get; set; }
        /// <summary>
        /// The line with id 1 also becomes a moving-load route.
        /// </summary>
        public int                  id          { get; set; }
        /// <summary>
        /// Names both the structural object and any moving case made from it.
        /// </summary>
        public string               name        { get; set; }
        public string               code        { get; set; }
        public List< StructureLinePoint > polyline    { get; set; }
        public bool                 isWall      { get; set; }
        public double               weight      { get; set; }
        public string               width       { get; set; }
    }

    internal class StructureLinePoint
    {
        public double               x           { get; set; }
        public double               y           { get; set; }
        public double               z           { get; set; }
        /// <summary>
        /// Consecutive arc points pair up: the first starts an arc, the second becomes its P2.
        /// </summary>
        public bool                 isArc       { get; set; }
    }

    // =================================================================
    // MATERIAL
    // =================================================================
    internal class JsonMaterial
    {
        public int      Id          { get; set; }
        public string   Name        { get; set; }

        /// <summary>
        /// Picks the "Ortho t=" or "Iso t=" thickness label prefix.
        /// </summary>
        public bool     Orthotropic  { get; set; }
        public string   Exx         { get; set; }
        public string   Nuxx        { get; set; }
        public string   PoissonRatio{ get; set; }
        public string   Mass        { get; set; }
        public string   GammaQ      { get; set; }

        public bool IsOrthotropic()
        {
            return Orthotropic;
        }
    }

    // =================================================================
    // MODEL GROUP
    // =================================================================
    internal class JsonModelGroup
    {
        public int      Id          { get; set; }
        public string   Name        { get; set; }
        /// <summary>
        /// Exactly "3D" keeps the group's elements out of named panel groups.
        /// </summary>
        public string   SurfaceType { get; set; }
    }

    // =================================================================
    // SECTION
    // =================================================================
    internal class JsonSection
    {
        public int      Id          { get; set; }
        public string   Name        { get; set; }
        public string   Type        { get; set; }
        /// <summary>
        /// 0 means no material, and the section's panels get no thickness label; a nonzero id must
        /// match a JsonMaterial.
        /// </summary>
        public int      MaterialId  { get; set; }
        /// <summary>
        /// Written into the thickness label text, e.g. "Iso t=0.2".
        /// </summary>
        public double   Depth       { get; set; }
    }

    // =================================================================
    // SUPPORT
    // =================================================================
    internal class JsonSupport
    {
        /// <summary>
        /// The id of the node that receives the support label.
        /// </summary>
        public int      Id          { get; set; }
        public int      Code        { get; set; }
        public string   Type        { get; set; }
        public string   Spring      { get; set; }
    }

    // =================================================================
    // LOADCASE
    // =================================================================
    internal class JsonLoadCase
    {
        public int      Id          { get; set; }
        public string   Name        { get; set; }
        /// <summary>
        /// One above the IRobotCaseNature value.
        /// </summary>
        public int      Nature      { get; set; }
        /// <summary>
        /// 3 gives a uniform bar load, 4 a uniform surface load, anything else an empty case.
        /// </summary>
        public int      Type        { get; set; }
        public double   Fx          { get; set; }
        public double   Fy          { get; set; }
        public double   Fz          { get; set; }
        public double   Mx          { get; set; }
        public double   My          { get; set; }
        public double   Mz          { get; set; }
        /// <summary>
        /// Section ids whose elements take a surface load; used in preference to Members.
        /// </summary>
        public List< int > Sections { get; set; }
        /// <summary>
        /// Joined with spaces into selection text: bars for type 3, finite elements for type 4.
        /// </summary>
        public List< string > Members { get; set; }
    }
}
