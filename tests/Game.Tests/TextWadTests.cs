/*
 * Round-trips three texts through CreateWad and ParseWad, checks the version, the count and each
 * text, then checks that an altered wad parses to null.
 */
using System.Collections.Generic;
using Xunit;

public class TextWadTests
{
	[Fact]
	public void AWadReadsBackItsTextsAndRefusesABadChecksum()
	{
		// An empty text keeps its place: the texts after it still read back.
		var texts = new Dictionary<string, string> { { "WBWS_Text", "langageheadingsMess\tENGLISH\t1\nplayMess\tPlay" }, { "empty", "" }, { "config", "MaxRegenTokens\t5" } };
		var output = Toolbox.TextWad.CreateWad(texts);

		var read = Toolbox.TextWad.ParseWad(output.wad);
		Assert.Equal(output.version, read["version"]);
		// The count comes back as a string and includes the empty entry.
		Assert.Equal("3", read["count"]);
		Assert.Equal(texts["WBWS_Text"], read["WBWS_Text"]);
		Assert.Equal("", read["empty"]);
		Assert.Equal("MaxRegenTokens\t5", read["config"]);

		// Changing a single digit, with the length unchanged, is enough to make ParseWad return
		// null.
		Assert.Null(Toolbox.TextWad.ParseWad(output.wad.Replace("MaxRegenTokens\t5", "MaxRegenTokens\t9")));
	}
}
