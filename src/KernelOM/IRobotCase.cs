/*
 * Exposes a host case's integer Number through COM; its getter and setter share DispId 1610743808
 * and sit on consecutive slots.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    [ComImport, Guid("A3B8E230-621C-4CA5-8FF8-3386C69B5DB5"), TypeIdentifier]
    public interface IRobotCase
    {
        [DispId(1610743808)]
        int Number
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)][param: In] set;
        }
    }
}
