// Stand-in for Unity's textures. There is no renderer: the screen reads blank, and a texture is
// only its pixels, which EncodeToPNG writes as a real PNG file's bytes.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24
	}

	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Copies the screen's rectangle into the texture at (destX, destY): black, as nothing is drawn.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
			{
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
				{
					pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
				}
			}
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			// One filter byte, then red, green and blue for each pixel; PNG rows run top down.
			var raw = new byte[height * (1 + width * 3)];
			for (int y = 0; y < height; y++)
			{
				int row = (height - 1 - y) * (1 + width * 3) + 1;
				for (int x = 0; x < width; x++)
				{
					var c = pixels[y * width + x];
					raw[row + x * 3] = (byte)(Mathf.Clamp01(c.r) * 255);
					raw[row + x * 3 + 1] = (byte)(Mathf.Clamp01(c.g) * 255);
					raw[row + x * 3 + 2] = (byte)(Mathf.Clamp01(c.b) * 255);
				}
			}
			var data = new MemoryStream();
			using (var zlib = new ZLibStream(data, CompressionLevel.Optimal))
			{
				zlib.Write(raw);
			}
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] content)
		{
			var body = new byte[4 + content.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			content.CopyTo(body, 4);
			var number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, content.Length);
			png.Write(number);
			png.Write(body);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
			png.Write(number);
		}
	}
}
