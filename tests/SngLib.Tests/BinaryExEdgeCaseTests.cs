/*
 * Exercises the byte-order helpers at their edges: 24-bit reads that stop at or before the
 * buffer's last byte, sign extension and truncation of 24-bit values, rejected offsets and counts,
 * and float bit patterns. Each test builds small arrays from hex and runs the same bytes through
 * the array, span, read-only span and, where present, pointer forms. It then checks all results
 * against one expected list, so any form that disagrees fails.
 */
using System;
using System.Linq;
using SngLib;
using Xunit;

namespace SngLib.Tests;

/// <summary>The branches, bounds checks and error paths that the reads and writes rest on.</summary>
public unsafe class BinaryExEdgeCaseTests
{
    [Fact]
    public void ReadUInt24_WideLoadAndLastThreeBytesAgree()
    {
        // Four bytes remain past offset 1 in middle (wide load, fourth byte masked); three in tail.
        var middle = Convert.FromHexString("00810203FF");
        // Here offset 1 plus three bytes is exactly the array's length, so there is no fourth byte
        // to load.
        var tail = Convert.FromHexString("FF810203");
        Span<byte> middleSpan = middle, tailSpan = tail;
        ReadOnlySpan<byte> middleReadOnly = middle, tailReadOnly = tail;

        // LE takes 81 02 03 low byte first, giving 0x030281; the FF after or before the three
        // bytes would show up in the top byte if it leaked in.
        Assert.Equal(Enumerable.Repeat(0x030281u, 6), new[] { middle.ReadUInt24LE(1), tail.ReadUInt24LE(1),
            middleSpan.ReadUInt24LE(1), tailSpan.ReadUInt24LE(1), middleReadOnly.ReadUInt24LE(1), tailReadOnly.ReadUInt24LE(1) });
        // BE gives 0x810203: the unsigned read keeps the set top bit of 0x81 without extending it
        // into bits 24 to 31.
        Assert.Equal(Enumerable.Repeat(0x810203u, 6), new[] { middle.ReadUInt24BE(1), tail.ReadUInt24BE(1),
            middleSpan.ReadUInt24BE(1), tailSpan.ReadUInt24BE(1), middleReadOnly.ReadUInt24BE(1), tailReadOnly.ReadUInt24BE(1) });
    }

    [Theory]
    [InlineData("FFFFFF", -1)]
    [InlineData("800000", -8388608)]
    [InlineData("7FFFFF", 8388607)]
    public void Int24_SignExtendsOnReadAndKeepsLow24BitsOnWrite(string bigEndian, int value)
    {
        var be = Convert.FromHexString(bigEndian);
        var le = be.Reverse().ToArray();
        fixed (byte* bePtr = be, lePtr = le)
        {
            // FFFFFF and 800000 have bit 23 set, so the signed read fills the upper eight bits
            // with ones, giving -1 and -8388608; 7FFFFF stays 8388607.
            Assert.Equal(Enumerable.Repeat(value, 8), new[] { be.ReadInt24BE(0), le.ReadInt24LE(0),
                new Span<byte>(be).ReadInt24BE(0), new Span<byte>(le).ReadInt24LE(0),
                new ReadOnlySpan<byte>(be).ReadInt24BE(0), new ReadOnlySpan<byte>(le).ReadInt24LE(0),
                BinaryEx.ReadInt24BE(bePtr, 0), BinaryEx.ReadInt24LE(lePtr, 0) });
        }

        // Writing -1 (0xFFFFFFFF) must give back FFFFFF, so the write keeps only the low 24 bits
        // of the int.
        var written = new byte[3];
        written.WriteInt24BE(0, value);
        Assert.Equal(bigEndian, Convert.ToHexString(written));
        written.WriteInt24LE(0, value);
        Assert.Equal(le, written);
    }

    [Fact]
    public void WriteUInt24_DropsBitsAbove24()
    {
        var b = new byte[5];
        // 0x12345678 puts 34 56 78 at offsets 1 to 3; the 12 is dropped and bytes 0 and 4 stay
        // zero.
        b.WriteUInt24BE(1, 0x12345678);
        Assert.Equal("0034567800", Convert.ToHexString(b));
        // The LE write lays 0x123456 low byte first and drops the AB, overwriting the same three
        // bytes.
        b.WriteUInt24LE(1, 0xAB123456);
        Assert.Equal("0056341200", Convert.ToHexString(b));
    }

