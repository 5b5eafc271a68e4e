using System;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The start: registers the scenes, boots the game to its start menu, shows it, then runs one
	/// command a line from standard input until quit or the end of the input.
	/// Settings (environment): GAME_DATA_URL (the data bucket; empty: the bundled data is used),
	/// UNITY_RESOURCES_PATH and UNITY_PERSISTENT_DATA_PATH (the engine stand-in's folders).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			if (!Commands.Boot(Console.Out))
			{
				return 1;
			}
			Commands.Run("show", Console.Out);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Commands.Run(line, Console.Out))
				{
					return 0;
				}
			}

			// The end of the input closes the game as quit does.
			Commands.Quit();
			return 0;
		}
	}
}
