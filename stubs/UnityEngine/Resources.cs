// Stands in for Unity's engine: Resources.Load and the asset records it returns (TextAsset, Texture, Texture2D).
// Text files come from Engine.ResourcesDir; art is not shipped, so an image file or a path in a texture folder
// gives a blank Texture2D named after it; otherwise a prefab the host registered, else null as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();

		public static Object Load(string path)
		{
			if (path == null) return null;
			string file = Find(path, ".xml", ".txt");
			if (file != null) return new TextAsset(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file));
			Texture2D tex;
			if (_textures.TryGetValue(path, out tex)) return tex;
			file = Find(path, ".png", ".jpg");
			if (file != null) return _textures[path] = Texture2D.Blank(LastSegment(path), File.ReadAllBytes(file));
			GameObject prefab = Engine.LoadPrefab(path);
			if (prefab != null) return prefab;
			if (InTextureFolder(path)) return _textures[path] = Texture2D.Blank(LastSegment(path), null);
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}

		// the folders the scripts load images from: UI/Texture/.., Texture/Male/.., bikeTextures/sport/..
		static bool InTextureFolder(string path)
		{
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
				if (parts[i].IndexOf("texture", StringComparison.OrdinalIgnoreCase) >= 0) return true;
			return false;
		}

		internal static string LastSegment(string path)
		{
			int i = path.LastIndexOf('/');
			return i < 0 ? path : path.Substring(i + 1);
		}

		// Unity's lookup ignores case; the file system here does not
		static string Find(string path, params string[] exts)
		{
			string root = Engine.ResourcesDir;
			if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return null;
			string[] parts = path.Split('/');
			string dir = root;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = Match(Directory.GetDirectories(dir), parts[i]);
				if (dir == null) return null;
			}
			foreach (string ext in exts)
			{
				string f = Match(Directory.GetFiles(dir), parts[parts.Length - 1] + ext);
				if (f != null) return f;
			}
			return null;
		}

		static string Match(string[] entries, string name)
		{
			string found = null;
			foreach (string e in entries)
			{
				string n = Path.GetFileName(e);
				if (n == name) return e;
				if (found == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) found = e;
			}
			return found;
		}
	}

	public class TextAsset : Object
	{
		string _text;
		internal TextAsset(string text, string assetName) { _text = text; name = assetName; }
		public string text { get { return _text; } }
	}

	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		protected int _width, _height;
		public int width { get { return _width; } }
		public int height { get { return _height; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			_width = width;
			_height = height;
			name = "";
		}

		// nothing is drawn here, so the pixels are not kept
		public void SetPixel(int x, int y, Color color) { }
		public void Apply(bool updateMipmaps) { }

		// a blank texture named `name`, sized from a PNG header when there are bytes to read it from
		internal static Texture2D Blank(string name, byte[] bytes)
		{
			int w = 2, h = 2;
			if (bytes != null && bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G')
			{
				w = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
				h = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
			}
			Texture2D t = new Texture2D(w, h);
			t.name = name;
			return t;
		}
	}
}
