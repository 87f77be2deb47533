/*
 * Shows a news star when a downloaded feed reports more news items than the stored counter. Start
 * hides the sprite and, once the splash counter is at least 2, runs checkNews. checkNews fetches
 * the news URL only over a local-area connection and parses the count. It schedules EnableNewsStar
 * 1.5 seconds later when the count is non-zero and differs from the stored counter. EnableNewsStar
 * then stores the count and shows and animates the star.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class NewsStarScript : MonoBehaviour {

	public Text numberOfNewItems;

	private bool iOS;
	private bool wrt;
	private bool android;
	private int newsItems;

	// Use this for initialization
	void Start () {
		if(!PersistentScript.NewsPlatform){
			gameObject.SetActive(false);
		}
		else{
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			int i = PlayerPrefs.GetInt("SplashCheckedBefore", 0);
			if(i >= 2){
				StartCoroutine(checkNews());
			}
		}
	}

	private IEnumerator checkNews()
	{
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
			string newsURL = PersistentScript.GetNewsURL();
			if(!string.IsNullOrEmpty(newsURL)){
				WWW www = new WWW (newsURL);
				yield return www;

				if (string.IsNullOrEmpty (www.error) && !www.text.ToUpper ().Contains ("<HTML>")) {
					bool correctTag = false;
					bool correctNumber = false;
					try {
						MemoryStream mStrm = new MemoryStream (Encoding.UTF8.GetBytes (www.text));
						XmlTextReader reader = new XmlTextReader (mStrm);
						reader.XmlResolver = null;

						// A text node equal to one of the four news keys sets correctNumber. The
						// next integer or string element sets correctTag, and the text after it is
						// parsed. For example, news-ios followed by <integer>7</integer> sets
						// newsItems to 7. A later matching key overwrites an earlier one.
						while (reader.Read ()) {
							switch (reader.NodeType) {
							case XmlNodeType.Element:
								if(correctNumber){
									if(reader.Name.Equals("integer") || reader.Name.Equals("string")){
										correctTag = true;
										correctNumber = false;
									}
								}
								break;
							case XmlNodeType.Text:
								if(correctTag){
									newsItems = int.Parse(reader.Value);
									correctTag = false;
								}
								else if(reader.Value.Equals("news-ios") || reader.Value.Equals("news-android") 
									|| reader.Value.Equals("news-macos") || reader.Value.Equals("news-windows")){
									correctNumber = true;
								}
								break;
							}
						}
						reader.Close ();
					}
					catch {
						Debug.Log ("no Internet 2");
					}
				}

				int previousNewsItems = PersistentScript.GetPreviousNewsCounter();
				if(newsItems != 0 && newsItems != previousNewsItems){
					Invoke("EnableNewsStar", 1.5f);
				}
			}

		}
	}

	public void EnableNewsStar(){
		int i = PersistentScript.GetPreviousNewsCounter();
		// Only an increase shows the star. A lower count, such as 2 against a stored 4, is still
		// scheduled but does nothing here.
		if(newsItems - i > 0){
			PersistentScript.SetCurrentNewsCounter(newsItems);
			
			FunAnimator f = gameObject.GetComponent<FunAnimator>();
			if(f){
				f.RepeatRepeatMove();
			}
			gameObject.GetComponent<SpriteRenderer>().enabled = true;
		}
	}
}
