using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native helpers of this library: the sized delete of the sink blocks and SMTMath's power and
/// rounding functions. Rounding is half away from zero, with the 0.5000001 bias SMTMath uses, so a
/// value a binary fraction puts just below the half-way point (1.005 * 100) still rounds up.
/// </summary>
internal partial class Module1
{
    /// <summary> Frees a block from SinkBlock.Create (NativeMemory); the size is the block's, as in a C++ sized delete. </summary>
    internal static unsafe void delete(void* block, ulong size)
    {
        NativeMemory.Free(block);
    }

    /// <summary> 10 to the power digits; digits may be negative. </summary>
    internal static double DecPow(int digits)
    {
        return Math.Pow(10.0, digits);
    }

    /// <summary> value rounded to digits decimals. </summary>
    internal static double PriceNormalize(double value, uint digits)
    {
        return Scaled(value, digits) / DecPow((int)digits);
    }

    /// <summary> value * 10^digits, rounded to an integer. </summary>
    internal static long PriceToInt(double value, uint digits)
    {
        return (long)Scaled(value, digits);
    }

    /// <summary> volume in 1/10000 units, rounded; a negative volume gives 0. </summary>
    internal static ulong VolumeToInt(double volume)
    {
        return (ulong)Scaled(volume, 4);
    }

    private static double Scaled(double value, uint digits)
    {
        return Math.Truncate(value * DecPow((int)digits) + (value < 0 ? -0.5000001 : 0.5000001));
    }
}

namespace SysUtil
{
    /// <summary> Allocator of the native sink blocks (the automation, common and email sinks use this name). </summary>
    internal static class NativeAllocator
    {
        internal static unsafe void Delete(void* block, ulong size)
        {
            Module1.delete(block, size);
        }
    }
}
