using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Nui controls driven through the engine stand-in: touches go in through Engine.SetTouches and
/// CustomInput, as on the device. The atlas and font sheet are small ones written to a temporary
/// Resources folder.
/// </summary>
public class NuiTests : IDisposable
{
	const float FrameTime = 1f / 30f;

	readonly string resourcesPath;
	readonly string oldResourcesPath;
	readonly NuiControlRenderer renderer;

	public NuiTests()
	{
		resourcesPath = Path.Combine(Path.GetTempPath(), "nui-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(resourcesPath);
		File.WriteAllText(Path.Combine(resourcesPath, "NuiTestAtlas.txt"),
			"{\"meta\":{\"size\":{\"w\":512,\"h\":512}},\"frames\":{"
			+ Frame("Button_Menu_An.png", 200, 80) + ","
			+ Frame("Button_Menu_Ap.png", 200, 80) + ","
			+ Frame("SliderBack.png", 576, 40) + ","
			+ Frame("Button_Slider.png", 60, 60) + ","
			+ Frame("Button_Slider_Pr.png", 60, 60) + "}}");
		// Every glyph 40 wide, space 20, line height 72.
		string font = "lineHeight\t72\n";
		for (int c = 33; c < 127; c++)
		{
			font += "char\t" + c + "\t40\n";
		}
		File.WriteAllText(Path.Combine(resourcesPath, "NuiTestFont.txt"), font + "char\t32\t20\n");

		oldResourcesPath = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
		Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", resourcesPath);
		Engine.Reset();
		Engine.SetScreenSize(640, 960);

		new GameObject("input").AddComponent<CustomInput>();
		// As Example.Start sets it for a 2:3 screen whose camera shows 960 units from top to bottom.
		TouchBox.orthoSize = new Vector2(640f, 960f);

		renderer = new GameObject("renderer").AddComponent<NuiControlRenderer>();
		renderer.textureAtlasAsset = ScriptableObject.CreateInstance<TextureAtlasAsset>();
		renderer.textureAtlasAsset.loadFromResources = true;
		renderer.textureAtlasAsset.materialResource = "NuiTestAtlas";
		renderer.textureAtlasAsset.textAssetResource = "NuiTestAtlas";
		renderer.textureAtlasAsset.refresh();
		renderer.fontSheetAsset = ScriptableObject.CreateInstance<FontSheetAsset>();
		renderer.fontSheetAsset.loadFromResources = true;
		renderer.fontSheetAsset.materialResource = "NuiTestFont";
		renderer.fontSheetAsset.textAssetResource = "NuiTestFont";
		renderer.fontSheetAsset.refresh();
	}

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", oldResourcesPath);
		Directory.Delete(resourcesPath, true);
	}

	static string Frame(string name, int w, int h)
	{
		return "\"" + name + "\":{\"frame\":{\"x\":0,\"y\":0,\"w\":" + w + ",\"h\":" + h + "},\"rotated\":false,\"trimmed\":false,"
			+ "\"spriteSourceSize\":{\"x\":0,\"y\":0,\"w\":" + w + ",\"h\":" + h + "},\"sourceSize\":{\"w\":" + w + ",\"h\":" + h + "}}";
	}

	/// <summary>One frame with one finger at a world position (screen pixels = world units + half the screen here).</summary>
	static void Touch(Vector2 world, TouchPhase phase)
	{
		Engine.SetTouches(new Touch(0, new Vector2(world.x + 320f, world.y + 480f), Vector2.zero, FrameTime, 1, phase));
		Engine.RunFrames(1, FrameTime);
	}

	static void Tap(Vector2 world)
	{
		Touch(world, TouchPhase.Began);
		Touch(world, TouchPhase.Ended);
		Engine.RunFrames(1, FrameTime);
	}

	[Fact]
	public void AButtonFiresOnATapOverItButNotWhenHiddenLockedOrDisabled()
	{
		NuiRoot root = NuiRoot.Create("root", new GameObject("scene").transform);
		NuiContainer container = NuiContainer.Create("container", new Vector2(100f, 50f));
		container.parent = root;
		NuiButton button = NuiButton.Create("mainmenubutton", renderer, new Vector2(0f, -100f), "Button_Menu_An.png", "Button_Menu_Ap.png", 90f);
		button.parent = container;
		int taps = 0;
		button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			taps++;
		};

