/*
 * Checks each group of public read, write, swap and copy calls against one fixed hex layout. The
 * read tests decode the layout string into bytes, and the write tests use it as the expected hex,
 * so reads and writes are held to the same bytes. The integer and float expectations sit in shared
 * arrays, compared in layout order. Pointer tests cover only the first 36 bytes, the integer part.
 */
using System;
using SngLib;
using Xunit;

namespace SngLib.Tests;

/// <summary>One test for each group of public calls, against a known byte layout.</summary>
public unsafe class BinaryExTests
{
    // 16, 24, 32 and 64-bit integers BE then LE, an sbyte and a byte, then 1f and 1.0 BE then LE.
    const string Layout = "0102" + "0201" + "010203" + "030201" + "01020304" + "04030201"
        + "0102030405060708" + "0807060504030201" + "FF" + "7F"
        + "3F800000" + "0000803F" + "3FF0000000000000" + "000000000000F03F";

    /// <summary>
    /// 2+2+3+3+4+4+8+8+1+1 bytes: the integer part of Layout, where the pointer tests stop.
    /// </summary>
    const int IntegerBytes = 36;

    /// <summary>
    /// Each width appears twice, once for its BE bytes and once for its LE bytes; FF read as sbyte
    /// is -1. Widening all to long lets one array hold every width.
    /// </summary>
    static readonly long[] Integers =
        { 0x0102, 0x0102, 0x010203, 0x010203, 0x01020304, 0x01020304, 0x0102030405060708, 0x0102030405060708, -1, 0x7F };

    /// <summary>
    /// 3F800000 is 1f and 3FF0000000000000 is 1.0; the float reads widen to exactly 1.0.
    /// </summary>
    static readonly double[] Floats = { 1, 1, 1, 1 };

    [Fact]
    public void SwapEndianess_ReversesByteOrder()
    {
        Assert.Equal(0x3412, BinaryEx.SwapEndianess((ushort)0x1234));
        Assert.Equal(0x44332211u, BinaryEx.SwapEndianess(0x11223344u));
        Assert.Equal(0x8877665544332211ul, BinaryEx.SwapEndianess(0x1122334455667788ul));
        // 0x1280 swapped is 0x8012, which has its top bit set and so is negative as a short;
        // unchecked lets that literal be cast.
        Assert.Equal(unchecked((short)0x8012), BinaryEx.SwapEndianess((short)0x1280));
        Assert.Equal(unchecked((int)0x80332211), BinaryEx.SwapEndianess(0x11223380));
        Assert.Equal(unchecked((long)0x8877665544332211), BinaryEx.SwapEndianess(0x1122334455667788));
    }

    [Fact]
    public void ReadFromByteArray()
    {
        var b = Convert.FromHexString(Layout);
        // Offsets follow Layout: 0, 2, 4, 7, 10, 14, 18, 26, then the two single bytes at 34 and
        // 35.
        Assert.Equal(Integers, new long[] { b.ReadInt16BE(0), b.ReadInt16LE(2), b.ReadInt24BE(4), b.ReadInt24LE(7),
            b.ReadInt32BE(10), b.ReadInt32LE(14), b.ReadInt64BE(18), b.ReadInt64LE(26), b.ReadSByte(34), b.ReadByte(35) });
        Assert.Equal(Floats, new double[] { b.ReadFloatBE(36), b.ReadFloatLE(40), b.ReadDoubleBE(44), b.ReadDoubleLE(52) });
    }

    [Fact]
    public void ReadFromSpan()
    {
        Span<byte> b = Convert.FromHexString(Layout);
        Assert.Equal(Integers, new long[] { b.ReadInt16BE(0), b.ReadInt16LE(2), b.ReadInt24BE(4), b.ReadInt24LE(7),
            b.ReadInt32BE(10), b.ReadInt32LE(14), b.ReadInt64BE(18), b.ReadInt64LE(26), b.ReadSByte(34), b.ReadByte(35) });
        Assert.Equal(Floats, new double[] { b.ReadFloatBE(36), b.ReadFloatLE(40), b.ReadDoubleBE(44), b.ReadDoubleLE(52) });
    }

