// Stand-in for UnityEngine.ImageConversion (headless engine stub): a real PNG codec (zlib via ZLibStream).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// LoadImage decodes PNG (8-bit grey/grey+alpha/RGB/RGBA, 1/2/4/8-bit palette, 16-bit read as 8,
	/// non-interlaced). A JPEG gives a blank opaque texture of its declared size. EncodeToPNG writes RGBA
	/// (RGB for RGB24 textures).
	/// </summary>
	public static class ImageConversion
	{
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public static bool LoadImage(this Texture2D tex, byte[] data) => LoadImage(tex, data, false);

		public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
		{
			// The markNonReadable argument is ignored here, so the pixels stay readable after
			// loading; in Unity, passing true frees the CPU-side copy of the pixels, and reading
			// them back afterwards fails.
			if (tex == null || data == null || data.Length < 8) return false;
			try
			{
				if (IsPng(data)) return DecodePng(tex, data);
				if (data[0] == 0xFF && data[1] == 0xD8) return BlankJpeg(tex, data);
			}
			catch (Exception e)
			{
				Debug.LogError("LoadImage: " + e.Message);
			}
			return false;
		}

		static bool IsPng(byte[] d)
		{
			for (int i = 0; i < 8; i++) if (d[i] != Signature[i]) return false;
			return true;
		}

		static int BE32(byte[] d, int p) => (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3];

		static bool DecodePng(Texture2D tex, byte[] d)
		{
			int w = 0, h = 0, depth = 0, ctype = 0, interlace = 0;
			byte[] palette = null, trns = null;
			MemoryStream idat = new MemoryStream();
			int p = 8;
			while (p + 8 <= d.Length)
			{
				int len = BE32(d, p);
				string type = System.Text.Encoding.ASCII.GetString(d, p + 4, 4);
				int body = p + 8;
				if (len < 0 || body + len > d.Length) break;
				if (type == "IHDR")
				{
					w = BE32(d, body); h = BE32(d, body + 4); depth = d[body + 8]; ctype = d[body + 9]; interlace = d[body + 12];
				}
				else if (type == "PLTE") { palette = new byte[len]; Array.Copy(d, body, palette, 0, len); }
				else if (type == "tRNS") { trns = new byte[len]; Array.Copy(d, body, trns, 0, len); }
				else if (type == "IDAT") idat.Write(d, body, len);
				else if (type == "IEND") break;
				p = body + len + 4;
			}
			if (w <= 0 || h <= 0) return false;
			if (interlace != 0) { Debug.LogError("LoadImage: interlaced PNG is not supported"); return false; }

			int channels = ctype == 0 ? 1 : ctype == 2 ? 3 : ctype == 3 ? 1 : ctype == 4 ? 2 : ctype == 6 ? 4 : 0;
			if (channels == 0) return false;
			int bitsPerPixel = channels * depth;
			int bpp = Math.Max(1, bitsPerPixel / 8);
			int stride = (w * bitsPerPixel + 7) / 8;

			byte[] raw;
			idat.Position = 0;
			using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
			using (MemoryStream o = new MemoryStream())
			{
				z.CopyTo(o);
				raw = o.ToArray();
			}
			if (raw.Length < (stride + 1) * h) return false;

			byte[] cur = new byte[stride], prev = new byte[stride];
			Color32[] px = new Color32[w * h];
			for (int y = 0; y < h; y++)
			{
				int rp = y * (stride + 1);
				int filter = raw[rp];
				for (int i = 0; i < stride; i++)
				{
					int x = raw[rp + 1 + i];
					int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
					switch (filter)
					{
						case 1: x += a; break;
						case 2: x += b; break;
						case 3: x += (a + b) >> 1; break;
						case 4: x += Paeth(a, b, c); break;
					}
					cur[i] = (byte)x;
				}
				int row = (h - 1 - y) * w; // PNG is top-down, Unity rows start at the bottom
				for (int x = 0; x < w; x++) px[row + x] = ReadPixel(cur, x, ctype, depth, palette, trns);
				byte[] t = prev; prev = cur; cur = t;
			}
			tex.Replace(w, h, px, TextureFormat.RGBA32);
			return true;
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		static int Sample(byte[] row, int index, int depth)
		{
			if (depth == 8) return row[index];
			if (depth == 16) return row[index * 2];
			int perByte = 8 / depth, shift = 8 - depth * (index % perByte + 1);
			return (row[index / perByte] >> shift) & ((1 << depth) - 1);
		}

		static byte Scale(int v, int depth) => depth >= 8 ? (byte)v : (byte)(v * 255 / ((1 << depth) - 1));

		static Color32 ReadPixel(byte[] row, int x, int ctype, int depth, byte[] pal, byte[] trns)
		{
			switch (ctype)
			{
				case 0:
				{
					int v = Sample(row, x, depth);
					byte g = Scale(v, depth);
					bool transparent = trns != null && trns.Length >= 2 && ((trns[0] << 8) | trns[1]) == (depth == 16 ? (row[x * 2] << 8) | row[x * 2 + 1] : v);
					return new Color32(g, g, g, transparent ? (byte)0 : (byte)255);
				}
				case 2:
				{
					int r = Sample(row, x * 3, depth), g = Sample(row, x * 3 + 1, depth), b = Sample(row, x * 3 + 2, depth);
					bool transparent = trns != null && trns.Length >= 6 && depth == 8 && trns[1] == r && trns[3] == g && trns[5] == b;
					return new Color32((byte)r, (byte)g, (byte)b, transparent ? (byte)0 : (byte)255);
				}
				case 3:
				{
					int i = Sample(row, x, depth);
					if (pal == null || i * 3 + 2 >= pal.Length) return new Color32(0, 0, 0, 255);
					byte a = trns != null && i < trns.Length ? trns[i] : (byte)255;
					return new Color32(pal[i * 3], pal[i * 3 + 1], pal[i * 3 + 2], a);
				}
				case 4:
				{
					byte g = (byte)Sample(row, x * 2, depth);
					return new Color32(g, g, g, (byte)Sample(row, x * 2 + 1, depth));
				}
				default:
					return new Color32((byte)Sample(row, x * 4, depth), (byte)Sample(row, x * 4 + 1, depth),
						(byte)Sample(row, x * 4 + 2, depth), (byte)Sample(row, x * 4 + 3, depth));
			}
		}

		/// <summary>No JPEG decoder headless: a blank opaque texture of the size in the frame header.</summary>
		static bool BlankJpeg(Texture2D tex, byte[] d)
		{
			int p = 2;
			while (p + 9 < d.Length)
			{
				if (d[p] != 0xFF) { p++; continue; }
				int marker = d[p + 1];
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7) || marker == 0xFF) { p += marker == 0xFF ? 1 : 2; continue; }
				int len = (d[p + 2] << 8) | d[p + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					int h = (d[p + 5] << 8) | d[p + 6], w = (d[p + 7] << 8) | d[p + 8];
					Color32[] px = new Color32[w * h];
					for (int i = 0; i < px.Length; i++) px[i].a = 255;
					tex.Replace(w, h, px, TextureFormat.RGB24);
					return true;
				}
				p += 2 + len;
			}
			return false;
		}

		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			int w = tex.width, h = tex.height;
			bool rgb = tex.format == TextureFormat.RGB24;
			int ch = rgb ? 3 : 4;
			Color32[] px = tex.RawPixels;
			MemoryStream zdata = new MemoryStream();
			using (ZLibStream z = new ZLibStream(zdata, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + w * ch];
				for (int y = h - 1; y >= 0; y--)
				{
					int o = 1;
					for (int x = 0; x < w; x++)
					{
						Color32 c = px[y * w + x];
						row[o++] = c.r; row[o++] = c.g; row[o++] = c.b;
						if (!rgb) row[o++] = c.a;
					}
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(Signature, 0, 8);
			byte[] ihdr = new byte[13];
			PutBE32(ihdr, 0, w); PutBE32(ihdr, 4, h);
			ihdr[8] = 8; ihdr[9] = (byte)(rgb ? 2 : 6);
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", zdata.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutBE32(byte[] b, int p, int v) { b[p] = (byte)(v >> 24); b[p + 1] = (byte)(v >> 16); b[p + 2] = (byte)(v >> 8); b[p + 3] = (byte)v; }

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBE32(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] c = new byte[4];
			PutBE32(c, 0, (int)crc);
			s.Write(c, 0, 4);
		}

		static uint[] crcTable;

		static uint Crc(uint crc, byte[] b, int off, int len)
		{
			if (crcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			for (int i = off; i < off + len; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
