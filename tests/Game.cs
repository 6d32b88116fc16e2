// Test helper: plays the game from the logo through the start's scene table and typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each instance drives the one static Engine, so the assembly turns off parallel tests and every
/// test needs its own Game.
/// </summary>
public class Game : IDisposable
{
	public readonly StringWriter Out = new StringWriter();
	public readonly string PrefsFile = Path.GetTempFileName();

	// prefs: "key=value" pairs separated by spaces, the save file the game starts with
	public Game(string prefs = "", bool android = false, string first = "rogo")
	{
		Engine.Reset();
		// Spaces become line breaks, one "key=value" per line as PlayerPrefs.Load reads them, so
		// no key or value may hold a space.
		File.WriteAllText(PrefsFile, prefs.Replace(' ', '\n'));
		// Set before the first load so its "scene" line reaches Log, which Scene reads.
		Engine.Out = Out;
		// Setting the path reloads PlayerPrefs from the file just written; Reset has already
		// emptied them.
		Engine.PrefsPath = PrefsFile;
		Engine.Platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
		Engine.SceneBuilder = Scenes.Build;
		// A fixed seed so CPU runs and expected results repeat from test to test.
		UnityEngine.Random.InitState(1);
		// a new process: the game's own statics as they start
		Array.Clear(ModeSel_ButtonCtrl.cursorstack);
		Option_ButtonCtrl.menun = new int[3];
		Title_ButtonCtrl.rudeff = false;
		Engine.LoadFirst(first);
	}

	// commands split by ','; shorthands: r / l = a menu step right / left, e = choose (Return) and wait for the next scene
	public Game Do(string script)
	{
		foreach (var c in script.Split(',')) {
			var s = c.Trim();
			Commands.Run(s == "r" ? "press RightArrow" : s == "l" ? "press LeftArrow" : s == "e" ? "press Return" : s);
			if (s == "r" || s == "l") Commands.Run("wait 15");
			// A scene load takes effect only at the end of a frame, so a choice is followed by 50
			// frames before the next command.
			if (s == "e") Commands.Run("wait 50");
		}
		return this;
	}

	// logo -> title -> player count menu
	public Game ToMenu() => Do("wait 245,e");

	// runs frames until the scene is loaded
	public Game Until(string scene, int max = 30000)
	{
		// Runs frames in steps of 10, so it can stop up to 9 frames after the load; max counts
		// frames, 30000 being 3000 steps.
		for (int i = 0; i < max && Scene != scene; i += 10) { Commands.Run("wait 10"); }
		Assert.Equal(scene, Scene);
		return this;
	}

	public string Log => Out.ToString();
	/// <summary>
	/// The last "scene " line of the log; throws when no scene has loaded yet.
	/// </summary>
	public string Scene => Log.Split('\n').Last(l => l.StartsWith("scene ")).Substring(6).Trim();
	/// <summary>
	/// Throws when no active object has that name.
	/// </summary>
	public GameObject Obj(string name) => Engine.Objects.First(o => o.activeInHierarchy && o.name == name);
	public string Text(string name) => Obj(name).GetComponent<Text>().text;
	public string Sprite(string name) => Obj(name).GetComponent<SpriteRenderer>().sprite?.name;

	// a key of the save file as written by PlayerPrefs.Save (null when absent)
	public string Pref(string key) => File.ReadAllLines(PrefsFile).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();

	public void Dispose()
	{
		Engine.Out = Console.Out;
		File.Delete(PrefsFile);
		// Fails the test on any logged exception, even one that MonoBehaviour.Call caught and the
		// game survived.
		Assert.DoesNotContain("exception ", Log);
	}
}
