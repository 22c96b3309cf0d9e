/*
 * Stands in for the ad service's promo and popup artwork: it makes a plain single-colour PNG of
 * any size (8-bit RGB, one IDAT chunk), which Texture2D.FromStream on the client can decode.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Servers
{
    public static class PlainPng
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static readonly uint[] CrcTable = MakeCrcTable();

        public static byte[] Make(int width, int height, byte red, byte green, byte blue)
        {
            // Each row is a filter byte (0, none) and then the pixels.
            int stride = width * 3 + 1;
            byte[] raw = new byte[stride * height];
            for (int y = 0; y < height; y++)
            {
                int row = y * stride;
                for (int x = 0; x < width; x++)
                {
                    raw[row + 1 + x * 3] = red;
                    raw[row + 2 + x * 3] = green;
                    raw[row + 3 + x * 3] = blue;
                }
            }

            byte[] compressed;
            using (MemoryStream zlib = new MemoryStream())
            {
                using (ZLibStream stream = new ZLibStream(zlib, CompressionLevel.Optimal))
                {
                    stream.Write(raw, 0, raw.Length);
                }
                compressed = zlib.ToArray();
            }

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;  // bits per channel
            header[9] = 2;  // colour type RGB
            // compression, filter and interlace methods stay 0

            using (MemoryStream png = new MemoryStream())
            {
                png.Write(Signature, 0, Signature.Length);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            Array.Copy(data, 0, typeAndData, 4, data.Length);

            byte[] number = new byte[4];
            WriteBigEndian(number, 0, (uint)data.Length);
            stream.Write(number, 0, 4);
            stream.Write(typeAndData, 0, typeAndData.Length);
            WriteBigEndian(number, 0, Crc(typeAndData));
            stream.Write(number, 0, 4);
        }

        static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static uint Crc(byte[] bytes)
        {
            uint crc = 0xffffffff;
            foreach (byte b in bytes)
            {
                crc = CrcTable[(crc ^ b) & 0xff] ^ (crc >> 8);
            }
            return crc ^ 0xffffffff;
        }

        static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
