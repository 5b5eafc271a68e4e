/*
 * Drives several engine-side pieces directly on the Engine rather than through GameRun: the
 * ParseHelper player store, a GoogleV2IAP purchase and TextureAtlas parsing. Tests that need
 * frames reset the Engine first. RunUntil pumps frames until an asynchronous callback has filled
 * its variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class StandInJobsTests
{
	// Runs frames until the condition holds; Parse answers reach ParseHelper's coroutines through
	// task continuations on the thread pool, so this also gives them a moment of real time.
	static void RunUntil(Func<bool> done)
	{
		// Polling is capped at ten seconds of wall-clock time. The final assert then reports a
		// timeout instead of letting a null result fail later.
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
		{
			Engine.RunFrames(1, 1f / 30f);
			Thread.Sleep(1);
		}
		Assert.True(done(), "timed out");
	}

	[Fact]
	public void ParseHelperRegistersAPlayerAndFindsItByFacebookId()
	{
		string folder = Path.Combine(Path.GetTempPath(), "parse-test-" + Guid.NewGuid().ToString("N"));
		// PARSE_DATA_PATH points the store at a fresh temp folder. The finally block clears the
		// variable and deletes the folder, so no other test sees this data.
		Environment.SetEnvironmentVariable("PARSE_DATA_PATH", folder);
		try
		{
			Engine.Reset();
			ParseHelper.Player.Register();

			ParseHelper.Player added = null;
			ParseHelper.Utils.AddNewPlayerToDatabase("fb-42", (ok, player) => added = player);
			RunUntil(() => added != null);

			IEnumerable<ParseHelper.Player> found = null;
			// fb-7 was never added, so exactly one player must come back.
			ParseHelper.Utils.FindPlayersInDatabase(new[] { "fb-7", "fb-42" }, (ok, players) => found = players);
			RunUntil(() => found != null);

			ParseHelper.Player stored = Assert.Single(found);
			Assert.Equal("fb-42", stored.facebookId);

			// A second copy's increment adds to the stored progress rather than overwriting it.
			bool? saved = null;
			// stored and added are separate objects for one player. The increment goes through
			// stored, and only the refresh brings the 3 into added.
			ParseHelper.Utils.IncrementPlayerProgress(stored, 3, ok => saved = ok);
			RunUntil(() => saved != null);
			bool? refreshed = null;
			ParseHelper.Utils.RefreshPlayers(new[] { added }, ok => refreshed = ok);
			RunUntil(() => refreshed != null);
			Assert.Equal(3, added.progress);
		}
		finally
		{
			Environment.SetEnvironmentVariable("PARSE_DATA_PATH", null);
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void APurchaseThroughGoogleV2IAPEndsCancelledOrFailed()
	{
		Engine.Reset();
		GoogleV2IAP iap = new GameObject("IAP").AddComponent<GoogleV2IAP>();
		// Init runs and two frames pass before Purchase. Purchase must accept the request, and the
		// callback must report within two further frames.
		iap.Init(null);
		Engine.RunFrames(2, 1f / 30f);

		IAP.PurchaseResult? result = null;
		IAP.Product product = new IAP.Product();
		product.id = "drq.iap.coins";
		Assert.True(iap.Purchase(product, (r, error, transaction) => result = r));
		Engine.RunFrames(2, 1f / 30f);

		Assert.True(result == IAP.PurchaseResult.Cancelled || result == IAP.PurchaseResult.Failed, "result: " + result);
	}

	[Fact]
	public void TextureAtlasParsesAnAtlasThroughPrime31Json()
	{
		string json = "{\"meta\":{\"size\":{\"w\":256,\"h\":128}},\"frames\":{"
			+ "\"a.png\":{\"frame\":{\"x\":0,\"y\":0,\"w\":64,\"h\":32},\"rotated\":false,\"trimmed\":true,\"spriteSourceSize\":{\"x\":2,\"y\":1,\"w\":64,\"h\":32},\"sourceSize\":{\"w\":68,\"h\":34}},"
			+ "\"b.png\":{\"frame\":{\"x\":64,\"y\":32,\"w\":128,\"h\":96},\"rotated\":true,\"trimmed\":false,\"spriteSourceSize\":{\"x\":0,\"y\":0,\"w\":128,\"h\":96},\"sourceSize\":{\"w\":128,\"h\":96}}}}";

		// a.png spans x 0–64 of a width of 256, so uvMax.x = 64 / 256 = 0.25. It spans y 0–32 of a
		// height of 128, and uvMin.y = 1 - 32 / 128 = 0.75. Sub-textures keep their JSON order, so
		// index 1 is the rotated b.png.
		TextureAtlas atlas = new TextureAtlas(json);

		Assert.Equal(256, atlas.width);
		Assert.Equal(128, atlas.height);
		Assert.Equal(new[] { "a.png", "b.png" }, atlas.subTextures.Select(s => s.name));
		TextureAtlas.SubTexture a = atlas.GetSubTexture("a.png");
		Assert.True(a.trimmed);
		Assert.False(a.rotated);
		Assert.Equal(68f, a.sourceSize.x);
		Assert.Equal(0.25f, a.uvMax.x);
		Assert.Equal(0.75f, a.uvMin.y);
		Assert.True(atlas.GetSubTexture(1).rotated);
	}
}
