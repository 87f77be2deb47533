// Stand-in for the Unity engine: Application, Screen, Debug and the platform enums (not Unity's code).
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Spanish = 34, Unknown = 42 }

	public static class Application
	{
		static string dataPath;

		/// <summary>The save folder, which exists as in the engine; the host or a test sets it through Engine.PersistentDataPath.</summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-standin")).FullName; }
			internal set { dataPath = value; }
		}
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
		/// <summary>
		/// Always the local network here; Unity reports the device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Nothing is opened here; Unity opens the link in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Engine.Write("OpenURL: " + url); }
		public static void Quit()
		{
			if (Engine.QuitRequested) return;
			Engine.QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit");
		}
		public static void LoadLevel(string name) { Engine.RequestLoad(-1, name); }

		internal static void Reset() { targetFrameRate = -1; systemLanguage = SystemLanguage.English; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		/// <summary>
		/// Fixed here; Unity reports the device's own dpi.
		/// </summary>
		public static float dpi { get { return 132f; } }
		internal static void Reset() { width = 1024; height = 768; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
		public static void LogException(Exception exception) { Engine.Write("Exception: " + exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}
}
