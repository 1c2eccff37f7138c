// The start: a short host that does the engine's part. It builds the scenes, runs the frames at 60
// per second of game time and turns typed commands into taps, swipes, keys and button presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Host
{
	public const string Commands = "tap | swipe up|down|left|right | key <KeyCode> | press [Type.]Method [arg] | skip | wait <seconds> | status | quit";

	static readonly Vector3 screenCentre = new Vector3 (540f, 960f, 0f);
	static readonly Dictionary<string, Vector3> swipes = new Dictionary<string, Vector3> {
		{ "up", new Vector3 (0f, 200f, 0f) },
		{ "down", new Vector3 (0f, -200f, 0f) },
		{ "left", new Vector3 (-200f, 0f, 0f) },
		{ "right", new Vector3 (200f, 0f, 0f) },
	};

	public static void Main (string[] args)
	{
		Start (args);
		Console.WriteLine ("Commands: " + Commands);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			if (line.Trim ().Length > 0) {
				Console.WriteLine ("> " + line.Trim ());
				string shown;
				try {
					shown = Run (line);
				} catch (Exception e) {
					shown = "cannot run " + line.Trim () + ": " + e.Message + " Commands: " + Commands;
				}
				Console.WriteLine (shown);
			}
		}
	}

	/// <summary>
	/// Starts afresh from the splash scene. Options: --pref NAME=INT sets a PlayerPrefs int before
	/// the first scene, --test-mode turns on MyAdManager.testMode.
	/// </summary>
	public static void Start (params string[] args)
	{
		Engine.Reset ();
		Scenes.adTestMode = args.Contains ("--test-mode");
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args [i] != "--pref")
				continue;
			string[] pref = args [i + 1].Split ('=');
			// The no-ads pass is bought, not set from the command line.
			if (pref [0] != ConstantName.KEY_HAVE_PASS)
				PlayerPrefs.SetInt (pref [0], int.Parse (pref [1]));
		}
		Scenes.Register ();
		Engine.Load (0);
	}

	/// <summary>
	/// Runs one command and returns what it shows.
	/// </summary>
	public static string Run (string command)
	{
		string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words [0]) {
		case "tap":
			Pointer (screenCentre);
			return "tapped";
		case "swipe":
			Pointer (screenCentre + swipes [words [1]]);
			return "swiped " + words [1];
		case "key":
			KeyCode key = (KeyCode)Enum.Parse (typeof (KeyCode), words [1], true);
			Input.SetKey (key, true);
			Engine.Frame ();
			Input.SetKey (key, false);
			Engine.Frame ();
			return "key " + words [1];
		case "press":
			return Press (words [1], words.Length > 2 ? words [2] : null);
		case "skip":
			AdPlayer.skipNextRewarded = true;
			return "the next rewarded ad will be skipped";
		case "wait":
			Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			return "waited " + words [1] + " s";
		case "status":
			return Status ();
		default:
			return "unknown command; commands: " + Commands;
		}
	}

	public static void Wait (float seconds)
	{
		for (int frame = 0; frame < Math.Round (seconds * 60f) && !Engine.quitRequested; frame++)
			Engine.Frame ();
	}

	/// <summary>
	/// A pointer pressed at the screen centre for one frame, then released at the given point.
	/// </summary>
	static void Pointer (Vector3 releasePosition)
	{
		Input.SetMouse (screenCentre, true, false);
		Engine.Frame ();
		Input.SetMouse (releasePosition, false, true);
		Engine.Frame ();
	}

	/// <summary>
	/// A scene button: the public method on the active component of the type (GameManager when
	/// none is named), or a static one. A method that returns a coroutine is started on it.
	/// </summary>
	static string Press (string target, string argument)
	{
		int dot = target.LastIndexOf ('.');
		Type type = dot < 0 ? typeof (GameManager) : typeof (GameManager).Assembly.GetType (target.Substring (0, dot));
		string name = target.Substring (dot + 1);
		MethodInfo method = type?.GetMethods ().FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == (argument == null ? 0 : 1));
		if (method == null)
			return "no button " + target + (argument == null ? "" : " taking an argument");
		object component = null;
		if (!method.IsStatic) {
			component = typeof (Object).GetMethod ("FindObjectOfType").MakeGenericMethod (type).Invoke (null, null);
			if (component == null)
				return "no active " + type.Name;
		}
		object[] arguments = argument == null ? null : new [] { Convert.ChangeType (argument, method.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) };
		object result = Engine.Call (component, method, arguments);
		if (result is IEnumerator routine)
			((MonoBehaviour)component).StartCoroutine (routine);
		Engine.Frame ();
		return "pressed " + target + (result == null || result is IEnumerator ? "" : " = " + result);
	}

	/// <summary>
	/// One line: scene, level text, score, coins, combo, speed, cell, shield, time scale, the active
	/// panels and the shown messages.
	/// </summary>
	public static string Status ()
	{
		GameManager game = Object.FindObjectOfType<GameManager> ();
		if (game == null)
			return "scene " + SceneManager.GetActiveScene ().name;
		Vector3 position = game.playerController.transform.position;
		var panels = new [] { ("revive", game.revive_NoThanks_Parent), ("end level", game.gPanelEndLevel), ("tap to continue", game.tapToContinueUI), ("balloon", game.gBaloon), ("x2 offer", game.gX2Coin), ("cheat menu", game.cheatsToDisplay) };
		string messages = string.Join (", ", new [] { game.levelCompletedText.text, game.ouchFeedback.activeSelf ? game.ouchFeedback.GetComponent<UnityEngine.UI.Text> ().text : "" }.Where (m => m.Length > 0));
		return "scene " + SceneManager.GetActiveScene ().name + " | " + game.levelUI_SimpleText.text + " | score " + GameManager.score + " | coins " + GameManager.coins
			+ " | combo " + GameManager.pelletCombo + " | speed " + game.playerController.playerVelocity + " | cell (" + Math.Round (position.x) + ", " + Math.Round (position.z) + ")"
			+ " | shield " + (GameManager.shieldOn ? "on" : "off") + " | time x" + Time.timeScale
			+ " | panels: " + string.Join (", ", panels.Where (p => p.Item2.activeInHierarchy).Select (p => p.Item1)) + " | messages: " + messages;
	}
}
