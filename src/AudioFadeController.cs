/*
 * Fades the attached AudioSource out or in over timeToMute seconds: Mute or Unmute sets a
 * direction flag and resets the shared timer, and Update advances the fade each frame until it
 * ends. Awake records the starting volume as the fade-in target and, in level 0 with StartOnStart,
 * stops the Background music and plays this source. A completed fade-out with
 * CloseOverlayAfterwards restarts the Background music and pops this object's overlay.
 */
using UnityEngine;

public class AudioFadeController : MonoBehaviour
{

	AudioSource aSource;
	float initialVolume;
	float volumeAtMute = 100.0F;
	float currentVolume;
	bool goToMute = false;
	bool goToUnmute = false;
	float currentTime = 0.0F;
	public float timeToMute = 2.5F;
	public bool CloseOverlayAfterwards;
	public bool StartOnStart;

	void Awake ()
	{
		aSource = gameObject.GetComponent<AudioSource>();	
		if (!aSource)
						return;

		initialVolume = aSource.volume;
		aSource.volume = initialVolume;

		if (StartOnStart && PersistentScript.GetLoadedLevel() == 0) { // start music
			GameObject theBackround = GameObject.Find("Background");
			if (theBackround) {
				LoadingSceneScript lScript = theBackround.GetComponent<LoadingSceneScript>();
				if (lScript) {
					lScript.StopMusic();
				}
			}
			aSource.Play();
		}

	}

	// Update is called once per frame
	void Update ()
	{
				if (goToMute) {
						currentTime += Time.deltaTime;
						// The fade starts from the volume captured in Mute: from 0.8 over 2.5 s,
						// 1.25 s in gives 0.4, and Lerp clamps past the end to 0.
						aSource.volume = Mathf.Lerp (volumeAtMute, 0.0F, (currentTime / timeToMute));
						if (currentTime >= timeToMute || aSource.volume <= 0.001F) {
								goToMute = false;
								if (CloseOverlayAfterwards) {
										GameObject theBackround = GameObject.Find ("Background");
										if (theBackround) {
												LoadingSceneScript lScript = theBackround.GetComponent<LoadingSceneScript> ();
												if (lScript) { // start music
														lScript.StartMusic ();
												}
										}
										GameObject parent = gameObject;
										if (parent) {
												NCGUIOverlay overlayScript = parent.GetComponent<NCGUIOverlay> ();
												if (overlayScript)
														overlayScript.TryPopOverlay ();
										}

								}
						}
				} else if (goToUnmute) {
						currentTime += Time.deltaTime;
						aSource.volume = Mathf.Lerp (0.0F, initialVolume, (currentTime / timeToMute));
						if (currentTime >= timeToMute || aSource.volume >= initialVolume - 0.001F) {
								goToUnmute = false;
						}
				
				}
	}

	public void Mute ()
	{
		// With nothing playing there is nothing to fade, so the overlay is popped at once.
		if (CloseOverlayAfterwards && !aSource.isPlaying) {

			GameObject parent = gameObject;
			if (parent) {
				NCGUIOverlay overlayScript = parent.GetComponent<NCGUIOverlay>();
				if (overlayScript) overlayScript.TryPopOverlay();
			}


		} else if (aSource.volume > 0.1F) {
			goToMute = true;
			goToUnmute = false;
			volumeAtMute = aSource.volume;
			currentTime = 0.0F;
		} else {
			// Quiet sources are silenced instantly and the overlay is popped regardless of
			// CloseOverlayAfterwards.
			aSource.volume = 0.0F;
			goToUnmute = false;
			GameObject parent = gameObject;
			if (parent) {
				NCGUIOverlay overlayScript = parent.GetComponent<NCGUIOverlay>();
				if (overlayScript) overlayScript.TryPopOverlay();
			}
		}

	}

	public void Unmute ()
	{
		// Only a near-silent source fades in from zero; a louder one jumps straight back to
		// initialVolume.
		if (aSource.volume < 0.01F) {
			goToUnmute = true;
			aSource.volume = 0.0F;
			currentTime = 0.0F;
		} else
			aSource.volume = initialVolume;
	}

}
