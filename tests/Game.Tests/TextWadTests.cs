using System.Collections.Generic;
using Xunit;

public class TextWadTests
{
	[Fact]
	public void AWadReadsBackItsTextsAndRefusesABadChecksum()
	{
		var texts = new Dictionary<string, string> { { "WBWS_Text", "langageheadingsMess\tENGLISH\t1\nplayMess\tPlay" }, { "config", "MaxRegenTokens\t5" } };
		var output = Toolbox.TextWad.CreateWad(texts);

		var read = Toolbox.TextWad.ParseWad(output.wad);
		Assert.Equal(output.version, read["version"]);
		Assert.Equal("2", read["count"]);
		Assert.Equal(texts["WBWS_Text"], read["WBWS_Text"]);
		Assert.Equal("MaxRegenTokens\t5", read["config"]);

		Assert.Null(Toolbox.TextWad.ParseWad(output.wad.Replace("MaxRegenTokens\t5", "MaxRegenTokens\t9")));
	}
}
