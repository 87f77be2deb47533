// Stand-in for the Unity engine: AudioMixer and its snapshots, which keep their values and mix nothing (not Unity's code).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();

		/// <summary>The stand-in's own (not Unity's): a mixer asset as a scene builder makes it, with its snapshots by name.</summary>
		public AudioMixer(string name, params string[] snapshotNames)
		{
			this.name = name;
			foreach (string s in snapshotNames) snapshots.Add(new AudioMixerSnapshot(this, s));
		}
		/// <summary>The stand-in's own (not Unity's): the snapshot last transitioned to, or null.</summary>
		public AudioMixerSnapshot CurrentSnapshot { get; internal set; }

		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
		public AudioMixerSnapshot FindSnapshot(string name) { return snapshots.FirstOrDefault(s => s.name == name); }
	}

	public class AudioMixerSnapshot : Object
	{
		internal AudioMixerSnapshot(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; }
		public AudioMixer audioMixer { get; private set; }
		public void TransitionTo(float timeToReach) { audioMixer.CurrentSnapshot = this; }
	}
}
