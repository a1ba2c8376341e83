// Stand-in for the engine's Resources: Load(path) reads the file under the Resources folder beside the build:
// text becomes a TextAsset, a blank .png a Texture2D, a blank .mat a Material, a blank .prefab a blank prefab; no file gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string dir = Path.GetDirectoryName(Path.Combine(root, path));
			string stem = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem || Path.GetFileName(f) == stem);
			if (file == null) return null;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".tga": asset = new Texture2D(); break;
				case ".mat": asset = new Material((Shader)null); break;
				case ".prefab": asset = new GameObject(stem, true); break;
				default: asset = new TextAsset(File.ReadAllText(file)); break;
			}
			asset.name = stem;
			loaded[path] = asset;
			return asset;
		}

		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		public static void UnloadAsset(Object asset) { }
		public static void UnloadUnusedAssets() { }
	}
}
