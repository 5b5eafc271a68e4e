using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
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

	/// <summary>Runs typed commands and returns what they printed.</summary>
	public string Do(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			commands.GetMethod("Run").Invoke(null, new object[] { line, output });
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
