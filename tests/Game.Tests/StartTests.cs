using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsAndShowsTheStartMenuWithItsPlayButton()
	{
		string oldPersistent = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		string persistent = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
		try
		{
			Engine.Reset();
			// As in a freshly started process, whatever another test left in the screen statics.
			Example.gameStatus = Example.START_MENU;
			Example.newGameStatus = Example.START_MENU;
			Start.Scenes.Register();
			StringWriter output = new StringWriter();

			Assert.True(Start.Commands.Boot(output), output.ToString());
			Start.Commands.Run("show", output);

			Assert.Equal(Example.START_MENU, Example.gameStatus);
			Assert.NotNull(Start.ScreenPrinter.Find("mainmenubutton"));
			Assert.Contains("mainmenubutton", output.ToString());
		}
		finally
		{
			Engine.Reset();
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", oldPersistent);
			if (Directory.Exists(persistent))
			{
				Directory.Delete(persistent, true);
			}
		}
	}
}