    [Fact]
    public void CheckRange_RejectsNegativePastEndAndOverrunningOffsets()
    {
        var b = new byte[8];
        // ReadUInt32BE(9) starts past the end; ReadUInt64LE(1) and WriteFloatBE(5) start inside
        // but would run one byte past it; a count of 9 asks for more than the eight bytes there
        // are.
        Action[] outOfRange =
        {
            () => b.ReadUInt16LE(-1), () => b.ReadUInt32BE(9), () => b.ReadUInt64LE(1),
            () => b.WriteFloatBE(5, 0f), () => b.WriteDoubleLE(-1, 0),
            () => b.ReadBytes(0, new byte[9], 9), () => b.WriteBytes(0, new byte[9], 9),
            () => new Span<byte>(b).ReadUInt16BE(7), () => new Span<byte>(b).ReadUInt64BE(-8),
            () => new Span<byte>(b).WriteFloatLE(9, 0f), () => new Span<byte>(b).WriteDoubleBE(1, 0),
            () => new Span<byte>(b).ReadBytes(0, new byte[9], 9), () => new Span<byte>(b).WriteBytes(0, new byte[9], 9),
            // The array on the other side is shorter than count.
            () => b.ReadBytes(0, new byte[2], 3), () => b.WriteBytes(0, new byte[2], 3),
        };
        // Every case names offset as the bad argument, including those where the short side is the
        // other array.
        foreach (var call in outOfRange)
            Assert.Equal("offset", Assert.Throws<ArgumentOutOfRangeException>(call).ParamName);

        // Reads and writes that end exactly at the buffer's end pass.
        Assert.Equal(0ul, b.ReadUInt64LE(0));
        Assert.Equal(0, new Span<byte>(b).ReadUInt16LE(6));
        b.WriteDoubleBE(0, 0);
        new Span<byte>(b).WriteFloatLE(4, 0f);
        Assert.Equal(8, b.ReadBytes(0, new byte[8], 8));
        // 5 + 3 = 8, the buffer length, so this is the last write that fits.
        Assert.Equal(3, new Span<byte>(b).WriteBytes(5, new byte[3], 3));
    }

    [Theory]
    [InlineData(0x80000000u, 0x8000000000000000ul)] // -0.0
    [InlineData(0x7FC00123u, 0x7FF8000000000123ul)] // NaN with a payload
    public void FloatAndDoubleBigEndian_KeepBitPattern(uint floatBits, ulong doubleBits)
    {
        // Values come from raw bits and the checks below compare bits, so a lost sign on zero or a
        // changed NaN payload would fail.
        var f = BitConverter.UInt32BitsToSingle(floatBits);
        var d = BitConverter.UInt64BitsToDouble(doubleBits);
        var b = new byte[24];
        b.WriteFloatBE(0, f); b.WriteFloatLE(4, f); b.WriteDoubleBE(8, d); b.WriteDoubleLE(16, d);
        // The BE bytes, read as hex, must equal the bit pattern written most significant byte
        // first.
        Assert.Equal(floatBits.ToString("X8") + doubleBits.ToString("X16"), Convert.ToHexString(b, 0, 4) + Convert.ToHexString(b, 8, 8));
        Assert.Equal(b[0..4], b[4..8].Reverse());
        Assert.Equal(b[8..16], b[16..24].Reverse());
        Assert.Equal(floatBits, BitConverter.SingleToUInt32Bits(b.ReadFloatBE(0)));
        Assert.Equal(doubleBits, BitConverter.DoubleToUInt64Bits(b.ReadDoubleBE(8)));

        Span<byte> s = new byte[12];
        s.WriteFloatBE(0, f); s.WriteDoubleBE(4, d);
        Assert.Equal(b[0..4], s[..4].ToArray());
        Assert.Equal(b[8..16], s[4..].ToArray());
        Assert.Equal(floatBits, BitConverter.SingleToUInt32Bits(s.ReadFloatBE(0)));
        Assert.Equal(doubleBits, BitConverter.DoubleToUInt64Bits(s.ReadDoubleBE(4)));
    }

    [Fact]
    public void CountLE_ChecksCountAgainstArrayAndBufferInBytes()
    {
        var b = new byte[12];
        var ints = new int[2];
        // Count 3 is more elements than the two-int array holds, whatever room the buffer has.
        Assert.Throws<ArgumentOutOfRangeException>(() => b.ReadCountLE(0, ints, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => b.WriteCountLE(0, ints, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => new Span<byte>(b).ReadCountLE(0, ints, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => new Span<byte>(b).WriteCountLE(0, ints, 3));

        // Two ints fit in 12 bytes as elements but need 8 bytes: from offset 6 only 6 remain.
        Action[] overrun =
        {
            () => b.ReadCountLE(6, ints, 2), () => b.WriteCountLE(6, ints, 2),
            () => new Span<byte>(b).ReadCountLE<int>(6, ints), () => new Span<byte>(b).WriteCountLE(6, ints, 2),
        };
        foreach (var call in overrun)
            Assert.Equal("offset", Assert.Throws<ArgumentOutOfRangeException>(call).ParamName);
    }
}
