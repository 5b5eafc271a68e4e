using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The typed commands, one a line, that play the game: show, tap NAME, drag DY, drag NAME DX,
	/// back, wait SECONDS, quit. Each runs the frames it needs at a fixed frame time.
	/// </summary>
	public static class Commands
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>
		/// Frames run after a tap or the back key, so the screen it leads to has settled.
		/// </summary>
		const float SettleSeconds = 1f;

		/// <summary>
		/// Frames a drag takes while the finger moves; the map then glides on for a while.
		/// </summary>
		const int DragMoveFrames = 10;
		const float DragGlideSeconds = 2f;

		/// <summary>
		/// The boot gives up after this long (in game time) without reaching the start menu.
		/// </summary>
		const float MaxBootSeconds = 120f;

		/// <summary>
		/// Loads the boot scene and runs frames until the game scene has started and removed the
		/// splash. Returns false when it did not get there.
		/// </summary>
		public static bool Boot(TextWriter output)
		{
			Engine.LoadScene(Scenes.Boot);
			float seconds = 0f;
			while (!IsStarted())
			{
				if (seconds >= MaxBootSeconds)
				{
					output.WriteLine("error: the game did not start");
					return false;
				}
				Frames(1);
				seconds += FrameTime;
			}
			return true;
		}

		/// <summary>
		/// The game scene has woken and started, and the splash has gone.
		/// </summary>
		public static bool IsStarted()
		{
			return Example.comp != null && QuizQuestCreate.comp != null && QuizQuestCreate.comp.mainMenuButton != null && Splash.instance == null;
		}

		/// <summary>
		/// Runs one command line and the frames it needs. Returns false once the game has quit.
		/// </summary>
		public static bool Run(string line, TextWriter output)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return true;
			}

			string command = words[0].ToLowerInvariant();
			float number;
			switch (command)
			{
				case "show":
					if (words.Length != 1)
					{
						break;
					}
					ScreenPrinter.Print(output);
					return true;

				case "tap":
					if (words.Length != 2)
					{
						break;
					}
					Tap(words[1], output);
					return true;

				case "drag":
					if (words.Length == 3 && TryNumber(words[2], out number))
					{
						DragControl(words[1], number, output);
						return true;
					}
					if (words.Length != 2 || !TryNumber(words[1], out number))
					{
						break;
					}
					Drag(number);
					return true;

				case "back":
					if (words.Length != 1)
					{
						break;
					}
					Engine.PressKey(KeyCode.Escape);
					Seconds(SettleSeconds);
					if (!Engine.HasQuit)
					{
						return true;
					}
					// Outside the quiz, back quits the game (Application.Quit), as quit does.
					Quit();
					return false;

				case "wait":
					if (words.Length != 2 || !TryNumber(words[1], out number) || number < 0f)
					{
						break;
					}
					Seconds(number);
					return true;

				case "quit":
					if (words.Length != 1)
					{
						break;
					}
					Quit();
					return false;
			}

			output.WriteLine("error: unknown command '" + line.Trim() + "' (show, tap NAME, drag DY, drag NAME DX, back, wait SECONDS, quit)");
			return true;
		}

		/// <summary>
		/// The player leaves the game: the app is paused for a frame and the engine writes the
		/// player prefs, as the device does when an app is closed.
		/// </summary>
		public static void Quit()
		{
			Engine.SendApplicationPause(true);
			Engine.RunFrames(1, FrameTime);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// A touch begins at the control's centre for one frame and ends there the next.
		/// </summary>
		static void Tap(string name, TextWriter output)
		{
			NuiControl control = ScreenPrinter.Find(name);
			if (control == null)
			{
				output.WriteLine("error: no visible control named '" + name + "'");
				return;
			}

			Vector2 pixel = WorldToPixel(ScreenPrinter.Centre(control));
			Engine.SetTouches(new Touch(0, pixel, Vector2.zero, FrameTime, 1, TouchPhase.Began));
			Frames(1);
			Engine.SetTouches(new Touch(0, pixel, Vector2.zero, FrameTime, 1, TouchPhase.Ended));
			Frames(1);
			Seconds(SettleSeconds);
		}

		/// <summary>
		/// A finger goes down on the middle row of the screen, away from buttons, moves dy world
		/// units up (down when negative) and lifts; then the map glides to a stop.
		/// </summary>
		static void Drag(float dy)
		{
			Slide(ScreenPrinter.FreePoint(), 0f, dy);
			Seconds(DragGlideSeconds);
		}

		/// <summary>
		/// A finger goes down on the control's centre (a slider's thumb), moves dx world units
		/// right (left when negative) and lifts.
		/// </summary>
		static void DragControl(string name, float dx, TextWriter output)
		{
			NuiControl control = ScreenPrinter.Find(name);
			if (control == null)
			{
				output.WriteLine("error: no visible control named '" + name + "'");
				return;
			}

			Slide(ScreenPrinter.Centre(control), dx, 0f);
			Seconds(SettleSeconds);
		}

		/// <summary>
		/// A finger goes down at world, moves (dx, dy) world units over several frames and lifts.
		/// </summary>
		static void Slide(Vector2 world, float dx, float dy)
		{
			Vector2 pixel = WorldToPixel(world);
			Engine.SetTouches(new Touch(0, pixel, Vector2.zero, FrameTime, 1, TouchPhase.Began));
			Frames(1);
			for (int i = 1; i <= DragMoveFrames; i++)
			{
				Vector2 next = WorldToPixel(new Vector2(world.x + dx * i / DragMoveFrames, world.y + dy * i / DragMoveFrames));
				Engine.SetTouches(new Touch(0, next, next - pixel, FrameTime, 0, TouchPhase.Moved));
				Frames(1);
				pixel = next;
			}
			Engine.SetTouches(new Touch(0, pixel, Vector2.zero, FrameTime, 0, TouchPhase.Ended));
			Frames(1);
		}

		/// <summary>
		/// The inverse of CustomInput's pixels to -1..1 and TouchBox's -1..1 to world units.
		/// </summary>
		public static Vector2 WorldToPixel(Vector2 world)
		{
			Vector2 halfOrthoSize = TouchBox.orthoSize * 0.5f;
			Vector2 pixel;
			pixel.x = (world.x / halfOrthoSize.x * 0.5f + 0.5f) * Screen.width;
			pixel.y = (world.y / halfOrthoSize.y * 0.5f + 0.5f) * Screen.height;
			return pixel;
		}

		static bool TryNumber(string word, out float number)
		{
			return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
				&& !float.IsNaN(number) && !float.IsInfinity(number);
		}

		static void Seconds(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / FrameTime - 0.001f));
		}

		/// <summary>
		/// Runs frames one at a time, none once the game has quit. While the game waits on a download,
		/// each frame also takes its time on the clock, so the download's time-outs (in game time)
		/// match the network's pace.
		/// </summary>
		static void Frames(int count)
		{
			for (int i = 0; i < count && !Engine.HasQuit; i++)
			{
				if (Toolbox.Download.isDownloading)
				{
					Thread.Sleep((int)(FrameTime * 1000f));
				}
				Engine.RunFrames(1, FrameTime);
			}
		}
	}
}
