using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// One run of the game as the start runs it (Start.Scenes.Register, Commands.Boot, then typed
/// commands), in its own load context so that every run begins with the statics of a new process.
/// The save folder is a temporary one unless a run is given the folder of an earlier run.
/// </summary>
public sealed class GameRun : IDisposable
{
	static readonly string[] GameAssemblies = { "Stubs", "Game", "Start" };

	readonly GameContext context = new GameContext();
	readonly Type commands;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter oldConsole = Console.Out;
	readonly Dictionary<string, string> oldSettings = new Dictionary<string, string>();
	readonly bool ownsFolder;

	public readonly string folder;

	public GameRun(string folder = null, Dictionary<string, string> settings = null, Action<GameRun> beforeBoot = null)
	{
		ownsFolder = folder == null;
		this.folder = folder ?? Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(this.folder);
		Set("UNITY_PERSISTENT_DATA_PATH", this.folder);
		Set("UNITY_RANDOM_SEED", "1");
		if (settings != null)
		{
			foreach (KeyValuePair<string, string> setting in settings)
			{
				Set(setting.Key, setting.Value);
			}
		}
		Console.SetOut(output);

		commands = Type("Start.Commands");
		Type("Start.Scenes").GetMethod("Register").Invoke(null, null);
		if (beforeBoot != null)
		{
			beforeBoot(this);
		}
		Assert.True((bool)commands.GetMethod("Boot").Invoke(null, new object[] { output }), output.ToString());
	}

	/// <summary>All that the game and the stand-ins have printed so far.</summary>
	public string printed { get { return output.ToString(); } }

	/// <summary>True once a command has ended the run, as quit does.</summary>
	public bool ended { get; private set; }