    [Fact]
    public void ReadFromReadOnlySpan()
    {
        ReadOnlySpan<byte> b = Convert.FromHexString(Layout);
        Assert.Equal(Integers, new long[] { b.ReadInt16BE(0), b.ReadInt16LE(2), b.ReadInt24BE(4), b.ReadInt24LE(7),
            b.ReadInt32BE(10), b.ReadInt32LE(14), b.ReadInt64BE(18), b.ReadInt64LE(26), b.ReadSByte(34), b.ReadByte(35) });
    }

    [Fact]
    public void ReadFromPointer()
    {
        // fixed pins the decoded array so the pointer stays valid for every read.
        fixed (byte* b = Convert.FromHexString(Layout))
        {
            Assert.Equal(Integers, new long[] { BinaryEx.ReadInt16BE(b, 0), BinaryEx.ReadInt16LE(b, 2),
                BinaryEx.ReadInt24BE(b, 4), BinaryEx.ReadInt24LE(b, 7), BinaryEx.ReadInt32BE(b, 10), BinaryEx.ReadInt32LE(b, 14),
                BinaryEx.ReadInt64BE(b, 18), BinaryEx.ReadInt64LE(b, 26), BinaryEx.ReadSByte(b, 34), BinaryEx.ReadByte(b, 35) });
        }
    }

    [Fact]
    public void CopyBytesAndStructsInAndOut()
    {
        var source = Convert.FromHexString("0102030405060708");
        var output = new byte[4];
        // Copies source bytes 2 to 4 (03 04 05) into the start of output; output[3] stays 00 and
        // the count 3 comes back.
        Assert.Equal(3, source.ReadBytes(2, output, 3));
        Assert.Equal("03040500", Convert.ToHexString(output));
        // The span form takes the count from the destination's length: two bytes from offset 6, 07
        // 08.
        Assert.Equal(2, new Span<byte>(source).ReadBytes(6, output.AsSpan(0, 2)));
        Assert.Equal("07080500", Convert.ToHexString(output));

        // Structs take the buffer's bytes as laid out in memory, and the byte count comes back.
        var shorts = new ushort[3];
        // Two ushorts take bytes 4 to 7, and the return is the byte count, 4, not the element
        // count; shorts[2] is left at 0.
        Assert.Equal(4, source.ReadCountLE(4, shorts, 2));
        Assert.Equal(new ushort[] { 0x0605, 0x0807, 0 }, shorts);
        var ints = new uint[2];
        // The generic span form fills the whole two-element array: 2 × 4 = 8 bytes.
        Assert.Equal(8, new Span<byte>(source).ReadCountLE<uint>(0, ints));
        Assert.Equal(new uint[] { 0x04030201, 0x08070605 }, ints);

        var target = new byte[8];
        // Only the first two of the three source bytes are written, at offsets 1 and 2.
        Assert.Equal(2, target.WriteBytes(1, new byte[] { 0xAA, 0xBB, 0xCC }, 2));
        Assert.Equal(1, new Span<byte>(target).WriteBytes(7, new byte[] { 0xDD }, 1));
        // Two of the three ushorts go to offsets 3 to 6 as 02 01 04 03, leaving DD at 7.
        Assert.Equal(4, target.WriteCountLE(3, new ushort[] { 0x0102, 0x0304, 0x0506 }, 2));
        Assert.Equal("00AABB02010403DD", Convert.ToHexString(target));
        // 0x11223344 at offset 0 lands as 44 33 22 11 over the first four bytes.
        Assert.Equal(4, new Span<byte>(target).WriteCountLE(0, new uint[] { 0x11223344 }, 1));
        Assert.Equal("44332211010403DD", Convert.ToHexString(target));

        // Zero-length copies, from an empty array or at the buffer's end, copy nothing and return 0.
        Span<byte> s = source, t = target;
        // Offset 8 equals each buffer's length, which is accepted here because the count is zero.
        Assert.Equal(new int[12], new[] { source.ReadBytes(8, new byte[0], 0), source.ReadBytes(8, Span<byte>.Empty),
            source.ReadCountLE(8, shorts, 0), source.ReadCountLE(8, Span<uint>.Empty), s.ReadBytes(8, new byte[0], 0),
            s.ReadBytes(8, Span<byte>.Empty), s.ReadCountLE(8, shorts, 0), s.ReadCountLE(8, Span<uint>.Empty),
            target.WriteBytes(8, new byte[0], 0), target.WriteCountLE(8, ints, 0), t.WriteBytes(8, new byte[0], 0),
            t.WriteCountLE(8, ints, 0) });
        // The zero-length writes leave target unchanged.
        Assert.Equal("44332211010403DD", Convert.ToHexString(target));
    }

