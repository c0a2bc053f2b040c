/*
 * Declares managed views of a COM object model for structural data: interfaces for model objects,
 * node support data, number arrays and a structure cache, plus the integer enums passed through
 * them. Each interface carries ComImport, Guid and TypeIdentifier, so calls bind to the vtable of
 * the COM object the runtime hands back. The TypeIdentifier scope and name on each enum let it be
 * treated as the same type as another declaration with the same identity. Member order inside each
 * interface is vtable order, and _VtblGap placeholders fill the slots not named here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    /// <summary>
    /// IRobotObjObject - interfejs obiektu w modelu (węzeł, pręt, panel, itd.)
    /// GUID: {85694EEF-58CB-4BFB-8490-8F9739EF6E31}
    /// </summary>
    [ComImport]
    [Guid("85694EEF-58CB-4BFB-8490-8F9739EF6E31")]
    [TypeIdentifier]
    public interface IRobotObjObject : IRobotDataObject
    {
        /// <summary>
        /// The property and its accessors carry the same DispId, because under IDispatch a getter
        /// and a setter share one id and differ only in invoke kind.
        /// </summary>
        [DispId(1610743808)]
        int Number { [DispId(1610743808)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The label name crosses the boundary as a BSTR, and the label type as its plain int
        /// value.
        /// </summary>
        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetLabel([In] IRobotLabelType lab_type, [In][MarshalAs(UnmanagedType.BStr)] string lab_name);

        /// <summary>
        /// Reserves five unnamed vtable slots; the number after the gap index is the slot count,
        /// and changing it or removing the placeholder shifts every later member onto the wrong
        /// native method.
        /// </summary>
        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap1_5();

        /// <summary>
        /// Main is at 1610809344 and takes one slot; adding the three reserved slots below gives
        /// Initialize its DispId of 1610809348, since 344 + 1 + 3 = 348.
        /// </summary>
        [DispId(1610809344)]
        RobotObjPartMain Main { [DispId(1610809344)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap2_3();

        [DispId(1610809348)][MethodImpl(MethodImplOptions.InternalCall)] void Initialize();
        [DispId(1610809349)][MethodImpl(MethodImplOptions.InternalCall)] void Update();

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap3_2();

        /// <summary>
        /// The returned BSTR becomes a managed string. The eight-slot gap after this member covers
        /// ids 1610809353 to 1610809360, which is why NameTemplate is at 1610809361.
        /// </summary>
        [DispId(1610809352)]
        string FiniteElems { [DispId(1610809352)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap4_8();

        [DispId(1610809361)]
        string NameTemplate
        {
            [DispId(1610809361)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get;
            // The setter's value goes in as a BSTR, under the same DispId as the getter.
            [DispId(1610809361)][MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set;
        }
    }

    /// <summary>
    /// IRobotNodeSupportData - dane podpory węzła
    /// GUID: {49AB9686-56CA-41DB-AA52-850EAFEE72C0}
    /// </summary>
    [ComImport]
    [Guid("49AB9686-56CA-41DB-AA52-850EAFEE72C0")]
    [TypeIdentifier]
    public interface IRobotNodeSupportData
    {
        /// <summary>
        /// Twelve reserved slots come first, which is why KX starts at 1610743820, twelve above
        /// 1610743808.
        /// </summary>
        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap1_12();

        /// <summary>
        /// Each double property here takes two slots, a getter and a setter, so the DispIds step by
        /// two: KX 820, KY 822, and so on up to Alpha at 832.
        /// </summary>
        [DispId(1610743820)]
        double KX { [DispId(1610743820)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743820)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        [DispId(1610743822)]
        double KY { [DispId(1610743822)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743822)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        [DispId(1610743824)]
        double KZ { [DispId(1610743824)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743824)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        [DispId(1610743826)]
        double HX { [DispId(1610743826)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743826)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        [DispId(1610743828)]
        double HY { [DispId(1610743828)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743828)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        [DispId(1610743830)]
        double HZ { [DispId(1610743830)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743830)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        [DispId(1610743832)]
        double Alpha { [DispId(1610743832)][MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610743832)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In] set; }

        // Gap na 23 entries
        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap2_23();

        /// <summary>
        /// Alpha uses 832 and 833 and the 23-slot gap covers 834 to 856, so SetFixed lands at 857.
        /// The parameter needs the @ prefix because fixed is a C# keyword, and the direction
        /// travels as its int value.
        /// </summary>
        [DispId(1610743857)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFixed([In] IRobotNodeSupportFixingDirection _direction, [In] int @fixed);
    }

    /// <summary>
    /// IRobotNodeSupportFixingDirection - kierunki blokady podpory
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotNodeSupportFixingDirection")]
    public enum IRobotNodeSupportFixingDirection : int
    {
        /// <summary>
        /// These values are what crosses the COM boundary, so they must keep their numbers; they
        /// run 0 through 5 in declaration order.
        /// </summary>
        I_NSFD_UX = 0,
        I_NSFD_UY = 1,
        I_NSFD_UZ = 2,
        I_NSFD_RX = 3,
        I_NSFD_RY = 4,
        I_NSFD_RZ = 5,
    }

    /// <summary>
    /// IRobotNumbersArray - tablica numerów obiektów
    /// GUID: {09ECCB88-F0C7-4CC0-9D1F-C5CC3653C8B6}
    /// </summary>
    [ComImport]
    [Guid("09ECCB88-F0C7-4CC0-9D1F-C5CC3653C8B6")]
    [TypeIdentifier]
    public interface IRobotNumbersArray
    {
        /// <summary>
        /// One reserved slot, then SetSize at 1610743809, one more reserved slot at 1610743810,
        /// then Set at 1610743811.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap1_1();

        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSize([In] int Count);

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap2_1();

        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Set([In] int idx, [In] int val);
    }

    /// <summary>
    /// IRobotObjectType - typy obiektów
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotObjectType")]
    public enum IRobotObjectType : int
    {
        /// <summary>
        /// Declaration order is not value order: I_OT_CASE is 2 though listed after I_OT_FAMILY at
        /// 3, and the negative values 2 and 1 below zero sit among the positive ones, so code must
        /// compare by value, not by position.
        /// </summary>
        I_OT_NODE = 0,
        I_OT_BAR = 1,
        I_OT_PANEL = 4,
        I_OT_FINITE_ELEMENT = 5,
        I_OT_GEOMETRY = 6,
        I_OT_FAMILY = 3,
        I_OT_CASE = 2,
        I_OT_OBJECT = -2,
        I_OT_UNDEFINED = -1,
        I_OT_VOLUME = 7,
    }

    /// <summary>
    /// IRobotProjectType - typy projektów
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotProjectType")]
    public enum IRobotProjectType : int
    {
        I_PT_FRAME_2D = 1,
        I_PT_TRUSS_2D = 2,
        I_PT_GRILLAGE = 3,
        I_PT_FRAME_3D = 4,
        I_PT_TRUSS_3D = 5,
        I_PT_PLATE = 6,
        I_PT_SHELL = 7,
        I_PT_AXISYMMETRIC = 8,
        I_PT_VOLUMETRIC = 9,
        I_PT_CONCRETE_BEAM = 10,
        I_PT_CONCRETE_COLUMN = 11,
        I_PT_FOUNDATION = 12,
        I_PT_PARAMETRIZED = 13,
        I_PT_STEEL_CONNECTION = 14,
        I_PT_SECTION = 15,
        I_PT_PLANE_STRESS = 16,
        I_PT_PLANE_DEFORMATION = 17,
        /// <summary>
        /// I_PT_DEEP_BEAM and I_PT_CONCRETE_DEEP_BEAM share the value 18, so the value alone cannot
        /// tell them apart and ToString on 18 may return either name.
        /// </summary>
        I_PT_DEEP_BEAM = 18,
        I_PT_CONCRETE_DEEP_BEAM = 18,
        I_PT_BUILDING = 19,
        I_PT_LTD_BUILDING = 20,
    }

    /// <summary>
    /// IRobotStructureCache - dodawanie węzłów i prętów
    /// </summary>
    [ComImport]
    [Guid("D6238292-26AA-4EB3-9496-CF9631C80988")]
    [TypeIdentifier]
    public interface IRobotStructureCache
    {
        /// <summary>
        /// Coordinates go across as doubles and the node number as an int.
        /// </summary>
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddNode([In] int _number, [In] double _x, [In] double _y, [In] double _z);

        /// <summary>
        /// The default of 0 for _gamma is applied at compile time, so a caller that omits it gets 0
        /// written into its own call site; the section and material names go out as BSTRs.
        /// </summary>
        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddBar(
            [In] int _number,
            [In] int _start_node,
            [In] int _end_node,
            [In][MarshalAs(UnmanagedType.BStr)] string _sect_name,
            [In][MarshalAs(UnmanagedType.BStr)] string _mater_name,
            [In] double _gamma = 0
        );
    }

    /// <summary>
    /// IRobotUnitType - typy jednostek
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotUnitType")]
    public enum IRobotUnitType : int
    {
        /// <summary>
        /// Values run from 1 to 17 with no zero member, so default(IRobotUnitType), which is 0, has
        /// no name.
        /// </summary>
        I_UT_STRUCTURE_DIMENSION = 1,
        I_UT_SECTION_DIMENSION = 2,
        I_UT_SECTION_PROPERTIES = 3,
        I_UT_STEEL_CONECTIONS = 4,
        I_UT_DIAMETER_RC_BASE = 5,
        I_UT_REINFORCEMENT_AREAS = 6,
        I_UT_FORCE = 7,
        I_UT_MOMENT = 8,
        I_UT_STRESS = 9,
        I_UT_DISPLACEMENT = 10,
        I_UT_ANGLE_ROTATION_DATA = 11,
        I_UT_ANGLE_ROTATION_RESULT = 12,
        I_UT_TEMPERATURE = 13,
        I_UT_WEIGHT = 14,
        I_UT_MASS = 15,
        I_UT_DIMENSIONLESS_QUALITY = 16,
        I_UT_RULER = 17,
    }

    /// <summary>
    /// IRobotThicknessType - typy grubości
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotThicknessType")]
    public enum IRobotThicknessType : int
    {
        /// <summary>
        /// I_TT_HOMOGENEOUS is 0, so an uninitialised IRobotThicknessType field reads as
        /// homogeneous.
        /// </summary>
        I_TT_HOMOGENEOUS = 0,
        I_TT_ORTHOTROPIC = 1,
    }

    /// <summary>
    /// IRobotThicknessOrthoType - typy grubości ortotropicznej
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotThicknessOrthoType")]
    public enum IRobotThicknessOrthoType : int
    {
        I_TOT_ONE_SIDED_UNIDIR_RIBS = 1,
        I_TOT_DOUBLE_SIDED_UNIDIR_RIBS = 2,
        I_TOT_ONE_SIDED_BIDIR_RIBS = 3,
        I_TOT_UNIDIR_BOX_FLOOR = 4,
        I_TOT_BIDIR_BOX_FLOOR = 5,
        I_TOT_GRILLAGE = 6,
        I_TOT_SLAB_ON_TRAPEZOID_PLATE = 7,
        I_TOT_USER = 8,
        I_TOT_MATERIAL = 9,
        /// <summary>
        /// Values are not listed in order and no member equals 10, so a 10 received from COM casts
        /// to an unnamed value.
        /// </summary>
        I_TOT_HOLLOW_CORE_SLAB = 15,
        I_TOT_SLAB_COMPOSED_WITH_TRAPEZOID_PLATE = 13,
        I_TOT_TRAPEZOID_PLATE = 11,
        I_TOT_CORRUGATED_PLATE = 12,
        I_TOT_CONST_THICK_WITH_REDUCED_STIFFNESS = 14,
    }

    /// <summary>
    /// IRobotThicknessOrthoDirType - kierunki ortotropii grubości
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotThicknessOrthoDirType")]
    public enum IRobotThicknessOrthoDirType : int
    {
        /// <summary>
        /// The three axis members take 0 to 2, and I_TODT_VECTOR and I_TODT_AUTOMATIC follow at 3
        /// and 4; a zero default therefore reads as I_TODT_DIR_X.
        /// </summary>
        I_TODT_DIR_X = 0,
        I_TODT_DIR_Y = 1,
        I_TODT_DIR_Z = 2,
        I_TODT_VECTOR = 3,
        I_TODT_AUTOMATIC = 4,
    }
}
