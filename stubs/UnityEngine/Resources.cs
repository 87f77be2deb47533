// Stand-in for the Unity engine: Resources, loading the files of the Resources folder next to the game assembly
// (a text file as a TextAsset; images and sounds as blank placeholders) and the prefabs the host registered (not Unity's code).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		internal static void Reset() { }

		static string FindFile(string path)
		{
			var folders = Engine.ResourceFolders.ToList();
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp" && a.Location != ""))
				folders.Add(Path.Combine(Path.GetDirectoryName(asm.Location), "Resources"));
			folders.Add(Path.Combine(AppContext.BaseDirectory, "Resources"));
			foreach (string folder in folders)
			{
				string dir = Path.GetDirectoryName(Path.Combine(folder, path));
				if (!Directory.Exists(dir)) continue;
				string stem = Path.GetFileName(path);
				string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem);
				if (file != null) return file;
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return prefab;
			string file = FindFile(path);
			if (file == null) return null;
			Object asset = FromFile(file, systemTypeInstance);
			if (asset != null) asset.name = Path.GetFileName(path);
			return asset;
		}
		static Object FromFile(string file, Type wanted)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			byte[] bytes = File.ReadAllBytes(file);
			if (ext == ".txt" || ext == ".bytes" || ext == ".xml" || ext == ".json" || ext == ".csv")
				return wanted.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(bytes) : null;
			if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
				return wanted.IsAssignableFrom(typeof(AudioClip)) ? AudioClip.FromFile(bytes) : null;
			if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				if (wanted == typeof(Sprite)) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				return wanted.IsAssignableFrom(typeof(Texture2D)) ? tex : null;
			}
			if (ext == ".mat") return wanted.IsAssignableFrom(typeof(Material)) ? new Material() : null;
			return null;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			// The asset is loaded at once and the request is completed before it is returned;
			// Unity loads in the background and finishes on a later frame.
			var request = new ResourceRequest { asset = Load(path) };
			request.Complete();
			return request;
		}
		/// <summary>
		/// Does nothing here, while Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
	}
}
