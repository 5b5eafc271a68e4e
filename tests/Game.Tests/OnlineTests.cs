using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Jobs 21 (Facebook and the Parse replacement) and 30 (remote data), played from the start.
/// </summary>
public class OnlineTests
{
	/// <summary>
	/// A small HTTP server on 127.0.0.1 for the length of a test: answers each path with the bytes
	/// that answer gives (null: 404) and keeps the paths asked for.
	/// </summary>
	sealed class LocalServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Func<string, byte[]> answer;
		public readonly ConcurrentQueue<string> requested = new ConcurrentQueue<string>();
		public readonly string url;

		public LocalServer(Func<string, byte[]> answer)
		{
			this.answer = answer;
			// Binding to port 0 lets the operating system choose a free port. That port is then
			// handed to HttpListener.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port;
			// HttpListener prefixes must end with a slash.
			listener.Prefixes.Add(url + "/");
			listener.Start();
			// Requests are served on the thread pool. The constructor returns once the listener
			// has started.
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					// GetContextAsync throws once Dispose stops the listener, and the catch ends
					// the loop.
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				string path = context.Request.Url.AbsolutePath;
				// The path is queued before the answer is computed, so requests that get a 404 are
				// recorded too.
				requested.Enqueue(path);
				byte[] body = answer(path);
				// The status code has to be set before any body bytes are written to the response.
				context.Response.StatusCode = body == null ? 404 : 200;
				if (body != null)
				{
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			listener.Stop();
			listener.Close();
		}
	}

	/// <summary>The progress stored for that Facebook id in the Parse folder, or null.</summary>
	static long? StoredProgress(string parseFolder, string facebookId)
	{
		string file = Path.Combine(parseFolder, "Player.json");
		if (!File.Exists(file))
		{
			return null;
		}
		// Player.json must hold a JSON array of objects, each with a string facebookId and a
		// numeric progress. A matching entry without progress throws.
		using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
		{
			foreach (JsonElement player in document.RootElement.EnumerateArray())
			{
				if (player.GetProperty("facebookId").GetString() == facebookId)
				{
					return player.GetProperty("progress").GetInt64();
				}
			}
		}
		return null;
	}

	static string UserFile(string folder, string id, string name, string pictures, string friendId, string friendName)
	{
		string file = Path.Combine(folder, name + ".json");
		// Builds the fake user's JSON by joining strings, with nothing escaped, so ids, names and
		// URLs must not contain quotes. Every user gets the same extra friend with id 999, and its
		// picture is served by the same picture server.
		File.WriteAllText(file, "{\"id\":\"" + id + "\",\"name\":\"" + name + "\",\"picture\":\"" + pictures + "/" + id + ".png\","
			+ "\"permissions\":[\"public_profile\",\"user_friends\"],\"declined\":[\"email\"],"
			+ "\"friends\":[{\"id\":\"" + friendId + "\",\"name\":\"" + friendName + "\",\"picture\":\"" + pictures + "/" + friendId + ".png\"},"
			+ "{\"id\":\"999\",\"name\":\"Cat\",\"picture\":\"" + pictures + "/999.png\"}]}");
		return file;
	}

