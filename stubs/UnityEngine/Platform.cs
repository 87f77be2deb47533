// Stand-in for the Unity engine: the small platform statics (quality, system facts, cursor, cache, orientation) and Handheld, which notes a film and plays nothing (not Unity's code).
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public enum CursorMode { Auto, ForceHardware, ForceSoftware }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class QualitySettings
	{
		// The game's project has six levels: 0-2 for mobile, 3-5 for desktop; the highest is the default.
		const int Levels = 6;
		static int level = Levels - 1;
		static QualitySettings() { Engine.StateReset += () => level = Levels - 1; }

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, Levels - 1); }
	}

	// Sizes in megabytes: the machine's memory, and a fixed graphics memory (there is no graphics device here).
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static int graphicsMemorySize { get { return 2048; } }
		public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.OpenGLCore; } }
	}

	public static class Cursor
	{
		static Cursor() { Engine.StateReset += () => { visible = true; texture = null; }; }
		internal static Texture2D texture;
		public static bool visible { get; set; } = true;
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }
	}

	public static class Caching
	{
		public static bool CleanCache() { return true; }
	}

	public static class Handheld
	{
		// Notes the film in Engine.PlayedMovies and returns at once.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Engine.PlayedMovies.Add(path);
			Engine.Write("PlayFullScreenMovie: " + path);
			return true;
		}
	}
}
