/*
 * Lays ten values end to end in one buffer and prints its hex. It then reads each value back at
 * the offset it was written to, with the call of the same width and byte order, so each printed
 * number should match what its write call was given.
 */
using System;
using SngLib;

// Writes a few values in both byte orders, then reads them back through each buffer form.
var buff = new byte[46];
// Each offset is the previous one plus the width written there: 2, 2, 3, 3, 4, 4, 8, 8, 4 and 8
// bytes fill the 46 exactly.
buff.WriteInt16LE(0, -2);
buff.WriteInt16BE(2, 0x1234);
buff.WriteInt24LE(4, -8388608);
buff.WriteInt24BE(7, 0x123456);
buff.WriteInt32LE(10, -123456789);
buff.WriteInt32BE(14, 0x0A0B0C0D);
buff.WriteInt64LE(18, long.MinValue);
buff.WriteInt64BE(26, 0x0102030405060708);
buff.WriteFloatBE(34, 3.5f);
buff.WriteDoubleLE(38, -1.25);

Console.WriteLine(Convert.ToHexString(buff));

Span<byte> span = buff;
ReadOnlySpan<byte> readOnly = buff;
Console.WriteLine($"byte[]:       {buff.ReadInt16LE(0)} 0x{buff.ReadInt16BE(2):X}");
Console.WriteLine($"Span:         {span.ReadInt24LE(4)} 0x{span.ReadInt24BE(7):X}");
Console.WriteLine($"ReadOnlySpan: {readOnly.ReadInt32LE(10)} 0x{readOnly.ReadInt32BE(14):X}");
unsafe
{
    fixed (byte* ptr = buff)
        Console.WriteLine($"byte*:        {BinaryEx.ReadInt64LE(ptr, 18)} 0x{BinaryEx.ReadInt64BE(ptr, 26):X}");
}
Console.WriteLine($"float, double: {span.ReadFloatBE(34)} {buff.ReadDoubleLE(38)}");
