// Stand-in for the Unity engine: the asset kinds loaded from Resources. Art and sound are blank placeholders
// that keep only their size or length; text assets hold their file's bytes (not Unity's code).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		// Reads the size from a PNG's header; the pixels are not kept (nothing is drawn).
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A blank (black) PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			WriteInt(header, width); WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			var raw = new byte[(width * 3 + 1) * height];
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		internal Material Copy() { return new Material { name = name + " (Instance)", color = color, mainTexture = mainTexture }; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		// The length from a WAV file's header (its data size over its byte rate); a file of another kind, or an empty one, is one second.
		internal static AudioClip FromFile(byte[] data)
		{
			var clip = new AudioClip { length = 1f };
			if (data.Length < 44 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF") return clip;
			int byteRate = 0;
			for (int i = 12; i + 8 <= data.Length;)
			{
				string id = Encoding.ASCII.GetString(data, i, 4);
				int size = BitConverter.ToInt32(data, i + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(data, i + 16);
				if (id == "data" && byteRate > 0) { clip.length = (float)size / byteRate; break; }
				i += 8 + size;
			}
			return clip;
		}
	}
}
