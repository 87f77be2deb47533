/*
 * Drives the preloader scene: it shows the Logos overlay and, after five seconds, either opens the
 * serial entry panel or continues toward level 0. On splash platforms Awake starts checkSplash
 * once the SplashCheckedBefore counter has reached 3. checkSplash downloads an XML list over LAN,
 * picks a splash URL for the system language that has not been shown before, and fetches it
 * through DownloadImage. LoadGame then shows the downloaded image in SplashStuff, waits once for
 * four more seconds if a download is still running, or moves on. DismissSplash, LoadSplash and the
 * other paths end in ReallyLoadGame, which loads level 0.
 */
using System.Collections;
using System.Collections.Generic;

using System.Xml;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

public class PreloaderScript: MonoBehaviour
{
    public GameObject serialEntry;

    /// <summary>
    /// Language codes that open sections in the splash XML; meeting one that is not the system
    /// language turns the active section off.
    /// </summary>
    private List<string> supportedLanguages = new List<string> { "de", "en" };

    private MoveObject ash;
	private MoveObject abk;

    private float timer;
	private bool changed;
	

	// Use this for initialization
	void Awake()
	{
        if (PersistentScript.SplashPlatform)
        {
            // Each run below 3 raises the counter by one. At 3 the splash check runs on every run
            // without raising it. Showing a splash sets it back to 1, so the next two runs skip
            // the check.
            int count = PlayerPrefs.GetInt("SplashCheckedBefore", 0);
            if (count >= 3)
            {
                StartCoroutine(checkSplash());
            }
            else
            {
                PlayerPrefs.SetInt("SplashCheckedBefore", count + 1);
            }
        }
        NCGUI.SetPullTabsActiveState(false);
    }

    /// <summary>
    /// Set when DownloadImage starts; LoadGame uses it to decide whether waiting for an image is
    /// worthwhile.
    /// </summary>
    private bool downloadingImage = false;

	// Use this for initialization
	void Start ()
    {
        GameObject settingsObject = GameObject.Find("PersistentSettings");
        if ((bool)settingsObject)
        {
            PersistentScript preferences = settingsObject.GetComponent<PersistentScript>();
            if ((bool)preferences)
            {
                // When serial checking is on, a missing or failing stored serial opens serial
                // entry. All other paths reach LoadGame after the same five-second delay that
                // leaves the Logos overlay on screen.
                if (preferences.checkSerial)
                {
                    string storedSerial = PlayerPrefs.GetString("cpw", string.Empty);
                    Serial serialChecker = new Serial("SERIAL_SECRET_PLACEHOLDER");
                    if (storedSerial.Equals(string.Empty) || !serialChecker.Check(storedSerial))
                    {
                        Invoke("ShowSerial", 5.0f);
                    }
                    else
                    {
                        Invoke("LoadGame", 5.0f);
                    }
                }
                else
                {
                    Invoke("LoadGame", 5.0f);
                }

                // Base link; DownloadImage later appends the chosen number to it.
                URLToLinkTo = PersistentScript.GetURLToLinkTo();
            }
            else
            {
                Invoke("LoadGame", 5.0f);
            }
        }
        else
        {
            Invoke("LoadGame", 5.0f);
        }



        NCGUI.LoadAndShowOverlayFromResources("Logos", null);
    }

    /// <summary>
    /// Disposes whichever of the two WWW requests has been created.
    /// </summary>
    public void StopDownloads()
    {
        if (textDownload != null) textDownload.Dispose();
        if (imageDownload != null) imageDownload.Dispose();
    }


    private string LinkNumberInStore = string.Empty;
    private string URLToLinkTo = string.Empty;

    /// <summary>
    /// Maps the system language to an XML section code; anything other than DE falls back to en.
    /// </summary>
    private string SystemLanguageToShortcut()
    {
        string lang = PersistentScript.GetStaticSystemLanguage();
        if (lang.Equals("DE")) return "de";
        return "en";
    }



    /// <summary>
    /// The check only runs over a LAN connection, so mobile data never downloads splash content.
    /// </summary>
    IEnumerator checkSplash()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Dictionary<string, string> UrlToNumber = new Dictionary<string, string>(); // key = The URL, value = my number

            string systemLanguage = SystemLanguageToShortcut();

            if (string.IsNullOrEmpty(SplashUrl))
            {
                SplashUrl = PersistentScript.GetSplashURL();
            }

