using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The serial screen refuses what is not a serial; no valid serial is made here.
public class SerialTests : GameTest
{
	const string WrongSerial = "123456A-BCDEF01-23456789";

	// The logo scene, with its serial screen shown as the preloader shows it where a serial is asked for.
	static GameObject SerialScreen()
	{
		Scenes.Start();
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 43, 5f);
		GameObject screen = Object.FindObjectOfType<PreloaderScript>().serialEntry;
		screen.SetActive(true);
		Engine.Step();
		return screen;
	}

	static void Refused(GameObject screen)
	{
		Assert.True(Program.Press("Continue"));
		Engine.RunFrames(2);
		Assert.False(PlayerPrefs.HasKey("cpw"));
		Assert.Equal(43, SceneManager.GetActiveScene().buildIndex);
		Assert.True(screen.activeInHierarchy);
	}

	[Fact]
	public void AnEmptySerialAndATypedWrongOneAreRefused()
	{
		GameObject screen = SerialScreen();
		Refused(screen);
		screen.GetComponentsInChildren<InputField>()[0].text = WrongSerial;
		Engine.Step();
		Assert.Equal(new[] { "123456A-", "BCDEF01-", "23456789" }, screen.GetComponentsInChildren<InputField>().Select(f => f.text));
		Refused(screen);
		AssertNoErrors();
	}
}
