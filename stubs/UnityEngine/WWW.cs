// Stand-in for the Unity engine: WWW, a download a coroutine can wait for. file:// reads the file; http(s) really asks
// on a background task (10 s timeout) and sets error when that fails; as in the engine, a download is done no sooner
// than the next frame (not Unity's code).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		/// <summary>The stand-in's own setting (not Unity's): rewrites an http(s) address before it is asked, so that a
		/// host or test can serve it from this machine (return a file:// address, a plain path, or a local http address).
		/// Null asks the address as given. Engine.Reset clears it.</summary>
		public static Func<string, string> Redirect;
		static WWW() { Engine.StateReset += () => Redirect = null; }

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly int startFrame = Time.frameCount;
		volatile bool done;
		byte[] data;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			string target = url;
			if (Redirect != null && IsHttp(url)) target = Redirect(url) ?? url;
			if (IsHttp(target)) Task.Run(() => Fetch(target));
			else ReadFile(target);
		}

		public string url { get; private set; }
		public bool isDone { get { return done && Time.frameCount > startFrame; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
		}
		public void Dispose() { cancel.Cancel(); }

		static bool IsHttp(string u) { return u != null && (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase)); }

		void ReadFile(string target)
		{
			string path = target ?? "";
			if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = path.Substring(7);
			if (Regex.IsMatch(path, "^/[A-Za-z]:")) path = path.Substring(1);
			try { data = File.ReadAllBytes(path); }
			catch (Exception) { failure = "Couldn't open file " + path; }
			done = true;
		}

		async Task Fetch(string target)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(target, cancel.Token))
				{
					data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { failure = e is OperationCanceledException ? "Request timeout" : e.Message; }
			done = true;
		}
	}
}