	/// <summary>Runs typed commands and returns what they printed.</summary>
	public string Do(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			ended |= !(bool)commands.GetMethod("Run").Invoke(null, new object[] { line, output });
		}
		return output.ToString().Substring(start);
	}

	/// <summary>The screen as `show` prints it.</summary>
	public string Screen()
	{
		return Do("show");
	}

	/// <summary>Runs `tap` on each name, and fails when one is not on the screen.</summary>
	public void Tap(params string[] names)
	{
		foreach (string name in names)
		{
			string said = Do("tap " + name);
			Assert.False(said.Contains("error:"), said + Screen());
		}
	}

	/// <summary>Waits up to seconds, a second at a time, until the screen shows what is looked for.</summary>
	public string WaitFor(string text, float seconds = 30f)
	{
		string screen = Screen();
		for (float waited = 0f; !screen.Contains(text) && waited < seconds; waited += 1f)
		{
			Do("wait 1");
			screen = Screen();
		}
		Assert.True(screen.Contains(text), "not shown: " + text + "\n" + screen);
		return screen;
	}

	/// <summary>A type of the game in this run, by its full name.</summary>
	public Type Type(string name)
	{
		foreach (Assembly assembly in context.Assemblies)
		{
			Type type = assembly.GetType(name);
			if (type != null)
			{
				return type;
			}
		}
		throw new ArgumentException("no type " + name);
	}

	/// <summary>Calls a static method of the game in this run.</summary>
	public object Call(string type, string method, params object[] args)
	{
		return Type(type).GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
	}

	/// <summary>A value the game has saved, from its player prefs file.</summary>
	public string Saved(string key)
	{
		Call("UnityEngine.PlayerPrefs", "Save");
		string file = Path.Combine(folder, "playerprefs.txt");
		if (!File.Exists(file))
		{
			return null;
		}
		foreach (string line in File.ReadAllLines(file))
		{
			string[] cells = line.Split('\t');
			if (cells.Length == 3 && cells[1] == key)
			{
				return cells[2];
			}
		}
		return null;
	}

	/// <summary>Closes the game as quit does; the save folder stays for a later run.</summary>
	public void Quit()
	{
		commands.GetMethod("Quit").Invoke(null, null);
	}

	/// <summary>Quits this run, sets the saved ints given (key, value, ...) and resumes its save in a
	/// new run (this run's settings stay set until it is disposed).</summary>
	public GameRun Resume(params object[] keysAndValues)
	{
		Quit();
		Edit(folder, keysAndValues);
		return new GameRun(folder);
	}

	/// <summary>Sets saved ints (key, value, ...) in the player prefs file of a save folder, as a
	/// player who got that far, or a later day, would have them.</summary>
	public static void Edit(string folder, params object[] keysAndValues)
	{
		string file = Path.Combine(folder, "playerprefs.txt");
		List<string> lines = File.ReadAllLines(file).ToList();
		for (int i = 0; i < keysAndValues.Length; i += 2)
		{
			string key = "int\t" + keysAndValues[i] + "\t";
			lines.RemoveAll(line => line.StartsWith(key, StringComparison.Ordinal));
			lines.Add(key + keysAndValues[i + 1]);
		}
		File.WriteAllLines(file, lines);
	}

	static readonly Regex RowLine = new Regex(@"^(\S+)\s+\(\s*(-?\d+),\s*(-?\d+)\)\s+(.*)$");

	/// <summary>The controls that `show` printed.</summary>
	public static List<Row> Rows(string screen)
	{
		List<Row> rows = new List<Row>();
		foreach (string line in screen.Split('\n'))
		{
			Match m = RowLine.Match(line.TrimEnd('\r'));
			if (m.Success)
			{
				rows.Add(new Row { name = m.Groups[1].Value, x = int.Parse(m.Groups[2].Value), y = int.Parse(m.Groups[3].Value), content = m.Groups[4].Value.TrimEnd() });
			}
		}
		return rows;
	}

	/// <summary>The control of that name on the screen; fails when it is not shown.</summary>
	public Row Find(string name)
	{
		Row row = Rows(Screen()).FirstOrDefault(r => r.name == name);
		Assert.True(row != null, "not shown: " + name);
		return row;
	}

	/// <summary>The map button under the label of level n (1-based).</summary>
	public static Row LevelButton(string screen, int level)
	{
		List<Row> rows = Rows(screen);
		Row label = rows.First(r => r.name.StartsWith("line1") && r.content == "\"" + level + "\"");
		return rows.First(r => r.name.StartsWith("selectbutton") && r.x == label.x && r.y == label.y - 22);
	}

	public void TapLevel(int level)
	{
		Tap(LevelButton(Screen(), level).name);
	}

	/// <summary>A fresh player on the intro of level 1, past the opening cut scene.</summary>
	public static GameRun FirstLevelIntro()
	{
		GameRun game = new GameRun();
		game.Tap("mainmenubutton");
		game.SkipCutScene();
		game.TapLevel(1);
		return game;
	}

	/// <summary>Taps the cut scene on until it has gone.</summary>
	public void SkipCutScene()
	{
		for (int i = 0; i < 10 && Screen().Contains("cutscenebackground"); i++)
		{
			Tap("cutscenebackground");
		}
		Assert.DoesNotContain("cutscenebackground", Screen());
	}

	static Dictionary<string, string> rightAnswers;

	/// <summary>The answer slot (0-3) that holds the right answer, as a player who knows it sees; a
	/// first-power-up tutorial that has come up is read and closed first.</summary>
	public int RightSlot()
	{
		for (int i = 0; i < 3 && Screen().Contains("tutorialxbutton"); i++)
		{
			Tap("tutorialxbutton");
		}
		if (rightAnswers == null)
		{
			rightAnswers = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "QQ_Questions.txt")))
			{
				string[] cells = line.Split('\t');
				if (cells[0] == "QUESTION")
				{
					rightAnswers.TryAdd(Words(cells[1]), Words(cells[2]));
				}
			}
		}
		List<Row> rows = Rows(Screen());
		string question = Text(rows, 180, 360);
		string answer;
		Assert.True(rightAnswers.TryGetValue(question, out answer), "no such question: " + question);
		for (int slot = 0; slot < 4; slot++)
		{
			// The answer's one or two lines stand above its button, which is at y 100 - 130 * slot.
			if (Text(rows, 100 - 130 * slot, 160 - 130 * slot) == answer)
			{
				return slot;
			}
		}
		throw new Exception("no right answer on screen: " + answer);
	}

	/// <summary>The words of the text lines in the middle of the screen between those heights.</summary>
	static string Text(List<Row> rows, int above, int upTo)
	{
		return Words(string.Join(" ", rows.Where(r => r.name.StartsWith("line") && r.x == 0 && r.y > above && r.y <= upTo)
			.OrderByDescending(r => r.y).Select(r => r.text)));
	}

	static string Words(string text)
	{
		return string.Join(" ", text.Replace("\\n", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>Taps the right answer, or a wrong one (the slot after it), that many times.</summary>
	public void Answer(bool right, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			int slot = RightSlot();
			Tap("answerbutton#" + ((right ? slot : slot + 1) % 4 + 1));
		}
	}

	/// <summary>The game's clock for lives and waits: seconds counted from the day of the year.</summary>
	public static int SecondsOfYear()
	{
		DateTime now = DateTime.Now;
		return now.DayOfYear * 86400 + now.Hour * 3600 + now.Minute * 60 + now.Second;
	}

	/// <summary>The game's day number for the daily reward.</summary>
	public static int Today()
	{
		DateTime now = DateTime.Now;
		return 365 * now.Year + now.DayOfYear;
	}

	/// <summary>Runs the game a tenth of a second at a time, giving real time to the network and to
	/// the Parse answers (task continuations on the thread pool), until done holds (at most 10 s).</summary>
	public void Until(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
		{
			Do("wait 0.1");
			Thread.Sleep(10);
		}
		Assert.True(done(), "timed out\n" + Screen());
	}

	void Set(string name, string value)
	{
		oldSettings[name] = Environment.GetEnvironmentVariable(name);
		Environment.SetEnvironmentVariable(name, value);
	}

	public void Dispose()
	{
		Console.SetOut(oldConsole);
		foreach (KeyValuePair<string, string> setting in oldSettings)
		{
			Environment.SetEnvironmentVariable(setting.Key, setting.Value);
		}
		context.Unload();
		if (ownsFolder && Directory.Exists(folder))
		{
			try
			{
				Directory.Delete(folder, true);
			}
			catch (IOException)
			{
			}
		}
	}

	/// <summary>Loads the game's own assemblies afresh; everything else is shared.</summary>
	sealed class GameContext : AssemblyLoadContext
	{
		public GameContext() : base(isCollectible: true)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			if (Array.IndexOf(GameAssemblies, name.Name) < 0)
			{
				return null;
			}
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}

		public new IEnumerable<Assembly> Assemblies
		{
			get
			{
				foreach (string name in GameAssemblies)
				{
					yield return LoadFromAssemblyName(new AssemblyName(name));
				}
			}
		}
	}
}

/// <summary>One control as `show` prints it: its name (with #k), position and text or texture.</summary>
public sealed class Row
{
	public string name;
	public int x, y;
	public string content;

	/// <summary>The content without its quotes.</summary>
	public string text { get { return content.Trim('"'); } }
}
