/*
 * Describes a bar section through COM. Type and ShapeType hold its kind and shape as settable
 * enums, and LoadFromDBase takes a name and returns an int. SetValue assigns one numeric attribute
 * chosen by IRobotBarSectionDataValue, CalcNonstdGeometry takes no arguments, and MaterialName is
 * a string. The enums below supply the integer codes these members exchange with the host, and
 * IRobotBarTensionCompression serves IRobotBar.TensionCompression.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    [ComImport, Guid("3844B0EA-FA5E-4E9C-9754-3518A6831232"), TypeIdentifier]
    public interface IRobotBarSectionData
    {
        /// <summary>
        /// Type uses slots 1610743808 and 1610743809 and ShapeType uses 1610743810 and 1610743811;
        /// the three gap slots 1610743812 to 1610743814 bring LoadFromDBase to 1610743815.
        /// </summary>
        [DispId(1610743808)]
        IRobotBarSectionType Type
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)][param: In] set;
        }

        [DispId(1610743810)]
        IRobotBarSectionShapeType ShapeType
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)][param: In] set;
        }

        /// <summary>
        /// Each _VtblGap method fills the native slots that are not declared, so that every member
        /// lands on the slot its DispId gives: three before LoadFromDBase, one before SetValue,
        /// four before CalcNonstdGeometry and two before MaterialName.
        /// </summary>
        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap1_3();

        /// <summary>
        /// The name is passed as a BSTR, and the int result comes straight from the host; this
        /// interface gives it no meaning of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743815)]
        int LoadFromDBase([In, MarshalAs(UnmanagedType.BStr)] string section_name);

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap2_1();

        /// <summary>
        /// The single gap slot is 1610743816. The attribute is sent as its integer, so an int cast
        /// to IRobotBarSectionDataValue that matches no member still reaches the host unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743817)]
        void SetValue([In] IRobotBarSectionDataValue _attribute, [In] double _value);

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap3_4();

        /// <summary>
        /// Gap slots 1610743818 to 1610743821 place this method at 1610743822; two more, 1610743823
        /// and 1610743824, put MaterialName's getter at 1610743825 and its setter at 1610743826.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743822)]
        void CalcNonstdGeometry();

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap4_2();

        /// <summary>
        /// Both accessors marshal the string as a BSTR.
        /// </summary>
        [DispId(1610743825)]
        string MaterialName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743825)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743825)]
            [param: In][param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Attribute codes for SetValue run without holes from 0 to 40, and each must equal the host's
    /// value.
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotBarSectionDataValue")]
    public enum IRobotBarSectionDataValue
    {
        I_BSDV_AX = 0,
        I_BSDV_AY = 1,
        I_BSDV_AZ = 2,
        I_BSDV_IX = 3,
        I_BSDV_IY = 4,
        I_BSDV_IZ = 5,
        I_BSDV_VY = 6,
        I_BSDV_VPY = 7,
        I_BSDV_VZ = 8,
        I_BSDV_VPZ = 9,
        I_BSDV_SURFACE = 10,
        I_BSDV_WEIGHT = 11,
        I_BSDV_D = 12,
        I_BSDV_BF = 13,
        I_BSDV_TW = 14,
        I_BSDV_TF = 15,
        I_BSDV_RA = 16,
        I_BSDV_RI = 17,
        I_BSDV_S = 18,
        I_BSDV_ZY = 19,
        I_BSDV_ZZ = 20,
        I_BSDV_WX = 21,
        I_BSDV_WY = 22,
        I_BSDV_WZ = 23,
        I_BSDV_GAMMA = 24,
        I_BSDV_IOMEGA = 25,
        I_BSDV_P1_LENGTH = 26,
        I_BSDV_P1_THICKNESS = 27,
        I_BSDV_P2_LENGTH = 28,
        I_BSDV_P2_THICKNESS = 29,
        I_BSDV_P3_LENGTH = 30,
        I_BSDV_P3_THICKNESS = 31,
        I_BSDV_P4_LENGTH = 32,
        I_BSDV_P4_THICKNESS = 33,
        I_BSDV_BF2 = 34,
        I_BSDV_TF2 = 35,
        I_BSDV_DIM1 = 36,
        I_BSDV_DIM2 = 37,
        I_BSDV_DIM3 = 38,
        I_BSDV_ANGLE1 = 39,
        I_BSDV_ANGLE2 = 40
    }

    /// <summary>
    /// The codes are not contiguous: groups sit at 0 to 55, 91 to 105, 201, 500 to 512, 1001 to
    /// 1015, 1101 to 1113, 1201 to 1213, -1 to -4 and -101 to -108. A plain min-max check therefore
    /// accepts unnamed values: 49, for example, lies between I_BSST_CUAP (48) and 50 but has no
    /// name.
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotBarSectionShapeType")]
    public enum IRobotBarSectionShapeType
    {
        I_BSST_UNKNOWN = 0,
        I_BSST_CAE = 1,
        I_BSST_CAEP = 2,
        I_BSST_CAI = 3,
        I_BSST_CAIP = 4,
        I_BSST_DCEC = 5,
        I_BSST_DCED = 6,
        I_BSST_DCEP = 7,
        I_BSST_DCIG = 8,
        I_BSST_DCIP = 9,
        I_BSST_HEA = 10,
        I_BSST_HEAA = 11,
        I_BSST_HEB = 12,
        I_BSST_HEC = 13,
        I_BSST_HEM = 14,
        I_BSST_HER = 15,
        I_BSST_HHEA = 16,
        I_BSST_HHEB = 17,
        I_BSST_HHEM = 18,
        I_BSST_IIPE = 19,
        I_BSST_IPE = 20,
        I_BSST_IPEA = 21,
        I_BSST_IPEO = 22,
        I_BSST_IPER = 23,
        I_BSST_IPEV = 24,
        I_BSST_IPN = 25,
        I_BSST_MHEA = 26,
        I_BSST_MHEB = 27,
        I_BSST_MHEM = 28,
        I_BSST_MIPE = 29,
        I_BSST_PRS = 30,
        I_BSST_TCAR = 31,
        I_BSST_TEAE = 32,
        I_BSST_TEAI = 33,
        I_BSST_THEX = 34,
        I_BSST_TREC = 35,
        I_BSST_TRON = 36,
        I_BSST_UAP = 37,
        I_BSST_UPN = 38,
        I_BSST_UUAP = 39,
        I_BSST_UUPN = 40,
        I_BSST_FRTG = 41,
        I_BSST_UPAF = 42,
        I_BSST_BOX = 91,
        I_BSST_RECT = 92,
        I_BSST_TUBE = 93,
        I_BSST_ISYM = 94,
        I_BSST_INSYM = 95,
        I_BSST_TUSER = 96,
        I_BSST_CUSER = 97,
        I_BSST_TBETC = 98,
        I_BSST_WELD_CROSS = 201,
        I_BSST_DRECT = 99,
        I_BSST_COLD_SIGMA1 = 1001,
        I_BSST_COLD_SIGMA2 = 1002,
        I_BSST_COLD_ZED1 = 1003,
        I_BSST_COLD_U = 1004,
        I_BSST_COLD_CE1 = 1005,
        I_BSST_COLD_ANGL = 1006,
        I_BSST_COLD_OMEGA = 1007,
        I_BSST_COLD_SO1 = 1008,
        I_BSST_COLD_RIVE1 = 1009,
        /// <summary>
        /// I_BSST_USER_BOX to I_BSST_USER_C_SHAPE reuse 91 to 97 from I_BSST_BOX to I_BSST_CUSER. A
        /// ShapeType of 91 matches both I_BSST_BOX and I_BSST_USER_BOX, and ToString may return
        /// either.
        /// </summary>
        I_BSST_USER_BOX = 91,
        I_BSST_USER_RECT = 92,
        I_BSST_USER_TUBE = 93,
        I_BSST_USER_I_BISYM = 94,
        I_BSST_USER_I_MONOSYM = 95,
        I_BSST_USER_T_SHAPE = 96,
        I_BSST_USER_C_SHAPE = 97,
        /// <summary>
        /// I_BSST_USER_CROSS repeats 201 from I_BSST_WELD_CROSS.
        /// </summary>
        I_BSST_USER_CROSS = 201,
        /// <summary>
        /// I_BSST_WOOD_RECT shares 41 with I_BSST_FRTG, and I_BSST_WOOD_DRECT shares 99 with
        /// I_BSST_DRECT; a switch over ShapeType can hold only one case label per value.
        /// </summary>
        I_BSST_WOOD_RECT = 41,
        I_BSST_WOOD_DRECT = 99,
        I_BSST_RECT_FILLED = 43,
        I_BSST_CIRC_FILLED = 44,
        /// <summary>
        /// The CONCR codes are negative, so code that tests ShapeType for values above zero or uses
        /// it as an unsigned index misses them.
        /// </summary>
        I_BSST_CONCR_COL_R = -108,
        I_BSST_CONCR_COL_T = -107,
        I_BSST_CONCR_COL_L = -106,
        I_BSST_CONCR_COL_Z = -105,
        I_BSST_CONCR_COL_P = -104,
        I_BSST_CONCR_COL_C = -103,
        I_BSST_CONCR_COL_CH = -102,
        I_BSST_CONCR_COL_CQ = -101,
        I_BSST_CONCR_BEAM_RECT = -3,
        I_BSST_CONCR_BEAM_T = -2,
        I_BSST_CONCR_BEAM = -1,
        I_BSST_COMP_2C_FACE = 1101,
        I_BSST_COMP_2C_BACK = 1102,
        I_BSST_COMP_2I = 1103,
        I_BSST_COMP_CI = 1104,
        I_BSST_COMP_2LI = 1105,
        I_BSST_COMP_4L_FACE = 1106,
        I_BSST_COMP_4L_BACK = 1107,
        I_BSST_COMP_2L_SHORT = 1108,
        I_BSST_COMP_2L_LONG = 1109,
        I_BSST_COMP_2L_CROSS = 1110,
        I_BSST_USER_BOX_2 = 102,
        I_BSST_CCL = 45,
        I_BSST_URND = 46,
        I_BSST_TRND = 47,
        I_BSST_CUAP = 48,
        I_BSST_WOOD_CIRC = 100,
        I_BSST_USER_CIRC_FILLED = 101,
        I_BSST_USER_POLYGONAL = 103,
        I_BSST_COLD_C_PLUS = 1010,
        I_BSST_COLD_SIGMA_SL = 1011,
        I_BSST_COLD_SIGMA = 1012,
        I_BSST_COLD_Z = 1013,
        I_BSST_COLD_L_LIPS = 1014,
        I_BSST_COLD_Z_ROT = 1015,
        I_BSST_COMP_2L_FACE_SHORT = 1111,
        I_BSST_COMP_2L_FACE_LONG = 1112,
        I_BSST_COMP_CI_BACK = 1113,
        I_BSST_COMP_2C_FACE_WELD = 1201,
        I_BSST_COMP_2C_BACK_WELD = 1202,
        I_BSST_COMP_2I_WELD = 1203,
        I_BSST_COMP_CI_WELD = 1204,
        I_BSST_COMP_2LI_WELD = 1205,
        I_BSST_COMP_4L_FACE_WELD = 1206,
        I_BSST_COMP_4L_BACK_WELD = 1207,
        I_BSST_COMP_2L_SHORT_WELD = 1208,
        I_BSST_COMP_2L_LONG_WELD = 1209,
        I_BSST_COMP_2L_CROSS_WELD = 1210,
        I_BSST_COMP_2L_FACE_SHORT_WELD = 1211,
        I_BSST_COMP_2L_FACE_LONG_WELD = 1212,
        I_BSST_COMP_CI_BACK_WELD = 1213,
        I_BSST_SPEC_CORRUGATED_WEB = 104,
        I_BSST_SPEC_CASTELLATED_WEB_HEXAGONAL_OPENINGS = 50,
        I_BSST_SPEC_CASTELLATED_WEB_HEXAGONAL_OPENINGS_SHIFTED = 52,
        I_BSST_SPEC_CASTELLATED_WEB_ROUND_OPENINGS = 51,
        I_BSST_CONCR_BEAM_I = -4,
        I_BSST_SPEC_SFB = 53,
        I_BSST_SPEC_IFBA = 54,
        I_BSST_SPEC_IFBB = 55,
        I_BSST_JOIST_K = 500,
        I_BSST_JOIST_LH = 501,
        I_BSST_JOIST_KCS = 502,
        I_BSST_JOIST_DLH = 503,
        I_BSST_JOIST_SLH = 504,
        I_BSST_USER_BOX_3 = 105,
        I_BSST_JOIST_G = 510,
        I_BSST_JOIST_VG = 511,
        I_BSST_JOIST_BG = 512
    }

    /// <summary>
    /// Section kinds for the Type property. I_BST_NS_HOLE (99) and the codes from 1000 up lie
    /// outside the 0 to 20 run of the other members, and 19 has no name.
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotBarSectionType")]
    public enum IRobotBarSectionType
    {
        I_BST_STANDARD = 0,
        I_BST_NS_BOX = 1,
        I_BST_NS_I = 2,
        I_BST_NS_II = 3,
        I_BST_NS_TUBE = 4,
        I_BST_NS_RECT = 5,
        I_BST_NS_C = 6,
        I_BST_NS_L = 7,
        I_BST_NS_LP = 8,
        I_BST_NS_Z = 9,
        I_BST_NS_ZP = 10,
        I_BST_NS_T = 11,
        I_BST_NS_H = 12,
        I_BST_NS_XT = 13,
        I_BST_NS_XI = 14,
        I_BST_NS_DRECT = 15,
        I_BST_NS_CROSS = 16,
        I_BST_NS_HOLE = 99,
        I_BST_COMPLEX = 1000,
        I_BST_NS_BOX_2 = 17,
        I_BST_NS_POLYGONAL = 18,
        I_BST_SPECIAL = 1001,
        I_BST_JOIST = 1002,
        I_BST_NS_BOX_3 = 20
    }

    /// <summary>
    /// Values for IRobotBar.TensionCompression, sent as an int; 0, 1 and 2 are the only named
    /// values.
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotBarTensionCompression")]
    public enum IRobotBarTensionCompression
    {
        I_BTC_STANDARD = 0,
        I_BTC_TENSION_ONLY = 1,
        I_BTC_COMPRESSION_ONLY = 2
    }
}
