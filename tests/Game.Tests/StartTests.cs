using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsAndShowsTheStartMenuWithItsPlayButton()
	{
		using (GameRun game = new GameRun())
		{
			string screen = game.Screen();
			Assert.Contains("-- screen: start menu", screen);
			Assert.Contains("mainmenubutton", screen);
			Assert.Contains("\"Play\"", screen);
		}
	}

	[Fact]
	public void PlayShowsTheMapWithTheFirstLevelButton()
	{
		using (GameRun game = new GameRun())
		{
			game.Tap("mainmenubutton");
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Assert.Contains("selectbutton#1", screen);
		}
	}
}
