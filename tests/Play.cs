// Plays the example's scenes the way a player types commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// a new start of the game with only the given prefs saved (key, value, ...)
	public static string[] Launch(params string[] prefs)
	{
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		Host.log.Clear();
		Scenes.Launch();
		return Type("frames 1");
	}

	// the lines that the last command printed
	public static string[] Type(params string[] commands)
	{
		string shown = "";
		foreach (string c in commands) shown = Scenes.Command(c);
		return shown.Split('\n');
	}

	// runs frames, ten a command, until done holds for what was shown (at most max frames)
	public static bool Until(System.Func<string[], bool> done, int max = 1200)
	{
		for (int i = 0; i < max; i += 10)
			if (done(Type("frames 10"))) return true;
		return false;
	}

	public static bool Active(string name) { return GameObject.Find(name) != null; }
	public static int Count(string[] shown, string line) { return shown.Count(l => l == line); }
}
