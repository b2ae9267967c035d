// The start: does what the engine does when the game is launched. It registers the scenes, opens the
// PlayerPrefs file, loads "Splash" and runs the frame loop on the commands typed on standard input.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float frameTime = 1f / 60f;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null && Run(line, Console.Out)) { }
		PlayerPrefs.Save();
	}

	public static void Start(string prefsFile)
	{
		Screen.width = 1280;
		Screen.height = 720;
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		Engine.LoadLevel("Splash");
		Engine.Frame(frameTime);
	}

	/// <summary>Carries out one command; false once it is quit.</summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		try {
			switch (words[0]) {
			case "wait":
				Frames(float.Parse(words[1]));
				break;
			case "show":
				Show(output);
				break;
			case "click":
				Button button = FindButton(words[1]);
				if (button == null) {
					output.WriteLine("error: no active button " + words[1]);
				} else {
					button.onClick.Invoke();
					Frames(frameTime);
				}
				break;
			case "touch":
				Input.TouchDown(int.Parse(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])));
				break;
			case "move":
				Input.TouchMove(int.Parse(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])));
				break;
			case "release":
				Input.TouchUp(int.Parse(words[1]));
				break;
			case "key":
				Input.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("error: unknown command " + words[0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			output.WriteLine("error: " + line + ": " + e.Message);
		}
		return true;
	}

	/// <summary>Runs frames for that long; a scene loaded by the last of them has its first frame before the next command, as in the engine.</summary>
	static void Frames(float seconds)
	{
		bool loaded = false;
		for (float t = seconds; t > 1e-4f; t -= frameTime) loaded = Engine.Frame(frameTime);
		if (loaded) Engine.Frame(frameTime);
	}

	public static Button FindButton(string name)
	{
		foreach (GameObject go in Engine.Scene()) {
			Button b = go.GetComponent<Button>();
			if (go.name == name && b != null && b.enabled) return b;
		}
		return null;
	}

	/// <summary>The screen: active texts, buttons, images, sliders, lights, screen textures, playing particles and objects with a collider.</summary>
	public static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Scene()) {
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			Image image = go.GetComponent<Image>();
			Collider collider = go.GetComponent<Collider>();
			Slider slider = go.GetComponent<Slider>();
			Light light = go.GetComponent<Light>();
			GUITexture guiTexture = go.GetComponent<GUITexture>();
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (button != null && button.enabled)
				output.WriteLine("button " + go.name + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "") + (text != null ? " \"" + text.text + "\"" : ""));
			else if (text != null && text.enabled)
				output.WriteLine("text " + go.name + ": " + text.text);
			else if (image != null && image.enabled && image.sprite != null)
				output.WriteLine("image " + go.name + " [" + image.sprite.name + "]");
			if (slider != null && slider.enabled)
				output.WriteLine("slider " + go.name + ": " + slider.value.ToString("0.##") + " of " + slider.maxValue);
			if (light != null && light.enabled)
				output.WriteLine("light " + go.name + ": intensity " + light.intensity.ToString("0.##") + ", " + light.color);
			if (guiTexture != null && guiTexture.enabled)
				output.WriteLine("texture " + go.name + (guiTexture.texture != null ? " [" + guiTexture.texture.name + "]" : "") + " at (" + guiTexture.pixelInset.x + ", " + guiTexture.pixelInset.y + ")");
			if (particles != null && particles.isPlaying)
				output.WriteLine("particles " + go.name + " playing");
			if (collider != null && collider.enabled)
				output.WriteLine("object " + go.name + " at " + go.transform.position);
		}
	}
}
