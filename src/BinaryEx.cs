using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SngLib;

public static unsafe partial class BinaryEx
{
    /// <summary>
    ///     Changes the endianness of a signed 16-Bit Integer
    ///     <para>From BE to LE or from LE to BE</para>
    /// </summary>
    /// <param name="val">Value you want to change endianness from</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short SwapEndianess(short val) => (short)SwapEndianess((ushort)val);


    /// <summary>
    ///     Changes the endianness of a signed 32-Bit Integer
    ///     <para>From BE to LE or from LE to BE</para>
    /// </summary>
    /// <param name="val">Value you want to change endianness from</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int SwapEndianess(int val) => (int)SwapEndianess((uint)val);


    /// <summary>
    ///     Changes the endianness of a signed 64-Bit Integer
    ///     <para>From BE to LE or from LE to BE</para>
    /// </summary>
    /// <param name="val">Value you want to change endianness from</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long SwapEndianess(long val) => (long)SwapEndianess((ulong)val);


    /// <summary>
    ///     Changes the endianness of an unsigned 16-Bit Integer
    ///     <para>From BE to LE or from LE to BE</para>
    /// </summary>
    /// <param name="val">Value you want to change endianness from</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort SwapEndianess(ushort val) => (ushort)((val << 8) | (val >> 8));


    /// <summary>
    ///     Changes the endianness of an unsigned 32-Bit Integer
    ///     <para>From BE to LE or from LE to BE</para>
    /// </summary>
    /// <param name="val">Value you want to change endianness from</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint SwapEndianess(uint val)
    {
        // First pass swaps the bytes within each 16-bit half, then the return rotates the halves.
        // 0x11223344 becomes 0x22114433 here and 0x44332211 after the next line.
        val = ((val << 8) & 0xFF00FF00) | ((val >> 8) & 0x00FF00FF);

        // Swapping the two 16-bit halves finishes the reversal that the masked shifts began.
        return (val << 16) | (val >> 16);
    }


    /// <summary>
    ///     Changes the endianness of an unsigned 64-Bit Integer
    ///     <para>From BE to LE or from LE to BE</para>
    /// </summary>
    /// <param name="val">Value you want to change endianness from</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong SwapEndianess(ulong val)
        => ((ulong)SwapEndianess((uint)val) << 32) | SwapEndianess((uint)(val >> 32));


    /// <summary>
    /// Shared bounds guard for the reads and writes below. It throws ArgumentOutOfRangeException
    /// naming offset even when size is the value out of range.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void CheckRange(int length, int offset, int size)
    {
        // Casting to uint turns a negative offset or size into a huge value, so one compare
        // rejects negatives as well. The second test runs only once offset <= length, so length -
        // offset never underflows. With length 10, offset 8 and size 4, 4 > 2 throws. With offset
        // equal to length and size 0 the call passes.
        if ((uint)offset > (uint)length || (uint)size > (uint)(length - offset))
            throw new ArgumentOutOfRangeException(nameof(offset));
    }




    #region Read 

