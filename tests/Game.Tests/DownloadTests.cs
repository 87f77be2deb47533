using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The splash, the promo banner and the news star ask the network; here they fail, or read feeds
// served from files under Data/Web.
public class DownloadTests : GameTest
{
	readonly List<string> asked = new List<string>();

	// Downloads are read from Data/Web/<file name>; every address asked is noted.
	void ServeFeeds()
	{
		WWW.Redirect = url =>
		{
			asked.Add(url);
			// Only the last path segment is kept, so an address ending in "/news.plist" reads
			// Data/Web/news.plist and any query is dropped.
			return Path.Combine(AppContext.BaseDirectory, "Data", "Web", Path.GetFileName(new Uri(url).LocalPath));
		};
	}

	// The start after the logos, on the start menu.
	static void StartToTheMenu()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
	}

	static bool StarShows() { return GameObject.Find("NewsStar").GetComponent<SpriteRenderer>().enabled; }
	static Image Banner() { return GameObject.Find("PromoBanner").GetComponent<Image>(); }

	[Fact]
	public void WithNoNetworkTheGameStartsAfterTheLogosWithNoSplashBannerOrStar()
	{
		// Nothing creates this file, so every download fails the way a file read does.
		WWW.Redirect = url => { asked.Add(url); return Path.Combine(SaveFolder, "no network"); };
		PlayerPrefs.SetInt("SplashCheckedBefore", 3);
		StartToTheMenu();
		// The HexEntry scene must load exactly once.
		Assert.Single(Engine.Log, "Scene loaded: 43 HexEntry");
		Assert.Contains(asked, url => url.EndsWith("SplashAndroid.plist"));
		Assert.Contains(asked, url => url.EndsWith("CrossPromo.plist"));
		Assert.Contains(asked, url => url.EndsWith("news.plist"));
		Assert.False(StarShows());
		Assert.Null(Banner().overrideSprite);
		AssertNoErrors();
	}

	[Fact]
	public void ANewSplashFromTheFeedShowsAndItsButtonOpensTheStoreThenTheGameGoesOn()
	{
		ServeFeeds();
		PlayerPrefs.SetInt("SplashCheckedBefore", 3);
		Scenes.Start();
		Engine.RunSeconds(12f);
		Assert.NotNull(GameObject.Find("SplashButton").GetComponent<Image>().overrideSprite);
		Assert.Equal(1, PlayerPrefs.GetInt("SplashCheckedBefore"));
		Assert.True(Program.Press("SplashButton"));
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=100000005" }, Engine.OpenedUrls);
		Engine.RunSeconds(2f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		AssertNoErrors();
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(7, false)]
	public void TheStarShowsOnlyForNewsNewerThanTheSavedCounter(int savedCounter, bool shows)
	{
		ServeFeeds();
		PlayerPrefs.SetInt("SplashCheckedBefore", 2);
		PlayerPrefs.SetInt("PreviousNewsCounter", savedCounter);
		StartToTheMenu();
		Assert.Contains("http://www.publisher-uk.example/android_Info.en/news.plist", asked);
		Assert.Equal(shows, StarShows());
		// A saved counter of 3 shows the star and 7 does not; CurrentNewsCounter is expected to be
		// 5 only when the star shows.
		Assert.Equal(shows ? 5 : 0, PlayerPrefs.GetInt("CurrentNewsCounter"));
	}

	// The feed has two English banners; each start menu shows the one not shown last.
	[Fact]
	public void ACachedBannerImageIsUsedWithoutAskingForIt()
	{
		ServeFeeds();
		// Both banner images are written before the start, so a 320-pixel-wide texture proves the
		// cached copy was used.
		Directory.CreateDirectory(SaveFolder);
		foreach (string name in new[] { "banner_en.png", "banner_en2.png" })
			File.WriteAllBytes(Path.Combine(SaveFolder, name), new Texture2D(320, 50).EncodeToPNG());
		StartToTheMenu();
		Assert.Equal(320, Banner().overrideSprite.texture.width);
		Assert.DoesNotContain(asked, url => url.EndsWith(".png"));
		Assert.False(GameObject.Find("PromoBanner").transform.Find("BannerLoading").gameObject.activeSelf);
		Banner().GetComponent<Button>().onClick.Invoke();
		// Either banner's link passes, since the one shown depends on which was shown last.
		Assert.Matches("10000000[13]$", Engine.OpenedUrls[0]);
	}
}