    [Fact]
    public void WriteToByteArray()
    {
        // Layout.Length / 2 is 60 bytes: 36 integer bytes plus 4 + 4 + 8 + 8 for the floats.
        var b = new byte[Layout.Length / 2];
        b.WriteInt16BE(0, 0x0102); b.WriteInt16LE(2, 0x0102); b.WriteInt24BE(4, 0x010203); b.WriteInt24LE(7, 0x010203);
        b.WriteInt32BE(10, 0x01020304); b.WriteInt32LE(14, 0x01020304);
        b.WriteInt64BE(18, 0x0102030405060708); b.WriteInt64LE(26, 0x0102030405060708);
        b.WriteSByte(34, -1); b.WriteByte(35, 0x7F);
        b.WriteFloatBE(36, 1f); b.WriteFloatLE(40, 1f); b.WriteDoubleBE(44, 1.0); b.WriteDoubleLE(52, 1.0);
        Assert.Equal(Layout, Convert.ToHexString(b));
    }

    [Fact]
    public void WriteToSpan()
    {
        var array = new byte[Layout.Length / 2];
        Span<byte> b = array;
        b.WriteInt16BE(0, 0x0102); b.WriteInt16LE(2, 0x0102); b.WriteInt24BE(4, 0x010203); b.WriteInt24LE(7, 0x010203);
        b.WriteInt32BE(10, 0x01020304); b.WriteInt32LE(14, 0x01020304);
        b.WriteInt64BE(18, 0x0102030405060708); b.WriteInt64LE(26, 0x0102030405060708);
        b.WriteSByte(34, -1); b.WriteByte(35, 0x7F);
        b.WriteFloatBE(36, 1f); b.WriteFloatLE(40, 1f); b.WriteDoubleBE(44, 1.0); b.WriteDoubleLE(52, 1.0);
        Assert.Equal(Layout, Convert.ToHexString(array));
    }

    [Fact]
    public void WriteToPointer()
    {
        var array = new byte[IntegerBytes];
        fixed (byte* b = array)
        {
            BinaryEx.WriteInt16BE(b, 0, 0x0102); BinaryEx.WriteInt16LE(b, 2, 0x0102);
            BinaryEx.WriteInt24BE(b, 4, 0x010203); BinaryEx.WriteInt24LE(b, 7, 0x010203);
            BinaryEx.WriteInt32BE(b, 10, 0x01020304); BinaryEx.WriteInt32LE(b, 14, 0x01020304);
            BinaryEx.WriteInt64BE(b, 18, 0x0102030405060708); BinaryEx.WriteInt64LE(b, 26, 0x0102030405060708);
            BinaryEx.WriteSByte(b, 34, -1); BinaryEx.WriteByte(b, 35, 0x7F);
        }
        // Layout[..72] is the hex of the first 36 bytes.
        Assert.Equal(Layout[..(IntegerBytes * 2)], Convert.ToHexString(array));
    }
}
