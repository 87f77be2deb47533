using UnityEngine;
using Xunit;

public class FileLoaderTests : GameTest
{
	[Fact]
	public void AnswersALineNumberFromTheDialogueTable()
	{
		GameObject go = Scenes.Persistent();
		Engine.Step();
		FileLoader loader = go.GetComponent<FileLoader>();
		Assert.Equal("Line one, in English.", loader.GetLineNo(1));
		Assert.Equal("Line one, in English.", FileLoader.GetLineContent(1));
	}
}
