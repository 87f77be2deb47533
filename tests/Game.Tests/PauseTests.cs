/*
 * Checks the pause menu in a real room, continued from a save in scene 3. Escape must stop time
 * and switch the audio snapshot to "Paused", and clicks on the floor must not move Nelly while
 * paused. Settings open over the pause menu without a single unpaused frame. Resume restores time
 * and lets Nelly finish her walk. Quitting goes through scene 42 to the start menu, keeping
 * currentLevel so Continue works again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The pause menu in a room: Escape opens it, its buttons as the host presses them.
public class PauseTests : GameTest
{
	// A saved game in the cabin, continued from the start menu.
	static GameObject Cabin()
	{
		// A saved level of 3 with ContinueGamePossible 1 makes Continue lead to the cabin.
		PlayerPrefs.SetInt("currentLevel", 3);
		PlayerPrefs.SetInt("ContinueGamePossible", 1);
		Room.StartMenu();
		Continue();
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		return GameObject.Find("Nelly");
	}

	static void Continue()
	{
		Assert.True(Program.Press("Continue"));
		Engine.Step();
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(12f);
	}

	/// <summary>
	/// Reads the active audio snapshot's name from the persistent object's mixer.
	/// </summary>
	static string Snapshot() { return GameObject.FindGameObjectWithTag("PersistentTag").GetComponent<PersistentScript>().Mastermixer.CurrentSnapshot.name; }

	[Fact]
	public void EscapeInARoomPausesUntilThePauseMenuCloses()
	{
		GameObject nelly = Cabin();
		Vector3 target = new Vector3(4f, -3f, 22f);
		// The click starts Nelly walking, and Escape comes half a second later, partway through
		// her walk.
		Engine.Click(Room.Screen(target));
		Engine.RunSeconds(0.5f);
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(0.5f);
		Assert.NotNull(GameObject.Find("PauseMenuOverlay"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Paused", Snapshot());
		Vector3 paused = nelly.transform.position;
		Assert.True(paused.x > -2.5f, paused.ToString());
		// A floor click while paused must leave her exactly where she stopped.
		Engine.Click(Room.Screen(new Vector3(-4f, -3f, 22f)));
		Engine.RunSeconds(2f);
		Assert.Equal(paused, nelly.transform.position);
		// Its Settings open over it, the game staying paused on every frame of the switch, and
		// Escape goes back to it.
		Assert.True(Program.Press("Settings"));
		// Each of 30 single frames is checked, so even one frame of running time during the switch
		// fails the test.
		for (int frame = 0; frame < 30; frame++)
		{
			Engine.Step();
			Assert.Equal(0f, Time.timeScale);
		}
		Assert.NotNull(GameObject.Find("SettingsMenuOverlay"));
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(0.5f);
		Assert.Null(GameObject.Find("SettingsMenuOverlay"));
		Assert.NotNull(GameObject.Find("PauseMenuOverlay"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Program.Press("Resume"));
		Engine.RunSeconds(0.5f);
		Assert.Null(GameObject.Find("PauseMenuOverlay"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Unpaused", Snapshot());
		Engine.RunSeconds(5f);
		// After resuming, the interrupted walk completes to within 0.3 of the clicked point.
		Assert.True(Vector2.Distance(nelly.transform.position, target) < 0.3f, nelly.transform.position.ToString());
		AssertNoErrors();
	}

	[Fact]
	public void QuitToTheStartMenuGoesThrough42AndContinueResumesTheRoom()
	{
		Cabin();
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(0.5f);
		Assert.True(Program.Press("QuitToStartMenu"));
		Engine.RunSeconds(8f);
		Assert.Contains("Scene loaded: 42 IntroLoader", Engine.Log);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
		// Unlike after the credits, Continue stays enabled here, and currentLevel is still 3.
		Assert.True(GameObject.Find("Continue").GetComponent<Button>().enabled);
		Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
		Continue();
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1f, Time.timeScale);
		AssertNoErrors();
	}
}