	[Fact]
	public void FacebookLogsInAddsThePlayerGivesPillsOnceAndAFriendSeesItsPhotoAtItsLevel()
	{
		string root = Path.Combine(Path.GetTempPath(), "online-" + Guid.NewGuid().ToString("N"));
		string parse = Path.Combine(root, "parse");
		string annFolder = Path.Combine(root, "ann");
		Directory.CreateDirectory(root);
		try
		{
			// Every path gets the same three bytes, so any picture the game asks for is found.
			using (LocalServer pictures = new LocalServer(path => Encoding.ASCII.GetBytes("PNG")))
			{
				string ann = UserFile(root, "100", "Ann", pictures.url, "200", "Bob");
				string bob = UserFile(root, "200", "Bob", pictures.url, "100", "Ann");
				Dictionary<string, string> asAnn = new Dictionary<string, string> { { "PARSE_DATA_PATH", parse }, { "FACEBOOK_USER_FILE", ann } };

				// Ann has played up to level index 6, where the first connect earns the pills.
				int pills;
				using (GameRun first = new GameRun(annFolder, asAnn))
				using (GameRun game = first.Resume("Level", 6))
				{
					pills = int.Parse(game.Saved("numPowerUps0"));
					string screen = game.Screen();
					Assert.Contains("fblogo", screen);
					Assert.Contains("\"+3\"", screen);

					game.Tap("fblogo");
					// Login completes asynchronously, so Until polls until the liked flag is
					// saved.
					game.Until(() => game.Saved("likedonfacebook") == "1");
					Assert.Equal((pills + 3).ToString(), game.Saved("numPowerUps0"));
					Assert.Equal((long?)0, StoredProgress(parse, "100"));
					Assert.DoesNotContain("fblogo", game.Screen());

					// Entering the map pushes the level to Parse.
					game.Tap("mainmenubutton");
					game.Until(() => StoredProgress(parse, "100") == 6);
					game.Quit();
				}

				// Bob, a friend, finds Ann's player and sees her photo by the level 7 button.
				using (GameRun game = new GameRun(null, new Dictionary<string, string> { { "PARSE_DATA_PATH", parse }, { "FACEBOOK_USER_FILE", bob } }))
				{
					game.Tap("fblogo");
					game.Until(() => StoredProgress(parse, "200") == 0);
					game.Tap("mainmenubutton");
					game.SkipCutScene();
					// The drag scrolls the map until level 7's button and Ann's frame are on
					// screen.
					game.Do("drag 300");
					game.Until(() => game.Screen().Contains("fbframe"));
					List<Row> entries = GameRun.Rows(game.Screen());
					Row level7 = entries.Single(e => e.name.StartsWith("line1") && e.content == "\"7\"");
					Row frame = entries.Single(e => e.name == "fbframe");
					Assert.Contains(entries, e => e.name.StartsWith("selectbutton") && e.x == level7.x && e.y == frame.y);
					// Ann's stored progress 6 puts her photo beside the button labelled 7: the
					// frame sits 75 units to its right, on the same row as the select button at
					// that button's x.
					Assert.Equal(level7.x + 75, frame.x);
					Assert.Contains("/100.png", pictures.requested);
					game.Quit();
				}

				// Ann connects again: her friend Bob is found now, and no more pills are given.
				using (GameRun game = new GameRun(annFolder, asAnn))
				{
					// The count is taken before the tap, so the wait below only ends on a new
					// request for Bob's picture, which shows that this second login found him.
					int asked = pictures.requested.Count(p => p == "/200.png");
					game.Tap("fblogo");
					game.Until(() => pictures.requested.Count(p => p == "/200.png") > asked);
					// The extra second leaves time for any pill reward to be saved before the
					// count is checked as unchanged.
					game.Do("wait 1");
					Assert.Equal((pills + 3).ToString(), game.Saved("numPowerUps0"));
				}
			}
		}
		finally
		{
			Directory.Delete(root, true);
		}
	}

	[Fact]
	public void WithNoFacebookUserTheLoginFailsAndTheGameGoesOnLoggedOut()
	{
		string parse = Path.Combine(Path.GetTempPath(), "online-parse-" + Guid.NewGuid().ToString("N"));
		// The user file's folder does not exist, so the login cannot read a user.
		using (GameRun game = new GameRun(null, new Dictionary<string, string> { { "PARSE_DATA_PATH", parse }, { "FACEBOOK_USER_FILE", Path.Combine(parse, "none.json") } }))
		{
			game.Tap("fblogo");
			game.Until(() => game.printed.Contains("DID NOT LOG IN"));
			Assert.Contains("fblogo", game.Screen());
			game.Tap("mainmenubutton");
			Assert.Contains("-- screen: map", game.Screen());
			Assert.Equal("0", game.Saved("likedonfacebook"));
			// A failed login writes nothing to the Parse folder, so the folder is never created.
			Assert.False(Directory.Exists(parse));
		}
	}

	/// <summary>
	/// A wad of the bundled UI texts with the Play button's text changed (or as edit changes them).
	/// The version file holds 1: CreateWad's yymmddhhmm version is past int's range.
	/// </summary>
	static LocalServer DataBucket(out string version, Func<string, string> spoil = null, Func<string, string> edit = null)
	{
		Dictionary<string, string> texts = new Dictionary<string, string>();
		foreach (string name in new[] { "WBWS_Text", "WBWS_Text_B" })
		{
			string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt"));
			// Without edit, only the Play button's line changes. The NotEqual below fails the test
			// if a bundled text no longer has that exact line, instead of the test going on with
			// unchanged data.
			texts[name] = edit != null ? edit(text) : text.Replace("playMess\tPlay\n", "playMess\tPlay now\n");
			Assert.NotEqual(text, texts[name]);
		}
		Toolbox.TextWad.CreateWadOutput output = Toolbox.TextWad.CreateWad(texts);
		version = output.version;
		// spoil is applied after CreateWad, so a spoiled body no longer matches the checksum
		// computed for it.
		string wad = spoil == null ? output.wad : spoil(output.wad);
		return new LocalServer(path =>
		{
			// Only the version file and the wad are served; every other path gets 404.
			switch (path)
			{
				case "/data/android/texts/live/dv.txt": return Encoding.UTF8.GetBytes("1");
				case "/data/android/texts/live/texts.txt": return Encoding.UTF8.GetBytes(wad);
			}
			return null;
		});
	}

