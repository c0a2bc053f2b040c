using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    /// <summary>
    /// TypeIdentifier makes this a local type-equivalent copy of the COM interface, so the Guid
    /// must match the one registered by the host or casts from live objects fail.
    /// </summary>
    [ComImport, Guid("5349D1F1-D1E5-45DE-8880-C9B27E01292F"), TypeIdentifier]
    public interface IRobotBar : IRobotDataObject
    {
        /// <summary>
        /// The slots of IRobotDataObject come first, as in IRobotObjObject: one before SetLabel and
        /// five after it. Each _VtblGap method fills the slots that are not declared, so that every
        /// member lands on the slot its DispId gives.
        /// </summary>
        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap1_1();

        /// <summary>
        /// InternalCall with a DispId routes the call through COM; the DispId must match the host's
        /// type library, and the declaration order with its gaps the host's vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)]
        void SetLabel([In] IRobotLabelType lab_type, [In, MarshalAs(UnmanagedType.BStr)] string lab_name);

        /// <summary>
        /// The five remaining slots of IRobotDataObject and the nine of this interface before
        /// TensionCompression (1610809344 to 1610809352).
        /// </summary>
        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap2_14();

        /// <summary>
        /// Getter and setter share one DispId, as COM property get and put do.
        /// </summary>
        [DispId(1610809353)]
        IRobotBarTensionCompression TensionCompression
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809353)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809353)]
            [param: In]
            set;
        }

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap3_8();

        [DispId(1610809363)]
        bool TrussBar
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809363)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809363)]
            [param: In]
            set;
        }

        [SpecialName][MethodImpl(MethodImplOptions.InternalCall)]
        void _VtblGap4_8();

        [DispId(1610809373)]
        bool InactiveBar
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809373)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809373)]
            [param: In]
            set;
        }
    }
}
