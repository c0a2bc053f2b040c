/*
 * Holds a bar's release settings as two read-write objects, StartNode and EndNode, each passed
 * through COM as an interface pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    [ComImport, Guid("BF2E3B70-7327-4983-AF9A-9B7639299984"), TypeIdentifier]
    public interface IRobotBarReleaseData
    {
        [DispId(1610743808)]
        RobotBarEndReleaseData StartNode
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter takes its own slot, 1610743809, right after the getter.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
            [param: In][param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// EndNode starts at 1610743810 because StartNode's getter and setter use 1610743808 and
        /// 1610743809.
        /// </summary>
        [DispId(1610743810)]
        RobotBarEndReleaseData EndNode
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)]
            [param: In][param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
}
