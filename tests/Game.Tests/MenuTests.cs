using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The start menu: its buttons as the host presses them, then the menu animation's event.
public class MenuTests : GameTest
{
	static void StartMenu()
	{
		Scenes.Start();
		Engine.RunSeconds(12f);
		Assert.Equal("IntroSequence", SequenceManager.CurrentTarget);
	}

	static void Choose(string button)
	{
		Assert.True(Program.Press(button), button);
		Engine.Step();
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(8f);
	}

	[Fact]
	public void NewGameReachesLevelOneWithACleanState()
	{
		StartMenu();
		Assert.False(GameObject.Find("Load").GetComponent<Button>().enabled);
		Calls.SetFlag("oldRunFlag", true);
		Choose("StartGame");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("Scene loaded: 40 Loading", Engine.Log);
		Assert.False(Flag("oldRunFlag"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ContinueGamePossible"));
		AssertNoErrors();
	}

	// With a game in progress a new game asks first: "no" goes back to the menu with the game kept,
	// "yes" lets the menu animation go on to the new game.
	[Fact]
	public void NewGameOverAGameInProgressAsksFirst()
	{
		PlayerPrefs.SetInt("currentLevel", 7);
		PlayerPrefs.SetInt("ContinueGamePossible", 1);
		StartMenu();
		Assert.True(Program.Press("StartGame"));
		Engine.Step();
		Assert.Equal(0f, Time.timeScale);
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(2f);
		Assert.NotNull(GameObject.Find("WarningNoNewGame"));
		Assert.True(Program.Press("WarningNoNewGame"));
		Engine.RunSeconds(2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("WarningNoNewGame"));
		Assert.True(GameObject.Find("Continue").GetComponent<Button>().enabled);
		Assert.True(Program.Press("StartGame"));
		Engine.Step();
		Assert.True(Program.Press("WarningNewGame"));
		Program.Send("IntroSequence", "TriggerPrimedTransition", null);
		Engine.RunSeconds(8f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		AssertNoErrors();
	}

	[Fact]
	public void ContinueReturnsToTheSavedLevel()
	{
		PlayerPrefs.SetInt("currentLevel", 7);
		PlayerPrefs.SetInt("ContinueGamePossible", 1);
		StartMenu();
		Choose("Continue");
		Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
		AssertNoErrors();
	}

	[Fact]
	public void EscapeOnTheBareStartMenuSavesAndQuits()
	{
		StartMenu();
		PlayerPrefs.SetInt("VolumeMusic", 4);
		Engine.Key(KeyCode.Escape);
		Engine.RunSeconds(3f);
		Assert.True(Engine.QuitRequested);
		Engine.PersistentDataPath = SaveFolder; // PlayerPrefs read back from the saved file
		Assert.Equal(4, PlayerPrefs.GetInt("VolumeMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("crashedApp"));
	}
}
