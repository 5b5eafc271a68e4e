using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// Prints what the screen shows: each visible control on screen, top to bottom, with its name,
	/// world position and its text or texture. Controls that share a name get "#1", "#2", ... in
	/// that order, and `tap` accepts either form.
	/// </summary>
	public static class ScreenPrinter
	{
		/// <summary>
		/// A shown control with its printed name.
		/// </summary>
		public class Entry
		{
			public string name;
			public NuiControl control;
			public Vector2 position;
			public string content;
		}

		public static void Print(TextWriter output)
		{
			List<Entry> entries = Entries();
			output.WriteLine("-- screen: " + StatusName() + ", " + entries.Count + " controls --");
			foreach (Entry entry in entries)
			{
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-28} ({1,5:0}, {2,5:0})  {3}",
					entry.name, entry.position.x, entry.position.y, entry.content));
			}
		}

		/// <summary>
		/// The visible control of that name (or "name#k"), or null.
		/// </summary>
		public static NuiControl Find(string name)
		{
			List<Entry> entries = Entries();
			foreach (Entry entry in entries)
			{
				if (string.Equals(entry.name, name, StringComparison.OrdinalIgnoreCase))
				{
					return entry.control;
				}
			}
			foreach (Entry entry in entries)
			{
				if (string.Equals(entry.control.name, name, StringComparison.OrdinalIgnoreCase))
				{
					return entry.control;
				}
			}
			return null;
		}

		/// <summary>
		/// Where the control is; for a slider, where its thumb is.
		/// </summary>
		public static Vector2 WorldPosition(NuiControl control)
		{
			if (control is NuiSlider)
			{
				return Centre(control);
			}
			return control.worldPosition;
		}

		/// <summary>
		/// The centre of the rectangle that the control covers: where a tap presses it.
		/// </summary>
		public static Vector2 Centre(NuiControl control)
		{
			Rect rect = control.worldRect;
			return new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
		}

		/// <summary>
		/// A point on the screen's middle row, as near its centre as can be, that no visible button
		/// or slider covers: a drag that starts there presses nothing.
		/// </summary>
		public static Vector2 FreePoint()
		{
			Vector2 halfScreen = TouchBox.orthoSize * 0.5f;
			List<Rect> pressable = new List<Rect>();
			foreach (Entry entry in Entries())
			{
				if (entry.control is NuiButton || entry.control is NuiSlider)
				{
					pressable.Add(entry.control.worldRect);
				}
			}
			const float Step = 20f;
			for (float x = 0f; x < halfScreen.x; x += Step)
			{
				foreach (float side in new float[] { x, -x })
				{
					Vector2 point = new Vector2(side, 0f);
					if (!pressable.Exists(rect => rect.Contains(point)))
					{
						return point;
					}
				}
			}
			return Vector2.zero;
		}

		/// <summary>
		/// The visible controls on screen (placed on it, or reaching onto it) that draw something,
		/// top to bottom, then left to right.
		/// </summary>
		public static List<Entry> Entries()
		{
			Vector2 halfScreen = TouchBox.orthoSize * 0.5f;
			List<Entry> entries = new List<Entry>();
			foreach (GameObject gameObject in Engine.AllGameObjects)
			{
				NuiControl control = gameObject.GetComponent<NuiControl>();
				if (control == null || control.hidden)
				{
					continue;
				}
				string content = Content(control);
				if (content == null)
				{
					continue;
				}
				Vector2 position = WorldPosition(control);
				Rect rect = control.worldRect;
				bool overlaps = rect.width > 0f && rect.height > 0f
					&& rect.xMax > -halfScreen.x && rect.xMin < halfScreen.x && rect.yMax > -halfScreen.y && rect.yMin < halfScreen.y;
				if (!overlaps && (Math.Abs(position.x) > halfScreen.x || Math.Abs(position.y) > halfScreen.y))
				{
					continue;
				}
				Entry entry = new Entry();
				entry.control = control;
				entry.name = gameObject.name;
				entry.position = position;
				entry.content = content;
				entries.Add(entry);
			}

			// A stable sort: top to bottom, then left to right, then creation order.
			List<Entry> sorted = entries.OrderByDescending(entry => entry.position.y).ThenBy(entry => entry.position.x).ToList();

			// Controls that share a name are numbered in that order.
			foreach (IGrouping<string, Entry> sameName in sorted.GroupBy(entry => entry.name))
			{
				if (sameName.Count() > 1)
				{
					int number = 0;
					foreach (Entry entry in sameName)
					{
						number++;
						entry.name = entry.name + "#" + number;
					}
				}
			}
			return sorted;
		}

		/// <summary>
		/// The text in quotes, or the texture's name; null when the control draws nothing.
		/// </summary>
		static string Content(NuiControl control)
		{
			string text = control.displayText;
			if (!string.IsNullOrEmpty(text))
			{
				return "\"" + text.Replace("\n", "\\n") + "\"";
			}
			string texture = control.textureName;
			if (!string.IsNullOrEmpty(texture))
			{
				return texture;
			}
			return null;
		}

		static string StatusName()
		{
			switch (Example.gameStatus)
			{
				case Example.START_MENU: return "start menu";
				case Example.PLAYING_GAME: return "quiz";
				case Example.MAP_SELECTION: return "map";
			}
			return "status " + Example.gameStatus;
		}
	}
}
