/*
 * Exposes a bar's offset data through COM: a read-write coordinate system and read-only Start and
 * End offset objects.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    [ComImport, Guid("9F8D8FB4-0280-4496-A374-5469686B0EEC"), TypeIdentifier]
    public interface IRobotBarOffsetData
    {
        [DispId(1610743808)]
        IRobotGeoCoordinateSystem CoordinateSystem
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
            get;

            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
            [param: In] set;
        }

        /// <summary>
        /// Start and End have only getters, so each takes one slot (1610743810, 1610743811) after
        /// CoordinateSystem's two; the result is marshalled as a COM interface.
        /// </summary>
        [DispId(1610743810)]
        RobotBarEndOffsetData Start
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610743811)]
        RobotBarEndOffsetData End
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743811)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
