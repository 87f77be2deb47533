using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Room;

// A talk with the card dealer (dHombre_root, rows 1880-1889 of the test table): chunk 0 greets,
// topic 1 sets askedGame and turns itself off, topic 2 has a line shown only with askedGame,
// topic 3 starts the card game, topic 4 ends the talk.
public class DialogueTests : GameTest
{
	readonly List<string> said = new List<string>();
	string talker, lastBubble = "";

	void WalkOfShame()
	{
		MinigameTests.WalkOfShame();
		GameObject.FindWithTag("PersistentTag").GetComponent<BackgroundEventsClass>().Dialogue += d => { if (d.Talking) talker = d.Name; };
	}

	static void Talk() { Interact(MinigameTests.HombreAt); }

	// Lets the game run until choices show or the talk ends, noting each new line in the bubble with
	// the speaker the talk event named.
	void Run(float seconds)
	{
		for (float t = 0; t < seconds && (t < 1f || Choices().Length == 0 && Gui.theMode != Gui.activeMode.Nothing); t += 1f / 60f)
		{
			Engine.Step();
			string bubble = Bubble();
			if (bubble != lastBubble && bubble != "") said.Add(talker + ": " + bubble);
			lastBubble = bubble;
		}
	}

	void Pick(string text)
	{
		Choose(text);
		said.Clear();
		Run(20f);
	}

	[Fact]
	public void ATalkPlaysItsLinesOffersTopicsRunsCommandsAndEnds()
	{
		WalkOfShame();
		Talk();
		Run(20f);
		Assert.Equal(new[] { "Hombre: Roll up, find the lady.", "Nelly: Hello, card man." }, said);
		Assert.Equal(new[] { "How does it work?", "Any tips?", "Let's play.", "Goodbye." }, Choices());

		Pick("Any tips?");
		Assert.Equal(new[] { "Nelly: Any tips?", "Hombre: That is all." }, said);
		Pick("How does it work?");
		Assert.Equal(new[] { "Nelly: How does it work?", "Hombre: Watch the red queen." }, said);
		Assert.True(Flag("askedGame"));
		Assert.True(Flag("heardRules"));
		Assert.Equal(new[] { "Any tips?", "Let's play.", "Goodbye." }, Choices());
		Pick("Any tips?");
		Assert.Equal(new[] { "Nelly: Any tips?", "Hombre: Keep your eyes open.", "Hombre: That is all." }, said);
		Assert.False(Flag("dHombre_root"));
		Pick("Goodbye.");
		Assert.Equal(new[] { "Nelly: Goodbye." }, said);
		Assert.Empty(Choices());
		Assert.True(Flag("dHombre_root"));
		AssertNoErrors();

		said.Clear();
		Talk();
		Run(20f);
		Assert.Equal(new[] { "Hombre: Roll up, find the lady.", "Nelly: Hello, card man." }, said);
		Assert.Equal(new[] { "Any tips?", "Let's play.", "Goodbye." }, Choices());
	}

	[Fact]
	public void EnterSkipsTheLineShown()
	{
		WalkOfShame();
		Talk();
		RunUntil(() => Bubble() == "Roll up, find the lady.", 5f);
		Engine.RunSeconds(0.3f);
		Engine.Key(KeyCode.Return);
		Engine.RunSeconds(0.2f);
		Assert.Equal("Hello, card man.", Bubble());
	}

	[Fact]
	public void ALineWithAReverbSetsItOnNellyUntilTheTalkEnds()
	{
		WalkOfShame();
		AudioReverbFilter filter = GameObject.Find("Nelly").AddComponent<AudioReverbFilter>();
		Talk();
		RunUntil(() => Bubble() == "Hello, card man.", 10f);
		Assert.Equal(AudioReverbPreset.Bathroom, filter.reverbPreset);
		Run(20f);
		Pick("Goodbye.");
		Assert.Equal(AudioReverbPreset.Off, filter.reverbPreset);
	}

	// Name(a), execute.Name (a) and execute.Name(a), obj.Name(a) (the object goes first), Name(a, b)
	// and a bare Name.
	[Fact]
	public void EachCommandFormReachesItsRoutineWithItsArgument()
	{
		WalkOfShame();
		AGSParser parser = GameObject.FindWithTag("PersistentTag").GetComponent<AGSParser>();
		GameObject nelly = GameObject.Find("Nelly");
		Vector3 nellyWas = nelly.transform.position;
		parser.ParseCommand("SetTrue(metDealer)");
		parser.ParseCommand("execute.SetTrue (sawCards)");
		parser.ParseCommand("execute.SetTrue(sawOdds)");
		parser.ParseCommand("cNelly.MakeInvisible(Crate)");
		parser.ParseCommand("WalkTo(500, 400)");
		parser.ParseCommand("EnableMap");
		Engine.RunSeconds(4f);
		Assert.True(Flag("metDealer"));
		Assert.True(Flag("sawCards"));
		Assert.True(Flag("sawOdds"));
		Assert.False(GameObject.Find("Crate").GetComponent<MoveObject>().GetVisible());
		Assert.True(Vector3.Distance(nellyWas, nelly.transform.position) > 1f, nelly.transform.position.ToString());
		Assert.True(Flag("gotMap"));
		AssertNoErrors();
	}
}
