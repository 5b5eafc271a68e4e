/*
 * Boots the game to check the start menu. It also checks that a resumed save's A/B group, rather
 * than a fresh pick, is what GetAorB returns.
 */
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
	public void TheABGroupIsChosenOnceAndKeptAcrossARestart()
	{
		using (GameRun game = new GameRun())
		{
			// The group returned must already be the saved one.
			int group = (int)game.Call("PlayerProgress", "GetAorB");
			Assert.Equal(group.ToString(), game.Saved("AorB"));

			// Whatever the clock picks on the next start, the saved group stands.
			using (GameRun again = game.Resume("AorB", 1 - group))
			{
				Assert.Equal(1 - group, (int)again.Call("PlayerProgress", "GetAorB"));
			}
		}
	}
}
