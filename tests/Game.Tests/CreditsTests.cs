/*
 * Drives the ending credits through real scene changes. A saved game is continued from the start
 * menu into crater scene 33, with the crater and credits scene 41 registered by hand. Tests then
 * time the whole run: the credits scene, its scroll, the return to the crater and the fall back to
 * the start menu via scene 42. Other tests cover leaving early with the back button and opening
 * the credits from the Extras menu, which closes back to that menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The ending and the credits.
public class CreditsTests : GameTest
{
	// A saved game at the volcano crater, continued from the start menu; the credits scene 41.
	static VolcanoCraterBG Crater()
	{
		// currentLevel 33 together with ContinueGamePossible 1 makes Continue lead to the crater.
		PlayerPrefs.SetInt("currentLevel", 33);
		PlayerPrefs.SetInt("ContinueGamePossible", 1);
		Scenes.Start();
		Engine.RegisterScene(33, "Room 33", () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<VolcanoCraterBG>(new Vector3(0f, -3f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -3f, 22f), new Vector2(10f, 2f));
		});
		Engine.RegisterScene(41, "Credits", () =>
		{
			Room.Camera();
			GameObject go = new GameObject("CreditsLoader", typeof(CreditsLoader));
			go.tag = "BackgroundTag";
			go.GetComponent<CreditsLoader>().NellyPrefab = Room.Nelly();
		});
		Engine.RunSeconds(12f);
		// Press returns whether the button was found and pressed.
		Assert.True(Program.Press("Continue"));
		Engine.Step();
		// After Continue, the intro sequence is told to run its primed transition, and only then
		// does the level load.
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(12f);
		Assert.Equal(33, SceneManager.GetActiveScene().buildIndex);
		return GameObject.Find("Background").GetComponent<VolcanoCraterBG>();
	}

	[Fact]
	public void TheCreditsAfterTheEndingReturnToTheCraterAndEndAtTheStartMenu()
	{
		Crater().ShowCredits();
		Engine.RunSeconds(8f);
		Assert.Equal(41, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(GameObject.Find("CreditsOverlayFromVolcano"));
		// Reaching the credits records seenCredits as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("seenCredits"));
		Engine.RunSeconds(17f + 205f); // the wait, then the scroll's time
		Assert.Equal(41, SceneManager.GetActiveScene().buildIndex);
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 33, 15f);
		Assert.Equal(33, SceneManager.GetActiveScene().buildIndex);
		Engine.RunSeconds(30f);
		// Thirty seconds after returning to the crater, the game is back at scene 0 through scene
		// 42.
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("Scene loaded: 42 IntroLoader", Engine.Log);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
		// After the credits have run, Continue is disabled on the start menu.
		Assert.False(GameObject.Find("Continue").GetComponent<Button>().enabled);
		AssertNoErrors();
	}

	// The close button shows the back button, which leaves the credits for the crater at once.
	[Fact]
	public void TheBackButtonLeavesTheEndCreditsEarly()
	{
		Crater().ShowCredits();
		// This is eight seconds to reach the credits, the 17-second wait, and one second of
		// scrolling.
		Engine.RunSeconds(8f + 18f);
		Assert.True(Program.Press("Closer"));
		Engine.Step();
		Assert.True(Program.Press("backButton"));
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 33, 10f);
		Assert.Equal(33, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void TheCreditsFromTheExtrasMenuCloseBackToTheMenu()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		Assert.True(Program.Press("Extras"));
		Engine.Step();
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(1f);
		Assert.True(Program.Press("ExtrasCredits"));
		Engine.RunSeconds(1f);
		// Extras credits replace the Extras overlay, and the close button is not shown yet.
		Assert.Null(GameObject.Find("ExtrasMenuOverlay"));
		Assert.Null(GameObject.Find("Closer"));
		Engine.RunSeconds(17f);
		Transform credits = GameObject.Find("Credits").transform;
		// Scrolling is shown by the credits' y rising over one second after the 17-second wait.
		float y = credits.position.y;
		Engine.RunSeconds(1f);
		Assert.True(credits.position.y > y);
		Assert.True(Program.Press("Closer"));
		Engine.Step();
		Assert.True(Program.Press("backButton"));
		Engine.RunSeconds(1f);
		// Going back from the Extras credits removes the credits overlay and restores the Extras
		// one.
		Assert.Null(GameObject.Find("CreditsOverlay"));
		Assert.NotNull(GameObject.Find("ExtrasMenuOverlay"));
		AssertNoErrors();
	}
}
