/*
 * Declares the release settings of one bar end as an embedded COM interop interface. It has six
 * properties, UX to RZ, whose values come from IRobotBarEndReleaseValue, and six double
 * properties, KX to HZ. Every property can be read and written, and each read or write goes
 * straight to the host object through COM.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KernelOM
{
    /// <summary>
    /// ComImport together with TypeIdentifier makes the runtime treat this interface as equivalent
    /// to the host's interface with the same Guid, so the Guid must not change.
    /// </summary>
    [ComImport, Guid("4D17FEFB-BCBC-4E0F-935D-A0AF1C82542F"), TypeIdentifier]
    public interface IRobotBarEndReleaseData
    {
        /// <summary>
        /// There are no _VtblGap methods, so declaration order alone sets the vtable. Each property
        /// takes two slots, getter then setter, which is why the DispIds step by two: UX get is
        /// 1610743808, UX set 1610743809, UY get 1610743810.
        /// </summary>
        [DispId(1610743808)]
        IRobotBarEndReleaseValue UX
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)][param: In] set;
        }

        [DispId(1610743810)]
        IRobotBarEndReleaseValue UY
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)][param: In] set;
        }

        [DispId(1610743812)]
        IRobotBarEndReleaseValue UZ
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743812)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743812)][param: In] set;
        }

        [DispId(1610743814)]
        IRobotBarEndReleaseValue RX
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743814)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743814)][param: In] set;
        }

        [DispId(1610743816)]
        IRobotBarEndReleaseValue RY
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743816)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743816)][param: In] set;
        }

        [DispId(1610743818)]
        IRobotBarEndReleaseValue RZ
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743818)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743818)][param: In] set;
        }

        /// <summary>
        /// KX to HZ follow the same two-slot pattern; moving or inserting a member shifts every
        /// later slot, and calls would then reach the wrong native method.
        /// </summary>
        [DispId(1610743820)]
        double KX
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743820)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743820)][param: In] set;
        }

        [DispId(1610743822)]
        double KY
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743822)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743822)][param: In] set;
        }

        [DispId(1610743824)]
        double KZ
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743824)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743824)][param: In] set;
        }

        [DispId(1610743826)]
        double HX
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743826)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743826)][param: In] set;
        }

        [DispId(1610743828)]
        double HY
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743828)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743828)][param: In] set;
        }

        [DispId(1610743830)]
        double HZ
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743830)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743830)][param: In] set;
        }
    }

    /// <summary>
    /// Only the integer crosses COM, so each value must equal the host's; the scope Guid and name
    /// in TypeIdentifier tie this enum to the host's enum.
    /// </summary>
    [TypeIdentifier("80fc65db-c7f8-4624-a580-5c06e9d7bb9a", "KernelOM.IRobotBarEndReleaseValue")]
    public enum IRobotBarEndReleaseValue
    {
        I_BERV_NONE = 0,
        I_BERV_STD = 1,
        I_BERV_PLUS = 2,
        I_BERV_MINUS = 3,
        /// <summary>
        /// I_BERV_FIXED aliases I_BERV_STD (both 1): a value read back cannot tell them apart,
        /// ToString may give either name, and a switch cannot have case labels for both.
        /// </summary>
        I_BERV_FIXED = 1,
        I_BERV_ELASTIC = 4,
        I_BERV_ELASTIC_PLUS = 5,
        I_BERV_ELASTIC_MINUS = 6,
        I_BERV_NONLINEAR = 7,
        I_BERV_ELASTIC_REDUCED = 8,
        I_BERV_ELASTIC_REDUCED_PLUS = 9,
        I_BERV_ELASTIC_REDUCED_MINUS = 10
    }
}
