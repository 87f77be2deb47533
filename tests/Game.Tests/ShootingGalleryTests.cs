using System.Linq;
using UnityEngine;
using Xunit;
using static Room;

// The shooting gallery in the chamber of horrors.
public class ShootingGalleryTests : GameTest
{
	static readonly Vector3 GalleryAt = new Vector3(-2f, -1f, 21.5f);

	// A figure that flips up to be shot: hidden, lying down and out of reach until the game shows it.
	static void Figure(string name, Vector3 at, System.Type script, Transform mg)
	{
		GameObject go = Part(name, at, typeof(BoxCollider), script);
		go.tag = "TappableTag";
		go.GetComponent<BoxCollider>().size = new Vector3(1f, 1.5f, 0.1f);
		go.GetComponent<BoxCollider>().enabled = false;
		go.GetComponent<SpriteRenderer>().enabled = false;
		go.transform.rotation = Quaternion.Euler(75, 0, 0);
		go.transform.SetParent(mg);
	}

	// The room with the gallery's counter, and the gallery ("MG", its backdrop) above the view with
	// its figures, bullet marks, spare bullets and scores (placed where they show once it slides down).
	void ChamberOfHorrors()
	{
		Room.Load(31, () =>
		{
			Room.Camera(typeof(FunAnimator));
			Room.Background<ChamberOfHorrorsBG>(new Vector3(0f, -4f, 21.99f));
			Room.Walkway("Floor", new Vector3(0f, -4.5f, 22f), new Vector2(16f, 2f));
			Room.Hotspot<COHShootingGallery>("Shooting Gallery", GalleryAt, new Vector2(2f, 1f));
			Room.Hotspot<ObjectInteractive>("Naranja", new Vector3(3f, 0f, 21.5f), new Vector2(1f, 2f));
			GameObject mg = Part("MG", new Vector3(0f, 0f, 21.5f), typeof(BoxCollider), typeof(MGScript));
			mg.tag = "TappableTag";
			mg.GetComponent<BoxCollider>().size = new Vector3(16f, 8f, 0.1f);
			for (int i = 1; i <= 8; i++)
			{
				Figure("Target" + i, new Vector3(-8f + 1.8f * i, 1f, 21.3f), typeof(HitScript), mg.transform);
				Figure("Innocent" + i, new Vector3(-8f + 1.8f * i, 1f, 21.3f), typeof(FailScript), mg.transform);
			}
			for (int i = 1; i <= 12; i++)
			{
				Part("Bullet" + i, new Vector3(0f, 0f, 21.2f)).GetComponent<SpriteRenderer>().enabled = false;
				Part("bullet_" + i, new Vector3(-6f + i * 0.3f, -3f, 21.4f)).transform.SetParent(mg.transform);
				Part("score_" + i, new Vector3(6f, -3f, 21.4f)).transform.SetParent(mg.transform);
			}
			mg.transform.position = new Vector3(0f, 15f, 21.5f);
		});
		Engine.RunSeconds(8f);
	}

	// The gallery's interact walks Nelly to the counter, slides the gallery in, and the game runs.
	ChamberOfHorrorsBG StartTheGallery()
	{
		Interact(GalleryAt);
		ChamberOfHorrorsBG gallery = GameObject.Find("Background").GetComponent<ChamberOfHorrorsBG>();
		RunUntil(() => gallery.gameRunning, 15f);
		Assert.True(gallery.gameRunning);
		Assert.Equal(0f, GameObject.Find("MG").transform.position.y, 2);
		return gallery;
	}

	// Waits for a figure of that kind to stand up, and shoots it.
	static void Shoot(string kind)
	{
		GameObject figure = null;
		RunUntil(() => (figure = Standing(kind)) != null, 20f);
		Assert.NotNull(figure);
		Tap(figure.transform.position);
		Engine.RunSeconds(0.8f);
	}

	static GameObject Standing(string kind)
	{
		return Enumerable.Range(1, 8).Select(i => GameObject.Find(kind + i))
			.FirstOrDefault(f => f.GetComponent<BoxCollider>().enabled && f.transform.rotation.eulerAngles.x < 1f);
	}

	[Fact]
	public void TwelveHitsFromTwelveShotsWin()
	{
		ChamberOfHorrors();
		ChamberOfHorrorsBG gallery = StartTheGallery();
		for (int i = 0; i < 12; i++) Shoot("Target");
		Assert.Equal(12, gallery.noOfHits);
		Engine.RunSeconds(5f);
		Assert.True(Flag("monoFear"));
		Assert.True(Flag("justSolvedHorror"));
		Assert.Equal(1, PlayerPrefs.GetInt("reportAchievement_Bang! Bang!"));
		Engine.RunSeconds(10f);
		Assert.Equal(0f, GameObject.Find("Naranja").GetComponent<SpriteRenderer>().material.color.a, 2);
		Assert.Equal(15f, GameObject.Find("MG").transform.position.y, 2);
		AssertNoErrors();
	}

	// Twelve shots with a miss among them: the round is lost once the last bullet is gone.
	void Lose(ChamberOfHorrorsBG gallery, System.Action miss)
	{
		miss();
		Assert.True(gallery.gameRunning);
		for (int i = 0; i < 11; i++) Shoot("Target");
		Assert.False(gallery.gameRunning);
		RunUntil(() => Bubble() != "", 6f);
		Assert.Equal("Not a clean round.", Bubble());
		RunUntil(() => Bubble() == "Maybe next time.", 6f);
		Assert.False(Flag("monoFear"));
	}

	[Fact]
	public void AShotAtTheBackdropLosesAfterTheLastBullet()
	{
		ChamberOfHorrors();
		ChamberOfHorrorsBG gallery = StartTheGallery();
		Lose(gallery, () => { Tap(new Vector3(0f, -2.5f, 21.5f)); Engine.RunSeconds(0.8f); });
		Assert.Equal(1, Calls.GetValueForSetting("cohMisses"));
		Assert.False(Flag("missedAtRange"));
		AssertNoErrors();
	}

	[Fact]
	public void AnInnocentShotLosesTheRoundAndTheAchievementOfALaterWin()
	{
		ChamberOfHorrors();
		Lose(StartTheGallery(), () => Shoot("Innocent"));
		Assert.True(Flag("missedAtRange"));
		Assert.Equal(1, Calls.GetValueForSetting("cohMisses"));
		Engine.RunSeconds(5f);
		StartTheGallery();
		for (int i = 0; i < 12; i++) Shoot("Target");
		Engine.RunSeconds(5f);
		Assert.True(Flag("monoFear"));
		Assert.Equal(0, PlayerPrefs.GetInt("reportAchievement_Bang! Bang!"));
		AssertNoErrors();
	}
}