		Assert.Equal(100f, button.worldPosition.x);
		Assert.Equal(-50f, button.worldPosition.y);
		Assert.Contains(button, renderer.controls);

		Vector2 centre = new Vector2(100f, -50f);
		Tap(centre);
		Assert.Equal(1, taps);

		// Beside it (the button is 200 x 80), and a touch that slides off before it ends.
		Tap(new Vector2(100f, 0f));
		Touch(centre, TouchPhase.Began);
		Assert.Equal("Button_Menu_Ap.png", button.textureName);
		Touch(new Vector2(100f, 100f), TouchPhase.Moved);
		Touch(new Vector2(100f, 100f), TouchPhase.Ended);
		Assert.Equal(1, taps);

		button.hidden = true;
		Tap(centre);
		button.hidden = false;
		button.locked = true;
		Tap(centre);
		button.locked = false;
		container.disabledRecursive = true;
		Tap(centre);
		Assert.Equal(1, taps);

		container.disabledRecursive = false;
		Tap(centre);
		Assert.Equal(2, taps);

		// A second finger that lands, listed first, in the frame the first one lifts.
		Touch(centre, TouchPhase.Began);
		Engine.SetTouches(new Touch(1, new Vector2(420f, 880f), Vector2.zero, FrameTime, 1, TouchPhase.Began),
			new Touch(0, new Vector2(centre.x + 320f, centre.y + 480f), Vector2.zero, FrameTime, 1, TouchPhase.Ended));
		Engine.RunFrames(1, FrameTime);
		Assert.Equal(3, taps);
	}

	[Fact]
	public void AFlowingTextWrapsAtItsWidth()
	{
		string words = "The quick brown fox jumps over the lazy dog again and again";
		NuiFlowingText text = NuiFlowingText.Create("text", renderer, new Vector2(0f, 0f), 400f, words, 0.5f, Color.white, 4f);

		string[] lines = text.displayText.Split('\n');
		Assert.True(lines.Length > 1);
		foreach (string line in lines)
		{
			Assert.True(NuiText.TextWidth(line, renderer.fontSheet, 0.5f) <= 400f, line);
		}
		Assert.Equal(words, string.Join(" ", lines));

		// 16 letters and 3 spaces at scale 0.5.
		Assert.Equal(350f, NuiText.TextWidth("The quick brown fox", renderer.fontSheet, 0.5f));

		text.width = 10000f;
		Assert.Equal(words, text.displayText);
		text.text = "one\ntwo";
		Assert.Equal(new[] { "one", "two" }, text.displayText.Split('\n'));
	}

	[Fact]
	public void ASliderValueFollowsADragOfItsThumb()
	{
		// Built as the audio page builds its sliders: the track's middle is at x 0, y 100.
		NuiPicture backBar = NuiPicture.Create("sliderback", renderer, new Vector2(-288f, 100f), "SliderBack.png", 5f);
		backBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
		NuiSlider slider = NuiSlider.Create("slider", renderer, new Vector2(288f, 0f), Nui.Orientation.Horizontal, 576f, "Button_Slider.png", "Button_Slider_Pr.png", 5f);
		slider.parent = backBar;
		slider.touchOffset = new Nui.TouchOffset(30f);
		slider.currentValue = 0.5f;
		float reported = -1f;
		slider.onValueChanged += delegate(NuiSlider sender)
		{
			reported = sender.currentValue;
		};

		// Grabbed 20 units right of the thumb's centre, inside its touch offset.
		Touch(new Vector2(50f, 100f), TouchPhase.Began);
		Touch(new Vector2(122f, 100f), TouchPhase.Moved);
		Assert.Equal(0.625f, slider.currentValue, 3);
		Touch(new Vector2(194f, 120f), TouchPhase.Ended);
		Assert.Equal(0.75f, slider.currentValue, 3);
		Assert.Equal(0.75f, reported, 3);

		// A drag that begins off the thumb does nothing; one past the end stops at 1.
		Touch(new Vector2(-200f, 100f), TouchPhase.Began);
		Touch(new Vector2(0f, 100f), TouchPhase.Ended);
		Assert.Equal(0.75f, slider.currentValue, 3);
		Touch(new Vector2(144f, 100f), TouchPhase.Began);
		Touch(new Vector2(600f, 100f), TouchPhase.Moved);
		Touch(new Vector2(600f, 100f), TouchPhase.Ended);
		Assert.Equal(1f, slider.currentValue, 3);
	}
}
