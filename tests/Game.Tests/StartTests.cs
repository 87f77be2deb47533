using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FreshStartReachesTheStartMenuThroughHexEntry()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		Assert.True(Engine.Log.Contains("Scene loaded: 43 HexEntry"), string.Join("\n", Engine.Log));
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
		Assert.False(GameObject.Find("Continue").GetComponent<Button>().enabled);
		Assert.False(GameObject.Find("Load").GetComponent<Button>().enabled);
		Assert.True(GameObject.Find("StartGame").GetComponent<Button>().enabled);
		AssertNoErrors();
	}

	// HexEntry is entered once per process (LoadingSceneScript.seenHex); scene 0 loaded again in
	// the same run, as the return to the start menu does, goes straight to the menu.
	[Fact]
	public void SceneZeroAgainGoesStraightToTheStartMenu()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		PlayerPrefs.SetInt("goToStartMenu", 1);
		PersistentScript.LoadTheLevel(0);
		Engine.RunSeconds(2f);
		Assert.Single(Engine.Log, "Scene loaded: 43 HexEntry");
		Assert.Equal(2, Engine.Log.Count(l => l == "Scene loaded: 0 00 LoadingScene") - 1);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
	}
}
