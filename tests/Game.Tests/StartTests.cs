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
}