    #region Extended for byte[]


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24LE(this byte[] buff, int offset)
    {
        // Bytes remaining from offset. A negative offset makes this larger than the buffer, but
        // buff[offset] still throws.
        var remaining = buff.Length - offset;

        // With at least four bytes left, one unaligned 32-bit load is used and the fourth byte is
        // masked away. With exactly three bytes left this load would run past the end, so the
        // byte-wise path below is taken instead. The loaded value is in host byte order, so this
        // path yields the little-endian value only on a little-endian host.
        if (remaining >= 4) return (Unsafe.ReadUnaligned<uint>(ref buff[offset]) & 0xFFFFFF);

        // Byte-wise fallback for the last three bytes of the buffer. Indexing throws if fewer than
        // three bytes remain, and a negative offset throws at the first access.
        return (uint)(buff[offset] | (buff[offset + 1] << 8) | (buff[offset + 2] << 16));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24BE(this byte[] buff, int offset)
    {
        var remaining = buff.Length - offset;

        if (remaining >= 4)
        {
            var value = Unsafe.ReadUnaligned<uint>(ref buff[offset]);
            // The low three bytes of the host-order load are shifted up and then byte-swapped.
            // Bytes 01 02 03 FF load as 0xFF030201. Shifted by 8 that gives 0x03020100, and the
            // swap gives 0x00010203, which is 01<<16 | 02<<8 | 03.
            return SwapEndianess(value << 8);
        }

        // Big-endian byte-wise fallback used when only three bytes remain. Addition works like OR
        // here because the shifted bytes never overlap.
        return (uint)((buff[offset] << 16) + (buff[offset + 1] << 8) + buff[offset + 2]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24LE(this byte[] buff, int offset)
    {
        var value = ReadUInt24LE(buff, offset);
        // Sign-extends the 24-bit value. Bit 23 shifted down gives 1 or 0, and subtracting 1<<24
        // maps the upper half of the range to negatives. 0xFFFFFF becomes 16777215 - 16777216 =
        // -1, and 0x800000 becomes -8388608. Values below 0x800000 are left unchanged.
        return (int)value - (((int)value >> 23) << 24);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24BE(this byte[] buff, int offset)
    {
        var value = ReadUInt24BE(buff, offset);

        // Same 24-bit sign extension as ReadInt24LE: 0xFFFFFE yields -2.
        return (int)value - (((int)value >> 23) << 24);
    }


    /// <summary>
    /// The unchecked cast keeps the same 64 bits, so 0xFFFFFFFFFFFFFFFF reads as -1.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64LE(this byte[] buff, int offset) => (long)ReadUInt64LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64BE(this byte[] buff, int offset) => (long)ReadUInt64BE(buff, offset);

    /// <summary>
    /// The cast reinterprets the bits rather than range-checking them, so a read of 0x80000000
    /// gives int.MinValue.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32LE(this byte[] buff, int offset) => (int)ReadUInt32LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32BE(this byte[] buff, int offset) => (int)ReadUInt32BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16LE(this byte[] buff, int offset) => (short)ReadUInt16LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16BE(this byte[] buff, int offset) => (short)ReadUInt16BE(buff, offset);

    /// <summary>
    /// The cast reinterprets the byte, so 0xFF reads as -1 and 0x80 as -128. Bounds come from the
    /// array indexer, not CheckRange.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static sbyte ReadSByte(this byte[] buff, int offset) => (sbyte)buff[offset];


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64LE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // ReadUnaligned uses host byte order, so "LE" holds on little-endian hosts. Any offset
        // alignment is allowed.
        return Unsafe.ReadUnaligned<ulong>(ref buff[offset]);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64BE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // Reverses the host-order load, so the first byte in the buffer becomes the most
        // significant byte.
        return SwapEndianess(Unsafe.ReadUnaligned<ulong>(ref buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32LE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        return Unsafe.ReadUnaligned<uint>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32BE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        return SwapEndianess(Unsafe.ReadUnaligned<uint>(ref buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16LE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        return Unsafe.ReadUnaligned<ushort>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16BE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        return SwapEndianess(Unsafe.ReadUnaligned<ushort>(ref buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static float ReadFloatLE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(float));
        return Unsafe.ReadUnaligned<float>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static float ReadFloatBE(this byte[] buff, int offset)
    {
        // sizeof(uint) equals sizeof(float), so the range check matches the four bytes read.
        CheckRange(buff.Length, offset, sizeof(uint));
        // The value is byte-swapped as an integer because reversing bytes is defined on the raw
        // bit pattern, not on the float value.
        var bits = SwapEndianess(Unsafe.ReadUnaligned<uint>(ref buff[offset]));
        // Reinterprets the swapped bits as a float without numeric conversion, so NaN payloads and
        // the sign of zero survive.
        return Unsafe.As<uint, float>(ref bits);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double ReadDoubleLE(this byte[] buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(double));
        return Unsafe.ReadUnaligned<double>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double ReadDoubleBE(this byte[] buff, int offset)
    {
        // Same pattern as ReadFloatBE but with the 8-byte bit pattern reversed before
        // reinterpreting it as a double.
        CheckRange(buff.Length, offset, sizeof(ulong));
        var bits = SwapEndianess(Unsafe.ReadUnaligned<ulong>(ref buff[offset]));
        return Unsafe.As<ulong, double>(ref bits);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static byte ReadByte(this byte[] buff, int offset) => buff[offset];


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadBytes(this byte[] buff, int offset, byte[] output, int count)
    {
        // Checks the source range before the copy, since CopyBlockUnaligned itself does no bounds
        // checks.
        CheckRange(buff.Length, offset, count);
        // Also ensures the destination array holds count bytes. The copy always writes from
        // output[0].
        CheckRange(output.Length, 0, count);
        // Copies count bytes starting at the front of output, and the return value equals count.
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetArrayDataReference(output), ref MemoryMarshal.GetReference(buff.AsSpan(offset)), (uint)count);
        return count;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadBytes(this byte[] buff, int offset, Span<byte> output)
    {
        // The span length decides how many bytes are read. Only the source needs a check because
        // the destination is exactly that long.
        CheckRange(buff.Length, offset, output.Length);
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(output), ref MemoryMarshal.GetReference(buff.AsSpan(offset)), (uint)output.Length);
        return output.Length;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadCountLE<T>(this byte[] buff, int offset, T[] output, int count) where T : unmanaged
    {
        // AsSpan(0, count) throws if count exceeds output's length or is negative. The byte view
        // then has count * sizeof(T) bytes, so three ints make 12.
        var bytes = MemoryMarshal.AsBytes(output.AsSpan(0, count));
        // The range is checked in bytes, not elements.
        CheckRange(buff.Length, offset, bytes.Length);
        // Struct fields receive the buffer bytes as laid out in memory, with no per-field byte
        // swapping.
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(bytes), ref MemoryMarshal.GetReference(buff.AsSpan(offset)), (uint)bytes.Length);

        // Returns the byte count, not the element count.
        return bytes.Length;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadCountLE<T>(this byte[] buff, int offset, Span<T> output) where T : unmanaged
    {
        // The whole output span is filled, and its byte length is elements * sizeof(T).
        var bytes = MemoryMarshal.AsBytes(output);
        CheckRange(buff.Length, offset, bytes.Length);
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(bytes), ref MemoryMarshal.GetReference(buff.AsSpan(offset)), (uint)bytes.Length);

        return bytes.Length;
    }

    #endregion


    #region Extended for ReadOnlySpan<byte>


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24LE(this ReadOnlySpan<byte> buff, int offset)
    {
        // Sign-extends in the same way as the byte[] overload: 0xFFFFFF becomes -1.
        var value = ReadUInt24LE(buff, offset);
        return (int)value - (((int)value >> 23) << 24);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24BE(this ReadOnlySpan<byte> buff, int offset)
    {
        var value = ReadUInt24BE(buff, offset);
        return (int)value - (((int)value >> 23) << 24);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64LE(this ReadOnlySpan<byte> buff, int offset) => (long)ReadUInt64LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64BE(this ReadOnlySpan<byte> buff, int offset) => (long)ReadUInt64BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32LE(this ReadOnlySpan<byte> buff, int offset) => (int)ReadUInt32LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32BE(this ReadOnlySpan<byte> buff, int offset) => (int)ReadUInt32BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16LE(this ReadOnlySpan<byte> buff, int offset) => (short)ReadUInt16LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16BE(this ReadOnlySpan<byte> buff, int offset) => (short)ReadUInt16BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static sbyte ReadSByte(this ReadOnlySpan<byte> buff, int offset) => (sbyte)buff[offset];

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static byte ReadByte(this ReadOnlySpan<byte> buff, int offset) => buff[offset];


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24LE(this ReadOnlySpan<byte> buff, int offset)
    {
        var remaining = buff.Length - offset;

        // Same wide-load-or-byte-wise choice as the byte[] overload. The indexer gives a readonly
        // reference, so the load reads through in.
        if (remaining >= 4) return (Unsafe.ReadUnaligned<uint>(in buff[offset]) & 0xFFFFFF);

        return (uint)(buff[offset] | (buff[offset + 1] << 8) | (buff[offset + 2] << 16));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24BE(this ReadOnlySpan<byte> buff, int offset)
    {
        var remaining = buff.Length - offset;

        if (remaining >= 4)
        {
            var value = Unsafe.ReadUnaligned<uint>(in buff[offset]);
            // Worked as in the byte[] overload: bytes 01 02 03 xx yield 0x00010203.
            return SwapEndianess(value << 8);
        }

        return (uint)((buff[offset] << 16) + (buff[offset + 1] << 8) + buff[offset + 2]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64LE(this ReadOnlySpan<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        return Unsafe.ReadUnaligned<ulong>(in buff[offset]);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64BE(this ReadOnlySpan<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        return SwapEndianess(Unsafe.ReadUnaligned<ulong>(in buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32LE(this ReadOnlySpan<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        return Unsafe.ReadUnaligned<uint>(in buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32BE(this ReadOnlySpan<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        return SwapEndianess(Unsafe.ReadUnaligned<uint>(in buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16LE(this ReadOnlySpan<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        return Unsafe.ReadUnaligned<ushort>(in buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16BE(this ReadOnlySpan<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        return SwapEndianess(Unsafe.ReadUnaligned<ushort>(in buff[offset]));
    }


    #endregion


    #region Extended for Span<byte>


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24LE(this Span<byte> buff, int offset)
    {
        var remaining = buff.Length - offset;

        // Same wide-load-or-byte-wise choice as the byte[] overload. The four-byte load happens
        // only when four bytes remain past offset.
        if (remaining >= 4) return (Unsafe.ReadUnaligned<uint>(ref buff[offset]) & 0xFFFFFF);

        return (uint)(buff[offset] | (buff[offset + 1] << 8) | (buff[offset + 2] << 16));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24BE(this Span<byte> buff, int offset)
    {
        var remaining = buff.Length - offset;

        if (remaining >= 4)
        {
            var value = Unsafe.ReadUnaligned<uint>(ref buff[offset]);
            // Worked as in the byte[] overload: bytes 01 02 03 xx yield 0x00010203.
            return SwapEndianess(value << 8);
        }

        return (uint)((buff[offset] << 16) + (buff[offset + 1] << 8) + buff[offset + 2]);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24LE(this Span<byte> buff, int offset)
    {
        var value = ReadUInt24LE(buff, offset);
        return (int)value - (((int)value >> 23) << 24);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24BE(this Span<byte> buff, int offset)
    {
        var value = ReadUInt24BE(buff, offset);
        return (int)value - (((int)value >> 23) << 24);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64LE(this Span<byte> buff, int offset) => (long)ReadUInt64LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64BE(this Span<byte> buff, int offset) => (long)ReadUInt64BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32LE(this Span<byte> buff, int offset) => (int)ReadUInt32LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32BE(this Span<byte> buff, int offset) => (int)ReadUInt32BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16LE(this Span<byte> buff, int offset) => (short)ReadUInt16LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16BE(this Span<byte> buff, int offset) => (short)ReadUInt16BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static sbyte ReadSByte(this Span<byte> buff, int offset) => (sbyte)buff[offset];


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64LE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // Unsafe.As reads the eight bytes at this reference as a ulong in host byte order.
        return Unsafe.As<byte, ulong>(ref buff[offset]);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64BE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // Swapping the host-order value makes the first buffer byte the most significant.
        return SwapEndianess(Unsafe.As<byte, ulong>(ref buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32LE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        return Unsafe.As<byte, uint>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32BE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        return SwapEndianess(Unsafe.As<byte, uint>(ref buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16LE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        return Unsafe.As<byte, ushort>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16BE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        return SwapEndianess(Unsafe.As<byte, ushort>(ref buff[offset]));
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static float ReadFloatLE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(float));
        return Unsafe.ReadUnaligned<float>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static float ReadFloatBE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        var bits = SwapEndianess(Unsafe.ReadUnaligned<uint>(ref buff[offset]));
        return Unsafe.As<uint, float>(ref bits);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double ReadDoubleLE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(double));
        return Unsafe.ReadUnaligned<double>(ref buff[offset]);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double ReadDoubleBE(this Span<byte> buff, int offset)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // The 8-byte pattern is swapped as an integer, then reinterpreted as a double.
        var bits = SwapEndianess(Unsafe.ReadUnaligned<ulong>(ref buff[offset]));
        return Unsafe.As<ulong, double>(ref bits);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static byte ReadByte(this Span<byte> buff, int offset) => buff[offset];


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadBytes(this Span<byte> buff, int offset, byte[] output, int count)
    {
        CheckRange(buff.Length, offset, count);
        CheckRange(output.Length, 0, count);
        // Source and destination are both range-checked before the unchecked block copy.
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetArrayDataReference(output), ref MemoryMarshal.GetReference(buff.Slice(offset)), (uint)count);
        return count;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadBytes(this Span<byte> buff, int offset, Span<byte> output)
    {
        CheckRange(buff.Length, offset, output.Length);
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(output), ref MemoryMarshal.GetReference(buff.Slice(offset)), (uint)output.Length);
        return output.Length;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadCountLE<T>(this Span<byte> buff, int offset, T[] output, int count) where T : unmanaged
    {
        // count is validated against input by AsSpan, and the buffer is validated in bytes on the
        // next line.
        var bytes = MemoryMarshal.AsBytes(output.AsSpan(0, count));
        CheckRange(buff.Length, offset, bytes.Length);
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(bytes), ref MemoryMarshal.GetReference(buff.Slice(offset)), (uint)bytes.Length);

        return bytes.Length;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadCountLE<T>(this Span<byte> buff, int offset, Span<T> output) where T : unmanaged
    {
        var bytes = MemoryMarshal.AsBytes(output);
        CheckRange(buff.Length, offset, bytes.Length);
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(bytes), ref MemoryMarshal.GetReference(buff.Slice(offset)), (uint)bytes.Length);

        return bytes.Length;
    }


    /// <summary>
    /// Raw pointer form with no bounds checks. The caller must ensure buff + offset .. buff +
    /// offset + 2 is readable.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24LE(byte* buff, int offset)
        => (uint)(buff[offset] | (buff[offset + 1] << 8) | (buff[offset + 2] << 16));


    /// <summary>
    /// Big-endian order: the byte at offset is the most significant of the three.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt24BE(byte* buff, int offset)
        => (uint)((buff[offset] << 16) + (buff[offset + 1] << 8) + buff[offset + 2]);


    /// <summary>
    /// Unaligned host-order load with no bounds checks; the BE forms swap it.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64LE(byte* buff, int offset) => Unsafe.ReadUnaligned<ulong>(buff + offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong ReadUInt64BE(byte* buff, int offset) => SwapEndianess(Unsafe.ReadUnaligned<ulong>(buff + offset));

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32LE(byte* buff, int offset) => Unsafe.ReadUnaligned<uint>(buff + offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static uint ReadUInt32BE(byte* buff, int offset) => SwapEndianess(Unsafe.ReadUnaligned<uint>(buff + offset));

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16LE(byte* buff, int offset) => Unsafe.ReadUnaligned<ushort>(buff + offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ushort ReadUInt16BE(byte* buff, int offset) => SwapEndianess(Unsafe.ReadUnaligned<ushort>(buff + offset));


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24LE(byte* buff, int offset)
    {
        var value = ReadUInt24LE(buff, offset);
        // Bit 23 decides the sign, as in the managed overloads.
        return (int)value - (((int)value >> 23) << 24);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt24BE(byte* buff, int offset)
    {
        var value = ReadUInt24BE(buff, offset);

        return (int)value - (((int)value >> 23) << 24);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64LE(byte* buff, int offset) => (long)ReadUInt64LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ReadInt64BE(byte* buff, int offset) => (long)ReadUInt64BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32LE(byte* buff, int offset) => (int)ReadUInt32LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ReadInt32BE(byte* buff, int offset) => (int)ReadUInt32BE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16LE(byte* buff, int offset) => (short)ReadUInt16LE(buff, offset);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static short ReadInt16BE(byte* buff, int offset) => (short)ReadUInt16BE(buff, offset);

    /// <summary>
    /// Reinterprets one byte with no range check on the pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static sbyte ReadSByte(byte* buff, int offset) => (sbyte)buff[offset];


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static byte ReadByte(byte* buff, int offset) => buff[offset];

    #endregion

    #endregion


    #region Write

    #region Extended for byte[]


    /// <summary>
    ///     Writes a signed 64 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt64BE(this byte[] buff, int offset, long value) => WriteUInt64BE(buff, offset, (ulong)value);


    /// <summary>
    ///     Writes a signed 64 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt64LE(this byte[] buff, int offset, long value) => WriteUInt64LE(buff, offset, (ulong)value);


    /// <summary>
    ///     Writes a signed 32 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt32BE(this byte[] buff, int offset, int value) => WriteUInt32BE(buff, offset, (uint)value);


    /// <summary>
    ///     Writes a signed 32 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt32LE(this byte[] buff, int offset, int value) => WriteUInt32LE(buff, offset, (uint)value);


    /// <summary>
    ///     Writes a signed 24 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt24BE(this byte[] buff, int offset, int value) => WriteUInt24BE(buff, offset, (uint)(value & 0xFFFFFF));


    /// <summary>
    ///     Writes a signed 24 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt24LE(this byte[] buff, int offset, int value) => WriteUInt24LE(buff, offset, (uint)(value & 0xFFFFFF));


    /// <summary>
    ///     Writes a signed 16 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt16BE(this byte[] buff, int offset, short value) => WriteUInt16BE(buff, offset, (ushort)value);


    /// <summary>
    ///     Writes a signed 16 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt16LE(this byte[] buff, int offset, short value) => WriteUInt16LE(buff, offset, (ushort)value);


    /// <summary>
    ///     Writes a signed byte
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteSByte(this byte[] buff, int offset, sbyte value) => WriteByte(buff, offset, (byte)value);


    /// <summary>
    ///     Writes an unsigned 64 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt64BE(this byte[] buff, int offset, ulong value)
    {
        // Checks the range before the write because WriteUnaligned does no bounds check.
        CheckRange(buff.Length, offset, sizeof(ulong));
        // The value is swapped first and then stored in host order, so on a little-endian host the
        // most significant byte lands at offset.
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(value));
    }


    /// <summary>
    ///     Writes an unsigned 64 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt64LE(this byte[] buff, int offset, ulong value)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // Stored in host byte order, which produces little-endian bytes on little-endian hosts.
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes an unsigned 32 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt32BE(this byte[] buff, int offset, uint value)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(value));
    }


    /// <summary>
    ///     Writes an unsigned 32 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt32LE(this byte[] buff, int offset, uint value)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes an unsigned 24 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt24LE(this byte[] buff, int offset, uint value)
    {
        // No CheckRange here; the array indexer guards each byte. Bits above 24 are dropped. If
        // only part of the three bytes fit, the earlier bytes are already written when the
        // exception occurs.
        buff[offset] = (byte)value;
        buff[offset + 1] = (byte)(value >> 8);
        buff[offset + 2] = (byte)(value >> 16);
    }


    /// <summary>
    ///     Writes an unsigned 24 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt24BE(this byte[] buff, int offset, uint value)
    {
        // Most significant of the 24 bits goes first. With 0x123456 the buffer gets 12 34 56, and
        // any bits above bit 23 are discarded.
        buff[offset] = (byte)(value >> 16);
        buff[offset + 1] = (byte)(value >> 8);
        buff[offset + 2] = (byte)value;
    }


    /// <summary>
    ///     Writes an unsigned 16 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt16BE(this byte[] buff, int offset, ushort value)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        // 0x1234 swaps to 0x3412, and a host-order store on a little-endian machine writes 12 34.
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(value));
    }


    /// <summary>
    ///     Writes an unsigned 16 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt16LE(this byte[] buff, int offset, ushort value)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes a 32 bit floating point value in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteFloatLE(this byte[] buff, int offset, float value)
    {
        CheckRange(buff.Length, offset, sizeof(float));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes a 32 bit floating point value in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteFloatBE(this byte[] buff, int offset, float value)
    {
        // sizeof(uint) matches the four bytes stored for a float.
        CheckRange(buff.Length, offset, sizeof(uint));
        // Takes the float's raw bits without numeric conversion, then reverses their byte order.
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(Unsafe.As<float, uint>(ref value)));
    }


    /// <summary>
    ///     Writes a 64 bit floating point value in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteDoubleLE(this byte[] buff, int offset, double value)
    {
        CheckRange(buff.Length, offset, sizeof(double));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes a 64 bit floating point value in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteDoubleBE(this byte[] buff, int offset, double value)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // Takes the double's raw 64 bits and reverses them, so the sign and exponent byte is
        // written first.
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(Unsafe.As<double, ulong>(ref value)));
    }


    /// <summary>
    ///     Writes a byte
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteByte(this byte[] buff, int offset, byte value) => Unsafe.WriteUnaligned(ref buff[offset], value);


    /// <summary>
    ///     Writes a byte array at the given offset
    /// </summary>
    /// <param name="input">Buffer you want to write from</param>
    /// <param name="count">How much bytes you want to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int WriteBytes(this byte[] buff, int offset, byte[] input, int count)
    {
        // Both the destination range and the input length are checked before the unchecked copy.
        CheckRange(buff.Length, offset, count);
        CheckRange(input.Length, 0, count);
        // Copies from the start of input into buff at offset.
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(buff.AsSpan(offset)), ref MemoryMarshal.GetArrayDataReference(input), (uint)count);
        return count;
    }


    /// <summary>
    ///     Writes an unmanaged structure/struct array at the given offset
    /// </summary>
    /// <typeparam name="T">Unmanaged struct you will input</typeparam>
    /// <param name="input">Array of unmanaged structures/structs that will be written</param>
    /// <param name="count">Count of items to write from the struct array</param>
    /// <returns>Total size written</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int WriteCountLE<T>(this byte[] buff, int offset, T[] input, int count) where T : unmanaged
    {
        // AsSpan(0, count) throws when count is out of range for input. The byte view length is
        // count * sizeof(T).
        var bytes = MemoryMarshal.AsBytes(input.AsSpan(0, count));
        // The destination is checked in bytes so the whole struct block fits.
        CheckRange(buff.Length, offset, bytes.Length);
        // Writes the structs' in-memory bytes unchanged, with no per-field byte swapping.
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(buff.AsSpan(offset)), ref MemoryMarshal.GetReference(bytes), (uint)bytes.Length);
        // Returns bytes written, not items.
        return bytes.Length;
    }

    #endregion


    #region Extended for Span<byte>

    /// <summary>
    ///     Writes a signed 64 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt64BE(this Span<byte> buff, int offset, long value) => WriteUInt64BE(buff, offset, (ulong)value);


    /// <summary>
    ///     Writes a signed 64 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt64LE(this Span<byte> buff, int offset, long value) => WriteUInt64LE(buff, offset, (ulong)value);


    /// <summary>
    ///     Writes a signed 32 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt32BE(this Span<byte> buff, int offset, int value) => WriteUInt32BE(buff, offset, (uint)value);


    /// <summary>
    ///     Writes a signed 32 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt32LE(this Span<byte> buff, int offset, int value) => WriteUInt32LE(buff, offset, (uint)value);


    /// <summary>
    ///     Writes a signed 24 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt24BE(this Span<byte> buff, int offset, int value) => WriteUInt24BE(buff, offset, (uint)(value & 0xFFFFFF));


    /// <summary>
    ///     Writes a signed 24 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt24LE(this Span<byte> buff, int offset, int value) => WriteUInt24LE(buff, offset, (uint)(value & 0xFFFFFF));


    /// <summary>
    ///     Writes a signed 16 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt16BE(this Span<byte> buff, int offset, short value) => WriteUInt16BE(buff, offset, (ushort)value);


    /// <summary>
    ///     Writes a signed 16 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt16LE(this Span<byte> buff, int offset, short value) => WriteUInt16LE(buff, offset, (ushort)value);


    /// <summary>
    ///     Writes a signed byte
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteSByte(this Span<byte> buff, int offset, sbyte value) => WriteByte(buff, offset, (byte)value);


    /// <summary>
    ///     Writes an unsigned 64 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt64BE(this Span<byte> buff, int offset, ulong value)
    {
        // Same ordering as the byte[] overload: check, then store the swapped value.
        CheckRange(buff.Length, offset, sizeof(ulong));
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(value));
    }


    /// <summary>
    ///     Writes an unsigned 64 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt64LE(this Span<byte> buff, int offset, ulong value)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes an unsigned 32 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt32BE(this Span<byte> buff, int offset, uint value)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(value));
    }


    /// <summary>
    ///     Writes an unsigned 32 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt32LE(this Span<byte> buff, int offset, uint value)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes an unsigned 24 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt24LE(this Span<byte> buff, int offset, uint value)
    {
        // Index checks come from the span indexer. Bytes before a failing index are already stored
        // when it throws.
        buff[offset] = (byte)value;
        buff[offset + 1] = (byte)(value >> 8);
        buff[offset + 2] = (byte)(value >> 16);
    }


    /// <summary>
    ///     Writes an unsigned 24 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt24BE(this Span<byte> buff, int offset, uint value)
    {
        // Big-endian layout: bits 16–23 first, bits 0–7 last.
        buff[offset] = (byte)(value >> 16);
        buff[offset + 1] = (byte)(value >> 8);
        buff[offset + 2] = (byte)value;
    }


    /// <summary>
    ///     Writes an unsigned 16 bit integer in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt16BE(this Span<byte> buff, int offset, ushort value)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(value));
    }


    /// <summary>
    ///     Writes an unsigned 16 bit integer in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt16LE(this Span<byte> buff, int offset, ushort value)
    {
        CheckRange(buff.Length, offset, sizeof(ushort));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes a 32 bit floating point value in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteFloatLE(this Span<byte> buff, int offset, float value)
    {
        CheckRange(buff.Length, offset, sizeof(float));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes a 32 bit floating point value in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteFloatBE(this Span<byte> buff, int offset, float value)
    {
        CheckRange(buff.Length, offset, sizeof(uint));
        // Reinterprets the float bits before swapping so the value is not converted numerically.
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(Unsafe.As<float, uint>(ref value)));
    }


    /// <summary>
    ///     Writes a 64 bit floating point value in little Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteDoubleLE(this Span<byte> buff, int offset, double value)
    {
        CheckRange(buff.Length, offset, sizeof(double));
        Unsafe.WriteUnaligned(ref buff[offset], value);
    }


    /// <summary>
    ///     Writes a 64 bit floating point value in Big Endian
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteDoubleBE(this Span<byte> buff, int offset, double value)
    {
        CheckRange(buff.Length, offset, sizeof(ulong));
        // The double's 64-bit pattern is reversed before the host-order store.
        Unsafe.WriteUnaligned(ref buff[offset], SwapEndianess(Unsafe.As<double, ulong>(ref value)));
    }


    /// <summary>
    ///     Writes a byte
    /// </summary>
    /// <param name="value">Value to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteByte(this Span<byte> buff, int offset, byte value) => Unsafe.WriteUnaligned(ref buff[offset], value);


    /// <summary>
    ///     Writes a byte array at the given offset
    /// </summary>
    /// <param name="input">Buffer you want to write from</param>
    /// <param name="count">How much bytes you want to write</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int WriteBytes(this Span<byte> buff, int offset, byte[] input, int count)
    {
        CheckRange(buff.Length, offset, count);
        CheckRange(input.Length, 0, count);
        // The block copy runs only after both ranges pass.
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(buff.Slice(offset)), ref MemoryMarshal.GetArrayDataReference(input), (uint)count);
        return count;
    }


    /// <summary>
    ///     Writes an unmanaged structure/struct array at the given offset
    /// </summary>
    /// <typeparam name="T">Unmanaged struct you will input</typeparam>
    /// <param name="input">Array of unmanaged structures/structs that will be written</param>
    /// <param name="count">Count of items to write from the struct array</param>
    /// <returns>Total size written</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int WriteCountLE<T>(this Span<byte> buff, int offset, T[] input, int count) where T : unmanaged
    {
        // The element count is validated by AsSpan and the buffer size by CheckRange.
        var bytes = MemoryMarshal.AsBytes(input.AsSpan(0, count));
        CheckRange(buff.Length, offset, bytes.Length);
        Unsafe.CopyBlockUnaligned(ref MemoryMarshal.GetReference(buff.Slice(offset)), ref MemoryMarshal.GetReference(bytes), (uint)bytes.Length);
        return bytes.Length;
    }


    /// <summary>
    /// Pointer overloads do no bounds checks. The caller must ensure enough writable bytes at buff
    /// + offset.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt64BE(byte* buff, int offset, long value) => WriteUInt64BE(buff, offset, (ulong)value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt64LE(byte* buff, int offset, long value) => WriteUInt64LE(buff, offset, (ulong)value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt32BE(byte* buff, int offset, int value) => WriteUInt32BE(buff, offset, (uint)value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt32LE(byte* buff, int offset, int value) => WriteUInt32LE(buff, offset, (uint)value);


    /// <summary>
    /// Masking keeps the low 24 bits of the two's-complement value, so -1 is written as FF FF FF
    /// and -8388608 as 80 00 00 in big-endian order.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt24BE(byte* buff, int offset, int value)
        => WriteUInt24BE(buff, offset, (uint)(value & 0xFFFFFF));


    /// <summary>
    /// Same 24-bit mask as the big-endian form. -2 is written as FE FF FF.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt24LE(byte* buff, int offset, int value)
        => WriteUInt24LE(buff, offset, (uint)(value & 0xFFFFFF));


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt16BE(byte* buff, int offset, short value) => WriteUInt16BE(buff, offset, (ushort)value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteInt16LE(byte* buff, int offset, short value) => WriteUInt16LE(buff, offset, (ushort)value);


    /// <summary>
    /// Casting keeps the bit pattern, so -1 is stored as 0xFF.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteSByte(byte* buff, int offset, sbyte value) => WriteByte(buff, offset, (byte)value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt24LE(byte* buff, int offset, uint value)
    {
        // There is no range check on the pointer. Three bytes from buff + offset must be writable.
        buff[offset] = (byte)value;
        buff[offset + 1] = (byte)(value >> 8);
        buff[offset + 2] = (byte)(value >> 16);
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt24BE(byte* buff, int offset, uint value)
    {
        // Bits above 24 are ignored because only shifts of 16, 8 and 0 are stored.
        buff[offset] = (byte)(value >> 16);
        buff[offset + 1] = (byte)(value >> 8);
        buff[offset + 2] = (byte)value;
    }


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt64BE(byte* buff, int offset, ulong value) => Unsafe.WriteUnaligned(buff + offset, SwapEndianess(value));


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt64LE(byte* buff, int offset, ulong value) => Unsafe.WriteUnaligned(buff + offset, value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt32BE(byte* buff, int offset, uint value) => Unsafe.WriteUnaligned(buff + offset, SwapEndianess(value));


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt32LE(byte* buff, int offset, uint value) => Unsafe.WriteUnaligned(buff + offset, value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt16BE(byte* buff, int offset, ushort value) => Unsafe.WriteUnaligned(buff + offset, SwapEndianess(value));


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteUInt16LE(byte* buff, int offset, ushort value) => Unsafe.WriteUnaligned(buff + offset, value);


    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void WriteByte(byte* buff, int offset, byte value) => buff[offset] = value;

    #endregion

    #endregion
}