            if (!string.IsNullOrEmpty(SplashUrl))
            {
                textDownload = new WWW(SplashUrl);
                yield return textDownload;

                // A request counts as successful when error is null or empty; the body is then
                // rejected if it contains HTML anywhere, since that is taken to be an error page
                // rather than the XML list.
                if ((textDownload.error == null) || textDownload.error.Equals(string.Empty))
                {
                    /*
                     * root
                     ***** xml
                     ********** lang
                     ********** de
                     ***************** en-06-01
                     ********** en
                     ***************** de-07-01
                     ********** lvl
                     ********** de
                     ***************** en-07-07-12-13-24
                     ********** en
                     ***************** de-99-09-10-23-25
                     ***** end of xml
                     */

                    if (textDownload.text.IndexOf("HTML", System.StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        // recentNumber holds the last number-like text seen in the active language
                        // section, and each http or https URL that follows is paired with it.
                        string recentNumber = "0";

                        bool numberFound = false;

                        bool activeLanguage = false;

                        try
                        {
                            var mStrm = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(textDownload.text));
                            XmlTextReader reader = new XmlTextReader(mStrm);
                            reader.XmlResolver = null;
                            while (reader.Read())
                            {
                                // ReadString returns the text content of the current node, so
                                // every node's text is checked in document order. Leaving the
                                // active section clears numberFound, so URLs from another language
                                // are never paired with a stale number.
                                string maybeUrl = reader.ReadString();

                                // maybeUrl is the text!

                                if (systemLanguage.Equals(maybeUrl))
                                {
                                    activeLanguage = true;
                                }
                                else if (supportedLanguages.Contains(maybeUrl))
                                {
                                    activeLanguage = false;
                                }

                                // if local language is no longer valid, whatever last number..

                                if (!activeLanguage && numberFound)
                                {
                                    numberFound = false; // ignore it - so hide it
                                }


                                bool containsHTTP = maybeUrl.Contains("http://") || maybeUrl.Contains("https://");

                                // A number is any non-URL text in the active section of at least 9
                                // characters that is not a language code, a lone newline or the
                                // current number. An entry like en-07-07-12-13-24 (17 characters)
                                // qualifies.
                                if (   maybeUrl != null
                                    && !containsHTTP
                                    && activeLanguage
                                    && !maybeUrl.Equals(string.Empty)
                                    && maybeUrl.Length >= 9
                                    && maybeUrl != "\n"
                                    && maybeUrl != "\r"
                                    && !maybeUrl.Equals("de")
                                    && !maybeUrl.Equals("en")
                                    && !maybeUrl.Equals(recentNumber)
                                )
                                {
                                    recentNumber = maybeUrl;
                                    numberFound = true;
                                }

                                // only capture those from the same system language as our running system
                                if (activeLanguage && numberFound && containsHTTP)
                                {
                                    // Dictionary.Add throws on a repeated URL, and the catch below
                                    // then abandons the whole splash check.
                                    UrlToNumber.Add(maybeUrl, recentNumber);
                                }
                            }

                            // (1) the list is all built up now.
                            //     must go through all of them to see which haven't been displayed before

                            List<string> toRemove = new List<string>();

                            // URLs containing .del are dropped. They are gathered first because a
                            // Dictionary cannot be modified while it is being enumerated.
                            foreach (KeyValuePair<string, string> found in UrlToNumber)
                            {
                                if (found.Key.Contains(".del") == true)
                                {
                                    toRemove.Add(found.Key);
                                }
                            }

                            foreach (string stringToRemove in toRemove)
                            {
                                UrlToNumber.Remove(stringToRemove);
                            }

                            // Ok, only the current ".del" iteration count will be displayed

                            List<string> toDisplay = new List<string>();

                            // A URL counts as already shown when a pref keyed by that URL holds a
                            // non-empty value; DownloadImage writes that pref.
                            foreach (string hasBeenDisplayed in UrlToNumber.Keys)
                            {
                                if (PlayerPrefs.GetString(hasBeenDisplayed, string.Empty).Equals(string.Empty))
                                {
                                    toDisplay.Add(hasBeenDisplayed);
                                }
                            }

                            // toDisplay will now have all the remaining new splash urls


                            string displayNow = string.Empty;

                            // The integer Random.Range excludes its upper bound, so any index from
                            // 0 to Count - 1 can be chosen.
                            if (toDisplay.Count > 1) // when more than 1, choose a random one
                            {
                                int cardAtIndex = UnityEngine.Random.Range(0, toDisplay.Count);

                                displayNow = toDisplay[cardAtIndex];
                            }
                            else if (toDisplay.Count == 1)// when there's only one, well...
                            {
                                displayNow = toDisplay[0];
                            }

                            // Looks up the number paired with the chosen URL; if nothing was
                            // chosen, LinkNumberInStore stays empty and no download starts.
                            foreach (KeyValuePair<string, string> found in UrlToNumber)
                            {
                                if (found.Key.Equals(displayNow))
                                {
                                    LinkNumberInStore = found.Value;
                                }
                            }
                            

                            if ((!displayNow.Equals(string.Empty)) && (!LinkNumberInStore.Equals(string.Empty)))
                            {
                                StartCoroutine(DownloadImage(displayNow));
                            }

                            reader.Close();
                        }
                        catch
                        {
                            // Any exception during parsing or selection lands here; it is logged
                            // and no splash is shown this run.
                            Debug.Log("no Internet");
                        }

                    }

                }

            }
        }
    }

    /// <summary>
    /// The URL is recorded as displayed before the download finishes, so even a failed download
    /// counts as shown and is not offered again.
    /// </summary>
    private IEnumerator DownloadImage(string url)
    {
        downloadingImage = true;
        imageDownload = new WWW(url);

        // store that we have displayed this one...
        PlayerPrefs.SetString(url, LinkNumberInStore);

        yield return imageDownload;

        if ((imageDownload.error == null) || imageDownload.error.Equals(string.Empty))
        {

            if (imageDownload.text.IndexOf("HTML", System.StringComparison.OrdinalIgnoreCase) < 0)
            {

                SplashImage = imageDownload.texture;

                // The link opened by LoadSplash becomes the base URL followed by the number paired
                // with this image.
                URLToLinkTo = URLToLinkTo + LinkNumberInStore;

                splashReady = true;
            }
        }
    }

    public GameObject SplashStuff;


    public GameObject SplashButton;
    private string SplashUrl;
    private Texture SplashImage;
    private bool splashReady = false;

    private WWW textDownload;
    private WWW imageDownload;

    /// <summary>
    /// normally called from the SplashCanvas closeme overlay
    /// </summary>
    public void DismissSplash()
    {
        // Closes the splash overlay and goes straight on to load level 0.
        NCGUI.TrashTheOverlay();
        NCGUI.PurgeOverlayLimbo();

        ReallyLoadGame();
    }


    /// <summary>
    /// normally called from the SplashButton press
    /// </summary>
	public void LoadSplash()
    {
        NCGUI.TrashTheOverlay();
        NCGUI.PurgeOverlayLimbo();

		// Opens the splash link, then loads level 0 one second later.
		Application.OpenURL(URLToLinkTo);
        Invoke("ReallyLoadGame", 1.0f);
    }

    private bool overtime = false;

    /// <summary>
    /// Retried once through Invoke when the image is still downloading; the second call moves on
    /// even if the splash is still not ready.
    /// </summary>
    private void LoadGame()
    {
        NCGUI.TrashTheOverlay();
        NCGUI.PurgeOverlayLimbo();

        if (PersistentScript.SplashPlatform)
        {
            if (!splashReady)
            {
                if (!downloadingImage) // no internet connection, no image downloading!
                {
                    ReallyLoadGame();
                }
                else
                {
                    if (overtime)
                    {
                        ReallyLoadGame();
                    }
                    else
                    {
                        // The first wait sets overtime and schedules one more try four seconds
                        // later; the next call loads without the splash.
                        overtime = true;
                        Invoke("LoadGame", 4.0f);

                        return;
                    }
                }

            }
            else
            {
                // When the image is ready, the splash UI is shown and loading waits for
                // DismissSplash or LoadSplash; if the button has no Image or the texture is
                // missing, loading continues at once.
                SplashStuff.SetActive(true);
                Image theImage = SplashButton.GetComponent<Image>();

                if ((bool)theImage)
                {
                    if((bool)SplashImage)
                    {
                        Sprite memSprite = Sprite.Create(
                            (Texture2D)SplashImage,
                            new Rect(0.0f, 0.0f, SplashImage.width, SplashImage.height),
                            new Vector2(0.5f, 0.5f)
                            );

                        // say that even if current one is forever available, don't promote it when its stuff is unavailable

                        PlayerPrefs.SetInt("SplashCheckedBefore", 1);

                        theImage.overrideSprite = memSprite;
                    }
                    else
                    {
                        ReallyLoadGame();
                    }
                }
                else
                {
                    ReallyLoadGame();
                }
            }

        }
        else
        {
            ReallyLoadGame();
        }
    }

    /// <summary>
    /// Level 0 is loaded whatever the splash state; pending downloads are disposed only when a
    /// splash image was ready.
    /// </summary>
    private void ReallyLoadGame()
    {
        if (splashReady) // subsequent downloads are no longer checked
        {
            StopDownloads();
        }

        PersistentScript.LoadTheLevel(0);
        return;
    }

    /// <summary>
    /// Mobile platforms skip serial entry and continue through LoadGame instead.
    /// </summary>
    private void ShowSerial()
    {
        if (!PersistentScript.MobilePlatform)
        {
            NCGUI.TrashTheOverlay();
            NCGUI.PurgeOverlayLimbo();

            if ((bool)serialEntry)
            {
                serialEntry.SetActive(true);
            }
        }
        else
        {
            LoadGame();
        }
    }
}