	[Fact]
	public void TheBootUsesTheDownloadedDataAndItsCacheWhenTheServerIsGone()
	{
		string version;
		string folder = Path.Combine(Path.GetTempPath(), "online-data-" + Guid.NewGuid().ToString("N"));
		try
		{
			string url;
			using (LocalServer bucket = DataBucket(out version))
			{
				url = bucket.url;
				using (GameRun game = new GameRun(folder, new Dictionary<string, string> { { "GAME_DATA_URL", url } }))
				{
					Assert.Contains("\"Play now\"", game.Screen());
					Assert.True(File.Exists(Path.Combine(folder, "texts")));

					// pause -> More -> Notices shows the data version.
					game.Tap("mainmenubutton");
					game.SkipCutScene();
					game.Tap("pausebutton", "popupbutton#6", "popupbutton#2");
					Assert.Equal("Notices", game.Find("popupTitle").text);
					// Notices shows the version CreateWad returned, not the "1" in the version
					// file.
					Assert.Equal(version, game.Find("popuptext2").text);
					game.Quit();
				}
			}

			// The server has been disposed, so its URL no longer answers. "Play now" can only come
			// from the texts cached in the folder.
			using (GameRun game = new GameRun(folder, new Dictionary<string, string> { { "GAME_DATA_URL", url } }))
			{
				Assert.Contains("\"Play now\"", game.Screen());
			}

			// A version file that is not a number (an error page) counts as a failed check.
			using (LocalServer bucket = new LocalServer(path => Encoding.UTF8.GetBytes("<html>Service unavailable</html>")))
			using (GameRun game = new GameRun(folder, new Dictionary<string, string> { { "GAME_DATA_URL", bucket.url } }))
			{
				Assert.Contains("/data/android/texts/live/dv.txt", bucket.requested);
				Assert.Contains("\"Play now\"", game.Screen());
			}
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void AWadWithAWrongChecksumIsRefusedAndTheBundledTextIsUsed()
	{
		string version;
		using (LocalServer bucket = DataBucket(out version, wad => wad.Replace("Play now", "Play NOW")))
		using (GameRun game = new GameRun(null, new Dictionary<string, string> { { "GAME_DATA_URL", bucket.url } }))
		{
			// The wad was fetched, so the bundled "Play" shows that the download was rejected, not
			// that it never ran.
			Assert.Contains("/data/android/texts/live/texts.txt", bucket.requested);
			Assert.Equal("Play", game.Find("mainmenulabel").text);
		}

		// So is a body that is no wad at all.
		using (LocalServer bucket = DataBucket(out version, wad => "<html>Service unavailable</html>"))
		using (GameRun game = new GameRun(null, new Dictionary<string, string> { { "GAME_DATA_URL", bucket.url } }))
		{
			Assert.Contains("/data/android/texts/live/texts.txt", bucket.requested);
			Assert.Equal("Play", game.Find("mainmenulabel").text);
		}
	}

	[Fact]
	public void ATextTableWithTwoLanguagesIsReadFromTheChosenLanguagesColumn()
	{
		// ENGLISH is the second column; every French cell is blank and the pause title has no English.
		string version;
		// Inserting a tab after each leading ...Mess key gives every row an empty first column:
		// "playMess\tPlay" becomes "playMess\t\tPlay". The heading row then gets its FRENCH cell,
		// and the pause row is cut to a single cell with no second column.
		Func<string, string> edit = text => Regex.Replace(text, "^(\\w+Mess)\t", "$1\t\t", RegexOptions.Multiline)
			.Replace("langageheadingsMess\t\tENGLISH", "langageheadingsMess\tFRENCH\tENGLISH")
			.Replace("pauseMess\t\tPaused\n", "pauseMess\tEn pause\n");
		using (LocalServer bucket = DataBucket(out version, null, edit))
		using (GameRun game = new GameRun(null, new Dictionary<string, string> { { "GAME_DATA_URL", bucket.url } }))
		{
			Assert.Equal("Play", game.Find("mainmenulabel").text);
			game.Tap("mainmenubutton");
			game.SkipCutScene();
			game.Tap("pauseButton");
			Assert.Equal("Store", game.Find("popuplabel#1").text);
			// With no cell in the chosen column, the pause title shows "@@@@" instead of falling
			// back to another column.
			Assert.Equal("@@@@", game.Find("popupTitle").text);
		}
	}
}
