/*
 * Fills a UI image with a promotional banner picked from a downloaded XML list and opens the
 * banner's link when clicked. Start runs checkBanner, which maps banner URLs to IDs for the system
 * language, drops excluded URLs, picks one at random and starts DownloadImage. DownloadImage
 * caches the image as a PNG in persistent storage and sets bannerReady. Update then turns the
 * texture into a sprite once and hides the loading indicator. Failure paths show a placeholder
 * object and use its ID instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System;

public class PromoBanner : MonoBehaviour {
	
	public string BannerIndex;
	public GameObject LoadingObject;

	private Texture2D BannerImage = null;
	private bool bannerReady = false;

	// Use this for initialization
	public Image TargetImage;
	private bool loadBanners = false;
	private string otherBanner = null;

	public GameObject PlaceHolderDE;
	public string PlaceHolderIDDE;
	public GameObject PlaceHolder;
	public string PlaceHolderID;

	public GameObject PlaceHolderDEAndroid;
	public string PlaceHolderIDDEAndroid;
	public GameObject PlaceHolderAndroid;
	public string PlaceHolderIDAndroid;

	private WWW textDownload;
	private WWW imageDownload;

	void Start () {
		if(!PersistentScript.CanBannersBeLoaded()){
			gameObject.SetActive(false);
			return;
		}

		CheckForBanner();
		loadBanners = true;
	}

	private bool loading = true;
	private string LinkNumberInStore = string.Empty;
	
	// Update is called once per frame
	public void Update () {
		
		if(loadBanners && loading){
			// Runs only once, because clearing loading stops any further sprite creation. The
			// sprite pivot is the bottom-left corner.
			if(TargetImage && bannerReady && BannerImage){
				Sprite sprite = Sprite.Create( BannerImage, new Rect( 0, 0, BannerImage.width, BannerImage.height ), new Vector2( 0f, 0f ) );
				TargetImage.overrideSprite = sprite;
				loading = false;

				if(LoadingObject){
					LoadingObject.SetActive(false);
				}
			}
		}
	}

	public void BannerClicked(){
		FollowBanner(BannerIndex);
	}

	/// <summary>
	/// Stops the running coroutines and disposes any text or image request still held.
	/// </summary>
	public void StopDownloads(){
		StopAllCoroutines();
		if(textDownload != null){
			textDownload.Dispose();
		}
		if(imageDownload != null){
			imageDownload.Dispose();
		}
	}

	/// <summary>
	/// The banner ID is appended directly to the base link from PersistentScript.
	/// </summary>
	internal void FollowBanner(string theBannerIndex){
		string theBanner = PersistentScript.GetURLToLinkTo();
		Application.OpenURL(theBanner + theBannerIndex);
	}

	public void CheckForBanner(){
		StartCoroutine("checkBanner", 0.01f);
	}

	private IEnumerator checkBanner()
	{
		string BannerURL = PersistentScript.GetBannerURL();
		// Only a local-area connection counts here. A carrier data connection leads to the
		// placeholder.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
		   && !string.IsNullOrEmpty(BannerURL)){
			Dictionary<string, string> UrlToNumber = new Dictionary<string, string>();
			bool activeLanguage = false;
			bool numberFound = false;
			string recentNumber = "0";
			string systemLanguage = PersistentScript.GetStaticSystemLanguage().ToLower();
			textDownload = new WWW (BannerURL);
			yield return textDownload;

			// A reply containing <HTML> in any letter case is treated as an error page rather than
			// the banner list.
			if (String.IsNullOrEmpty (textDownload.error) && !textDownload.text.ToUpper ().Contains ("<HTML>")) {
				try{
					MemoryStream mStrm = new MemoryStream (Encoding.UTF8.GetBytes (textDownload.text));
					XmlTextReader reader = new XmlTextReader (mStrm);
					reader.XmlResolver = null;

					while (reader.Read ()) {
						List<string> supportedLanguages = new List<string>(new string[] {"de", "en"});

						// ReadString returns the text of the current element or text node. Other
						// nodes give an empty string.
						string maybeUrl = reader.ReadString();

						// Language markers turn collection on for the system language and off for
						// the other supported language. Any other string leaves this state
						// unchanged.
						if(systemLanguage.Equals(maybeUrl)){
							activeLanguage = true;
						}
						else if(supportedLanguages.Contains(maybeUrl)){
							activeLanguage = false;
						}

						if(!activeLanguage && numberFound){
							numberFound = false;
						}
						
						bool urlContainsHttp = maybeUrl.Contains("http://") || maybeUrl.Contains("https://");
						// Under the active language, a non-URL string of at least 9 characters
						// becomes the current banner ID, and a following http or https string is
						// mapped to it. For example, with system language de, the sequence de, an
						// ID, a URL records URL to ID, while entries after en are ignored.
						if(activeLanguage && maybeUrl.Length >= 9 
						   && !String.IsNullOrEmpty(maybeUrl) && !urlContainsHttp
						   && maybeUrl != "\n" && maybeUrl != "\r"
						   && !maybeUrl.Equals("de") && !maybeUrl.Equals("en")
						   && !maybeUrl.Equals(recentNumber)){
							
							recentNumber = maybeUrl;
							numberFound = true;
						}
						if(activeLanguage && numberFound 
						   && urlContainsHttp){
							
							// A URL listed twice makes Add throw, and the catch below turns that
							// into the placeholder.
							UrlToNumber.Add(maybeUrl, recentNumber);
						}
					}
	
					// URLs containing .del and the banner shown last time are excluded. With
					// banners A and B where A was shown before, B is the only candidate.
					List<string> toRemove = new List<string>();
					foreach(KeyValuePair<string, string> found in UrlToNumber){
						if(found.Key.Contains(".del")){
							toRemove.Add(found.Key);
						}
					}
					
					string otherBanner = PersistentScript.otherBanner;
					if(!string.IsNullOrEmpty(otherBanner)){
						toRemove.Add(otherBanner);
					}
					foreach(string stringToRemove in toRemove){
						UrlToNumber.Remove(stringToRemove);
					}
					
					List<string> toDisplay = new List<string> ();
					foreach(string hasBeenDisplayed in UrlToNumber.Keys){
						toDisplay.Add (hasBeenDisplayed);
					}
					
					//select a random card
					string displayNow = string.Empty;
					int cardAtIndex = -1;
					// Integer Random.Range excludes its upper bound, so every remaining index can
					// be picked.
					if(toDisplay.Count > 1){
						cardAtIndex = UnityEngine.Random.Range(0, toDisplay.Count);
						displayNow = toDisplay[cardAtIndex];
					}
					else if(toDisplay.Count == 1){
						displayNow = toDisplay[0];
					}
					if(cardAtIndex != -1){
						toDisplay.RemoveAt (cardAtIndex);
						cardAtIndex = UnityEngine.Random.Range(0, toDisplay.Count - 1);
					}

					//save the id of the currently displayed card
					foreach(KeyValuePair<string, string> found in UrlToNumber){
						if(found.Key.Equals(displayNow)){
							BannerIndex = found.Value;
						}
					}					

					reader.Close ();
					// A download starts only when both a URL and an ID were found. Otherwise the
					// placeholder is shown.
					if (!(displayNow.Equals (string.Empty)) && !(BannerIndex.Equals (string.Empty))) {
						if (!PersistentScript.otherBanner.Equals (displayNow)) {
							PersistentScript.otherBanner = displayNow;
							StartCoroutine (DownloadImage (displayNow));
						} else {
							StartCoroutine ("checkBanner", 0.1f);
						}
					} else {
						DisplayPlaceholder();
					}
				}
				catch {
					Debug.Log ("no Internet");
					DisplayPlaceholder();
				}
			} else {
				DisplayPlaceholder();
			}
		}
		else{
			DisplayPlaceholder();
		}
	}

	/// <summary>
	/// Compares the system language against upper-case DE. When the German placeholder is unset,
	/// the generic placeholder is used for every language. A placeholder ID replaces BannerIndex
	/// only when it is non-empty.
	/// </summary>
	private void DisplayPlaceholder(){
		string lang = PersistentScript.GetStaticSystemLanguage();
		if (lang.Equals ("DE") && PlaceHolderDEAndroid) {
			PlaceHolderDEAndroid.SetActive(true);
			if(PlaceHolderIDDEAndroid != null && PlaceHolderIDDEAndroid != string.Empty){
				BannerIndex = PlaceHolderIDDEAndroid;
			}
		} else if (PlaceHolderAndroid) {
			PlaceHolderAndroid.SetActive(true);
			if(PlaceHolderIDAndroid != null && PlaceHolderIDAndroid != string.Empty){
				BannerIndex = PlaceHolderIDAndroid;
			}
		}
		
		if(LoadingObject){
			LoadingObject.SetActive(false);
		}
	}

	private IEnumerator DownloadImage(string url)
	{
		// The file name from the URL path is the cache key, so two URLs ending in the same name
		// share one cached image.
		Uri uri = new Uri (url); string filename = Path.GetFileName (uri.LocalPath);
		if (!File.Exists (Application.persistentDataPath + "/" + filename)) {
			// Start a download of the given URL
			imageDownload = new WWW (url);
			
			// Wait for download to complete
			yield return imageDownload;

			// A response containing <HTML> is rejected, as with the banner list. A valid texture
			// is saved as a PNG before it is marked ready.
			if (String.IsNullOrEmpty (imageDownload.error) && !imageDownload.text.ToUpper ().Contains ("<HTML>")) {
				BannerImage = imageDownload.texture;
				byte[] bytes = imageDownload.texture.EncodeToPNG ();
				File.WriteAllBytes (Application.persistentDataPath + "/" + filename, bytes);
				bannerReady = true;
			} else {
				DisplayPlaceholder();
			}
		} else {
			imageDownload = new WWW ("file://" + Application.persistentDataPath + "/" + filename);
			yield return imageDownload;
			BannerImage = imageDownload.texture;
			bannerReady = true;
		}
	}
}
