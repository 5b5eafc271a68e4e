/*
 * Gives ConfigHandler.Init a small tab-separated text and checks the lookups. A CRLF ending still
 * yields 5, a doubled tab still yields 10, and a value that is not a number or an unknown key
 * gives 0 or the default passed in. The leading // line becomes no key.
 */
using Xunit;

public class ConfigHandlerTests
{
	[Fact]
	public void TheConfigIsReadByKey()
	{
		Supersonic.ConfigHandler.Init("// tuning\nMaxRegenTokens\t5\r\nparseLevelCheck\t\t10\nPaywall1\tlots\niTunesReviewURL.Free\thttps://example.com/review\n");

		Assert.True(Supersonic.ConfigHandler.isReady);
		Assert.Equal(5, Supersonic.ConfigHandler.GetInt("MaxRegenTokens"));
		Assert.Equal(10, Supersonic.ConfigHandler.GetInt("parseLevelCheck"));
		Assert.Equal(0, Supersonic.ConfigHandler.GetInt("Paywall1"));
		Assert.Equal(0, Supersonic.ConfigHandler.GetInt("TapjoyOn"));
		Assert.Equal(1, Supersonic.ConfigHandler.GetInt("iOSRateThisApp", 1));
		Assert.Equal("https://example.com/review", Supersonic.ConfigHandler.GetString("iTunesReviewURL.Free"));
		Assert.Null(Supersonic.ConfigHandler.GetString("// tuning"));
	}
}
