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
}
