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
        /// InternalCall with a DispId routes the call through COM; the DispId must match the host's
        /// type library, not the declaration order here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)]
        void SetLabel([In] IRobotLabelType lab_type, [In, MarshalAs(UnmanagedType.BStr)] string lab_name);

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

        [DispId(1610809363)]
        bool TrussBar
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809363)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809363)]
            [param: In]
            set;
        }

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
