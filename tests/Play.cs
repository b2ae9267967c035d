using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host as a player would: a fresh save file, then typed commands.</summary>
public static class Play
{
	public static void Start()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Time.timeScale = 1;
		Random.seed = 7;
		AudioListener.volume = 1;
		Program.Start(prefs);
		Do("wait 2.6");
	}

	/// <summary>From the menu into the Game scene, after the saved setup; the tutorial already seen unless asked for.</summary>
	public static void Game(System.Action setup = null, bool tutorial = false)
	{
		Start();
		if (!tutorial) PlayerPrefs.SetInt("NeverShowTutorial", 1);
		if (setup != null) setup();
		Do("click Play", "wait 0.1");
	}

	public static string Do(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands) Program.Run(command, output);
		return output.ToString();
	}

	public static string Screen()
	{
		return Do("show");
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = Engine.Scene().Find(o => o.name == name);
		return go ? go.GetComponent<T>() : null;
	}
}
