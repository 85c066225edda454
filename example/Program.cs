// Does the engine's part for src/game.cs: builds the level, runs its frames and takes typed commands.
using UnityEngine;

public static class Level
{
	// The level as its scene would set it up; level 0, the game's menu, is not held here, so every level is this one.
	public static game Build(int index)
	{
		Application.loadedLevel = index;
		Application.levelAsked = false;
		var level = new game { timeLeft = 90, timerDelay = 3, accel = new GameObject(), brake = new GameObject(), brake2 = new GameObject(), bgtexture = new Texture2D() };
		foreach (var field in typeof(game).GetFields())
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue(level, new GUIStyle { name = field.Name });
		level.Awake();
		level.Start();
		return level;
	}

	// One frame at 50 a second; returns the level that runs next, a new one where this frame asked for one.
	public static game Frame(game level)
	{
		Time.deltaTime = 0.02f * Time.timeScale;
		GUI.drawn.Clear();
		level.Update();
		if (Time.timeScale != 0)
			level.FixedUpdate();
		level.OnGUI();
		GUI.click = null;
		if (!Application.levelAsked)
			return level;
		Console.WriteLine("loaded level " + Application.loadedLevel);
		return Build(Application.loadedLevel);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Screen.width = args.Length > 1 ? int.Parse(args[0]) : 1024;
		Screen.height = args.Length > 1 ? int.Parse(args[1]) : 768;
		var level = Level.Build(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var command = words.Length > 0 ? words[0] : "";
			if (command == "wait" && words.Length == 2)
				for (int frame = (int)Math.Round(float.Parse(words[1]) * 50); frame > 0; frame--)
					level = Level.Frame(level);
			else if (command == "click" && words.Length == 3)
				GUI.click = (float.Parse(words[1]), float.Parse(words[2]));
			else if (command == "pref" && words.Length == 3)
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
			else if (command == "levelcomp")
				level.levelcomp();
			else if (command == "NextLevel")
				level.NextLevel();
			else
			{
				Console.WriteLine("commands: wait SECONDS | click X Y | pref KEY VALUE | levelcomp | NextLevel");
				continue;
			}
			if (command != "wait")
				level = Level.Frame(level);
			GUI.drawn.ForEach(Console.WriteLine);
			if (Application.url != null)
				Console.WriteLine("open URL " + Application.url);
			Application.url = null;
			Console.WriteLine($"level {Application.loadedLevel}, timeScale {Time.timeScale}, controls {(level.accel.activeSelf ? "on" : "off")}, "
				+ string.Join(" ", new[] { "runads", "Restart", "Outoftime", "Scorex", "Scoret" }.Select(key => key + "=" + PlayerPrefs.GetInt(key))));
		}
	}
}
