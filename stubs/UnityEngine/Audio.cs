// Stand-in for the Unity engine: AudioSource, AudioListener, AudioReverbFilter and AudioSettings. A source "plays" a clip
// for the clip's length on the audio clock and nothing is heard (not Unity's code).
namespace UnityEngine
{
	public enum AudioReverbPreset
	{
		Off, Generic, PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, Concerthall, Cave, Arena, Hangar,
		CarpetedHallway, Hallway, StoneCorridor, Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe,
		Underwater, Drugged, Dizzy, Psychotic, User
	}

	// The audio clock: the stand-in's unscaled game time, so sound runs on while timeScale is 0, as in the engine.
	public static class AudioSettings
	{
		public static double dspTime { get { return Time.unscaledTime; } }
	}

	public sealed class AudioSource : Behaviour
	{
		float vol = 1f;
		bool looping;
		double clipEnd = -1, shotsEnd = -1;

		public AudioClip clip { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>The stand-in's own record (not Unity's): the clip last started here by Play, PlayScheduled or PlayOneShot.</summary>
		public AudioClip LastPlayed { get; private set; }
		/// <summary>The stand-in's own record (not Unity's): how many clips were started here.</summary>
		public int PlayCount { get; private set; }

		// True from Play (or PlayScheduled) until the clip's length has passed, for ever when looping; one-shots count too.
		public bool isPlaying
		{
			get
			{
				double now = AudioSettings.dspTime;
				return isActiveAndEnabled && ((looping && clipEnd >= 0) || now < clipEnd || now < shotsEnd);
			}
		}

		public void Play() { PlayScheduled(AudioSettings.dspTime); }
		public void PlayScheduled(double time)
		{
			if (!CanPlay(clip)) return;
			looping = loop;
			clipEnd = time + Duration(clip);
		}
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) { Engine.Write("Warning: PlayOneShot was called with a null AudioClip."); return; }
			if (!CanPlay(clip)) return;
			shotsEnd = System.Math.Max(shotsEnd, AudioSettings.dspTime + Duration(clip));
		}
		public void Stop() { clipEnd = shotsEnd = -1; looping = false; }

		bool CanPlay(AudioClip c)
		{
			if (c == null) return false;
			if (!isActiveAndEnabled) { Engine.Write("Warning: Can not play a disabled audio source"); return false; }
			LastPlayed = c;
			PlayCount++;
			return true;
		}
		double Duration(AudioClip c) { return c.length / System.Math.Max(System.Math.Abs(pitch), 0.01f); }
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioReverbFilter : Behaviour
	{
		public AudioReverbPreset reverbPreset { get; set; }
	}
}
