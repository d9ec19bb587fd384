// PNG reading and writing for the stand-in's textures (Texture2D.EncodeToPNG, LoadImage, the
// placeholder sprites under Resources): 8-bit, non-interlaced images.
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace StandIn
{
    public static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static byte[] Encode(int w, int h, Color[] pixels)
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(Signature);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Width and height from the header, without decoding.</summary>
        public static bool Size(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(Signature)) return false;
            w = ReadInt(data, 16); h = ReadInt(data, 20);
            return true;
        }

        public static bool Decode(byte[] data, out int w, out int h, out Color[] pixels)
        {
            pixels = null;
            if (!Size(data, out w, out h)) return false;
            int bitDepth = data[24], colorType = data[25], interlace = data[28];
            // Sixteen-bit and interlaced images give false here, unlike Unity's
            // ImageConversion.LoadImage, which reads those too.
            if (bitDepth != 8 || interlace != 0) return false;
            int channels = colorType switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => 0 };
            if (channels == 0) return false;
            byte[] palette = null, alpha = null;
            var idat = new MemoryStream();
            for (int p = 8; p + 8 <= data.Length;)
            {
                int len = ReadInt(data, p);
                string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                if (type == "IDAT") idat.Write(data, p + 8, len);
                else if (type == "PLTE") palette = data.AsSpan(p + 8, len).ToArray();
                else if (type == "tRNS") alpha = data.AsSpan(p + 8, len).ToArray();
                p += 12 + len;
            }
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            byte[] r = raw.ToArray();
            int stride = w * channels;
            var prev = new byte[stride];
            var line = new byte[stride];
            pixels = new Color[w * h];
            int pos = 0;
            for (int y = 0; y < h; y++)
            {
                int filter = r[pos++];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int v = r[pos++];
                    v += filter switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => Paeth(a, b, c), _ => 0 };
                    line[i] = (byte)v;
                }
                for (int x = 0; x < w; x++)
                {
                    int o = x * channels;
                    Color32 c = colorType switch
                    {
                        0 => new Color32(line[o], line[o], line[o], 255),
                        2 => new Color32(line[o], line[o + 1], line[o + 2], 255),
                        3 => new Color32(palette[line[o] * 3], palette[line[o] * 3 + 1], palette[line[o] * 3 + 2], alpha != null && line[o] < alpha.Length ? alpha[line[o]] : (byte)255),
                        4 => new Color32(line[o], line[o], line[o], line[o + 1]),
                        _ => new Color32(line[o], line[o + 1], line[o + 2], line[o + 3]),
                    };
                    pixels[(h - 1 - y) * w + x] = c;
                }
                (prev, line) = (line, prev);
            }
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
        static int ReadInt(byte[] d, int o) => (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3];
        static void BigEndian(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var len = new byte[4]; BigEndian(len, 0, body.Length);
            s.Write(len);
            var tb = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(tb); s.Write(body);
            uint crc = Crc(Crc(0xffffffff, tb), body) ^ 0xffffffff;
            var cb = new byte[4]; BigEndian(cb, 0, (int)crc);
            s.Write(cb);
        }
        static uint[] table;
        static uint Crc(uint crc, byte[] data)
        {
            if (table == null)
            {
                table = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; table[n] = c; }
            }
            foreach (var b in data) crc = table[(crc ^ b) & 0xff] ^ (crc >> 8);
            return crc;
        }
    }
}
