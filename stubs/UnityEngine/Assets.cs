// Stand-in for Unity's assets and Resources.Load. Text files under the Resources folder give a
// TextAsset; anything else is a blank placeholder (the art, sounds and prefabs are not part of
// this project): a blank prefab named after its path carries the game script of that name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>A blank clip lasts one second.</summary>
		public float length { get { return 1; } }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		readonly Color[] _pixels;
		public int width { get; }
		public int height { get; }

		public Texture2D() : this(1, 1) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			// Unity wraps coordinates outside the texture.
			x = ((x % width) + width) % width;
			y = ((y % height) + height) % height;
			_pixels[y * width + x] = color;
		}

		/// <summary>
		/// Does nothing here; in Unity, Apply uploads the set pixels to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>Copies the screen area; the screen is blank here, so the pixels are black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < Math.Min((int)source.height, height - destY); y++)
				for (int x = 0; x < Math.Min((int)source.width, width - destX); x++)
					_pixels[(y + destY) * width + x + destX] = Color.black;
		}

		/// <summary>A real PNG of the pixels (8-bit RGBA, zlib-compressed).</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = _pixels[y * width + x];
					foreach (float f in new[] { c.r, c.g, c.b, c.a })
						raw.WriteByte((byte)Math.Round(Mathf.Clamp01(f) * 255));
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			var z = new MemoryStream();
			using (var zlib = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true))
				raw.WriteTo(zlib);
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v)
		{
			s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
		}

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] typeAndData = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
			data.CopyTo(typeAndData, 4);
			s.Write(typeAndData, 0, typeAndData.Length);
			WriteInt(s, (int)Crc32(typeAndData));
		}
	}

	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		/// <summary>
		/// The size and depth are ignored here; Unity creates a render target of that size.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Material : Object
	{
		public Color color { get; set; }
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
	}

	public sealed class Mesh : Object
	{
		/// <summary>
		/// A new mesh here starts with four zero vertices and UVs; a new Unity mesh has none.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[4];
		public Vector2[] uv { get; set; } = new Vector2[4];
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		/// <summary>The Resources folder: beside the program, where the build copies src/Resources.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void Clear() { _loaded.Clear(); }

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance;
			if (_loaded.TryGetValue(key, out Object found) && found)
				return found;
			Object asset = null;
			foreach (string ext in new[] { ".json", ".xml", ".txt" })
			{
				string file = Path.Combine(folder, path + ext);
				if (File.Exists(file) && (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))))
				{
					asset = new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) };
					break;
				}
			}
			if (asset == null)
			{
				string name = Path.GetFileName(path);
				// Load(path) with no type makes an AudioClip placeholder here; Unity's untyped
				// Load returns whatever asset is at the path, or null.
				Type type = systemTypeInstance ?? typeof(AudioClip);
				if (type == typeof(GameObject) || type == typeof(Object))
					asset = Engine.MakePrefab(name);
				else if (type == typeof(TextAsset))
					return null;
				else
				{
					asset = (Object)Activator.CreateInstance(type, true);
					asset.name = name;
				}
			}
			_loaded[key] = asset;
			return asset;
		}
	}
}
