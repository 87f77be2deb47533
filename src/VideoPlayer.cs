/*
 * Plays cut-scene movies full screen through Unity's Handheld API and then resets game state once
 * a movie has finished. A movie is picked by finding keywords, ignoring case, inside the requested
 * name. AfterMovie is the single cleanup path: it tells FunctionCalls and the interactive
 * background that the movie is over and clears the "displayingMovie" flag. StopMovie is gated by
 * the static playing flag, which Awake clears, so StopMovie does nothing until some other code
 * sets it to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Analytics;
using Mono.Xml;
using System.Security;
using System.Xml.XPath;
using System.Xml.Schema;

public class VideoPlayer : MonoBehaviour
	{
		public GameObject theScreen;
		public GameObject perspectiveScreen;
		GameObject activeScreen;
		/// <summary>
		/// StopMovie reads this name when it is not null and copies it into toStop.
		/// </summary>
		string nameOfTheMovieInFocus;
		private AudioSource theSource;
		//Green vars
		private string toStop = string.Empty;//the name of the movie to stop playing next frame, if applicable
		private string toInvoke;//we have to send a message to all monobehaviours as the app cannot refresh intusitively
		private bool audioIncluded;//to signify that we need to hitch a ride with the update loop to unduck the background tracks. sorry
		private bool blooming;//for the background clouds event
		/// <summary>
		/// Static, so one flag is shared by every VideoPlayer; StopMovie returns at once while it
		/// is false.
		/// </summary>
		public static bool playing;//pause cursor stuff for fade outs
		private bool checkForEnd;
		Renderer activeRenderer;

		 void Awake()
		{
			// Keeps this object alive across scene loads, so AfterMovie's component lookups on it
			// keep working in later rooms.
			UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
			// Each Awake resets the shared flag, so a newly loaded player starts in the
			// not-playing state.
			playing=false;
        }



        #region IEnumerator for Handheld Player
        /// <summary>
        /// Picks the file by the first keyword found in movieName, and AfterMovie runs at the end
        /// even when no keyword matches and nothing plays.
        /// </summary>
        IEnumerator PlayHandheldMovie(string movieName)
        {
            // The more specific keywords must be tested before the shorter ones they contain, e.g.
            // "FlickerES_intro" would also match "flicker" and "WinRace" would also match "race"
            // if the order were swapped.
            if (movieName.IndexOf("flickerES", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The three flicker branches do not yield, so for them AfterMovie runs in the same
                // coroutine step as the play call.
                Handheld.PlayFullScreenMovie("flickerbye_es.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("flickerFR", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Handheld.PlayFullScreenMovie("flickerbye_en_de_it.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("flicker", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Handheld.PlayFullScreenMovie("flickerby_en_de_it.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("winrace", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Yielding the call's result pauses the coroutine for a step, so for these
                // branches AfterMovie runs on a later step.
                yield return Handheld.PlayFullScreenMovie("cine_2B.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("race", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_2A.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("heartless", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_3.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("fleet", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_4.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("journey", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_5.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("battle", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_6.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("volcano", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_7.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }
            else if (movieName.IndexOf("gloom", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                yield return Handheld.PlayFullScreenMovie("cine_5-5.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            }

            AfterMovie();
        }
        #endregion

        /// <summary>
        /// Same keyword-to-file mapping as PlayHandheldMovie, but synchronous: AfterMovie runs
        /// straight after the play call returns.
        /// </summary>
        public void PlayMovie(string movieName)
        {
            // Runs for every call, including a null or empty name.
            NCGUI.SetEmptyMouseOverString();
			// A null or empty name plays nothing and also skips AfterMovie.
			if (!string.IsNullOrEmpty(movieName))
			{
               
				if (movieName.IndexOf("flickerES", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					Handheld.PlayFullScreenMovie("flickerbye_es.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
                else if (movieName.IndexOf("flickerFR", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Handheld.PlayFullScreenMovie("flickerbye_en_de_it.mp4", Color.black, FullScreenMovieControlMode.Hidden);
                }
                else if (movieName.IndexOf("flicker", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("flickerby_en_de_it.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
				else if (movieName.IndexOf("winrace", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_2B.mp4", Color.black, FullScreenMovieControlMode.Hidden);
                }
				else if (movieName.IndexOf("race", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_2A.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
				else if (movieName.IndexOf("heartless", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_3.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
				else if (movieName.IndexOf("fleet", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_4.mp4", Color.black, FullScreenMovieControlMode.Hidden);
                }
				else if (movieName.IndexOf("journey", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_5.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
				else if (movieName.IndexOf("battle", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_6.mp4", Color.black, FullScreenMovieControlMode.Hidden);
                }
				else if (movieName.IndexOf("volcano", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_7.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
				else if (movieName.IndexOf("gloom", StringComparison.OrdinalIgnoreCase) >= 0)
				{
                    Handheld.PlayFullScreenMovie("cine_5-5.mp4", Color.black, FullScreenMovieControlMode.Hidden);
				}
                AfterMovie();
			}
		}
		
        public void StopMovie()
        {
			// Repeated calls are harmless because the flag is cleared on the first call that gets
			// past this check.
			if (!playing)
			{
				return;
			}
            playing = false;
            // Defaults to true, so pull tabs are activated unless a rule below turns them off.
            bool curShouldActivate = true;
            GameObject persist = GameObject.Find("PersistentSettings");
			int roomid = PersistentScript.GetLoadedLevel();
            if (persist != null)
            {
                FunctionCalls fc = persist.GetComponent<FunctionCalls>();
                if (fc != null)
                {
                    // When FunctionCalls is present, its answer replaces the room-id rules
                    // entirely.
                    curShouldActivate = fc.ShouldInventoryActivate();
                }
                else
                {
                    // Fallback when the settings object has no FunctionCalls: e.g. room 40 gives
                    // false, room 37 gives true, and room 15 stays true here.
                    if (((roomid >= 34) && (roomid != 37)) || roomid == 29 || roomid == 10 || roomid == 33 || roomid == 0)
                    {
                        curShouldActivate = false;
                    }
                }
            }
            else
            {
                // Same rule with room 15 added, so room 15 only turns the tabs off when the
                // settings object cannot be found.
                if (((roomid >= 34) && (roomid != 37)) || roomid == 29 || roomid == 10 || roomid == 33 || roomid == 0 || roomid == 15)
                {
                    curShouldActivate = false;
                }
            }
            NCGUI.SetPullTabsActiveState(curShouldActivate);
            Cursor.visible = true;
            // toStop starts as string.Empty, so the Equals call below cannot fail on null.
            if (nameOfTheMovieInFocus != null)
            {
                // The name is already queued to stop, so it is not set again.
                if (toStop.Equals(nameOfTheMovieInFocus))
                {
                    return;
                }
                toStop = nameOfTheMovieInFocus;
            }
        }

        public void AfterMovie()
        {
            // Looks up components on this same object, which is never null here, so the else
            // branch below is not reached from this lookup.
            GameObject persist = this.gameObject;
            if (persist != null)
            {
                FunctionCalls fc = persist.GetComponent<FunctionCalls>();
                if (fc != null)
                {
                    BackgroundClassInteractive bci = fc.FindBackgroundClassInteractive();
                    if (bci)
                    {
                        // Clears the background's movie flag before fc.AfterMovie runs, so that
                        // call sees the movie as finished.
                        bci.MovieActive = false;
                        if (audioIncluded)
                        {
                            // Audio is only unducked when audioIncluded was set; otherwise the
                            // background tracks keep their current volume.
                            bci.UnDuckNow();
                        }
                    }
                    fc.AfterMovie();
                }
                PersistentScript ps = persist.GetComponent<PersistentScript>();
                if (ps)
                {

                    // Without a PersistentScript the flag is written to NCPlayerPrefs as 0
                    // instead.
                    ps.Set("displayingMovie", false);
                }
                else
                {
                    NCPlayerPrefs.SetInt("displayingMovie", 0);
                }
            }
            else
            {
                NCPlayerPrefs.SetInt("displayingMovie", 0);
            }
            // Frees assets no longer referenced, such as ones left over from the movie that just
            // ended.
            Resources.UnloadUnusedAssets();
        }
    }
