using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts fresh: the game's static state as at process start, the stand-in reset, its own
// save folder, and the test data's Resources folder searched before the game's.
public abstract class GameTest : IDisposable
{
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Restart();
	}

	// As at process start, with this test's save folder (a test restarts to see what a new start reads).
	protected void Restart()
	{
		ResetGameStatics();
		Engine.Reset();
		Engine.PersistentDataPath = SaveFolder;
		Engine.ResourceFolders.Add(Path.Combine(AppContext.BaseDirectory, "Data", "Resources"));
		// No test asks the network: a download reads a file that is not there and fails, as with
		// no network; a test that needs a feed points WWW.Redirect at its file.
		WWW.Redirect = url => Path.Combine(SaveFolder, "no network");
	}

	public void Dispose()
	{
		if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
	}

	// Static fields of the game's classes back to their values at process start (taken once,
	// before any test runs; collections are copied so that no test sees another's entries).
	static System.Collections.Generic.Dictionary<FieldInfo, object> initialStatics;

	public static void ResetGameStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(PersistentScript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = Copy(f.GetValue(null));
			}
		}
		foreach (var pair in initialStatics) pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object value)
	{
		if (value is Array array) return array.Clone();
		Type t = value?.GetType();
		if (t != null && t.IsGenericType && value is System.Collections.IEnumerable && t.Namespace == "System.Collections.Generic")
			return Activator.CreateInstance(t, value);
		return value;
	}

	// The game's flags and settings, on the persistent object.
	protected static FunctionCalls Calls { get { return GameObject.FindWithTag("PersistentTag").GetComponent<FunctionCalls>(); } }
	protected static bool Flag(string name) { return Calls.GetFlag(name); }

	protected static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 1f / 60f) Engine.Step();
	}

	protected static void AssertNoErrors()
	{
		string errors = string.Join("\n", Engine.Log.Where(l => l.StartsWith("Exception") || l.StartsWith("Error")));
		Assert.True(errors == "", errors);
	}
}
