// Part of the Unity engine stand-in (Unity can't be had here): reads the size of PNG and JPEG
// files, and writes plain PNG and JPEG files of a given size for Texture2D's encoders.
namespace UnityEngine
{
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    /// <summary>
    /// Reads a PNG's size from its IHDR chunk or a JPEG's from its first start-of-frame segment,
    /// and writes new files of a given size whose pixels are all transparent black (PNG with CRC-32
    /// on each chunk) or all mid grey (baseline greyscale JPEG). No pixel data is ever decoded or
    /// encoded, unlike Unity's ImageConversion.LoadImage, EncodeToPNG and EncodeToJPG, which read
    /// and write a texture's actual pixels.
    /// </summary>
    internal static class ImageFile
    {
        internal enum Kind
        {
            None,
            Png,
            Jpeg
        }

        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        private static uint[] crcTable;

        /// <summary>The kind and size of a PNG (from IHDR) or JPEG (from its frame header).</summary>
        internal static bool TryReadSize(byte[] data, out Kind kind, out int width, out int height)
        {
            kind = Kind.None;
            width = 0;
            height = 0;
            if (data == null)
            {
                return false;
            }

            if (data.Length >= 24 && StartsWith(data, PngSignature) && Encoding.ASCII.GetString(data, 12, 4) == "IHDR")
            {
                width = (int)ReadUInt32(data, 16);
                height = (int)ReadUInt32(data, 20);
                kind = Kind.Png;
            }
            else if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                kind = Kind.Jpeg;
                ReadJpegSize(data, out width, out height);
            }

            return width > 0 && height > 0;
        }

        /// <summary>Walks the JPEG's segments to the first start-of-frame marker.</summary>
        private static void ReadJpegSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            int p = 2;
            while (p + 1 < data.Length)
            {
                if (data[p] != 0xFF)
                {
                    return;
                }

                byte marker = data[p + 1];
                p += 2;
                if (marker == 0xFF || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD8))
                {
                    p -= marker == 0xFF ? 1 : 0;
                    continue;
                }

                if (marker == 0xD9 || marker == 0xDA || p + 1 >= data.Length)
                {
                    return;
                }

                int length = (data[p] << 8) | data[p + 1];
                bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (frame && p + 6 < data.Length)
                {
                    height = (data[p + 3] << 8) | data[p + 4];
                    width = (data[p + 5] << 8) | data[p + 6];
                    return;
                }

                p += length;
            }
        }

        /// <summary>An 8-bit RGBA PNG of that size, every pixel transparent black.</summary>
        internal static byte[] BlankPng(int width, int height)
        {
            MemoryStream file = new MemoryStream();
            file.Write(PngSignature, 0, PngSignature.Length);

            byte[] header = new byte[13];
            WriteUInt32(header, 0, (uint)width);
            WriteUInt32(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(file, "IHDR", header);

            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }

            WriteChunk(file, "IDAT", pixels.ToArray());
            WriteChunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        /// <summary>
        /// A baseline greyscale JPEG of that size, every pixel mid grey: each 8x8 block holds only
        /// a zero DC difference and an end-of-block, both coded by one-bit Huffman codes.
        /// </summary>
        internal static byte[] BlankJpeg(int width, int height)
        {
            MemoryStream file = new MemoryStream();
            file.Write(new byte[] { 0xFF, 0xD8 }, 0, 2);
            WriteSegment(file, 0xE0, new byte[] { 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0x01, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00 });

            byte[] quantization = new byte[65];
            for (int i = 1; i < quantization.Length; i++)
            {
                quantization[i] = 1;
            }

            WriteSegment(file, 0xDB, quantization);
            WriteSegment(file, 0xC0, new byte[] { 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 1, 1, 0x11, 0 });
            WriteSegment(file, 0xC4, HuffmanTable(0x00));
            WriteSegment(file, 0xC4, HuffmanTable(0x10));
            WriteSegment(file, 0xDA, new byte[] { 1, 1, 0x00, 0, 63, 0 });

            long blocks = (long)((width + 7) / 8) * ((height + 7) / 8);
            long bits = blocks * 2;
            file.Write(new byte[bits / 8], 0, (int)(bits / 8));
            int rest = (int)(bits % 8);
            if (rest != 0)
            {
                file.WriteByte((byte)(0xFF >> rest));
            }

            file.Write(new byte[] { 0xFF, 0xD9 }, 0, 2);
            return file.ToArray();
        }

        /// <summary>A table (class and id in one byte) with a single one-bit code for symbol 0.</summary>
        private static byte[] HuffmanTable(byte classAndId)
        {
            byte[] table = new byte[1 + 16 + 1];
            table[0] = classAndId;
            table[1] = 1;
            return table;
        }

        private static void WriteSegment(Stream file, byte marker, byte[] body)
        {
            int length = body.Length + 2;
            file.Write(new byte[] { 0xFF, marker, (byte)(length >> 8), (byte)length }, 0, 4);
            file.Write(body, 0, body.Length);
        }

        private static void WriteChunk(Stream file, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteUInt32(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            file.Write(head, 0, 8);
            file.Write(data, 0, data.Length);

            uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteUInt32(tail, 0, crc);
            file.Write(tail, 0, 4);
        }

        /// <summary>The CRC-32 of PNG chunks (polynomial 0xEDB88320), continued from crc.</summary>
        private static uint Crc(uint crc, byte[] data, int offset, int count)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }

                    table[n] = c;
                }

                crcTable = table;
            }

            for (int i = offset; i < offset + count; i++)
            {
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }

            return crc;
        }

        private static bool StartsWith(byte[] data, byte[] prefix)
        {
            for (int i = 0; i < prefix.Length; i++)
            {
                if (data[i] != prefix[i])
                {
                    return false;
                }
            }

            return true;
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
        }

        private static void WriteUInt32(byte[] data, int offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }
    }
}
