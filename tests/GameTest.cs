using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh from the splash scene, on Android, with an empty save folder
/// and the engine's log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		Application.platform = RuntimePlatform.Android;
		Environment.SetEnvironmentVariable ("GAME_COHORT", null);
		GoogleMobileAds.Common.AdPlayer.skipNextRewarded = false;
		Console.SetOut (log);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	protected static GameManager Game => Object.FindObjectOfType<GameManager> ();
	protected static PlayerController Player => Game.playerController;
	protected static string Scene => SceneManager.GetActiveScene ().name;
	protected static string SavePath => Path.Combine (Application.persistentDataPath, "playerInfo.dat");

	/// <summary>
	/// Taps through the splash into Main and waits until input is on.
	/// </summary>
	protected static GameManager Play (params string[] args)
	{
		Host.Start (args);
		Do ("tap", "wait 0.6");
		return Game;
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Host.Run (command);
	}

	protected static void SaveLevel (int level, int coins = 0, bool hapticsDisabled = false)
	{
		File.WriteAllText (SavePath, "{\"savedCurrentLevel\":" + level + ",\"savedCoins\":" + coins + ",\"savedHapticsDisabled\":" + (hapticsDisabled ? "true" : "false") + "}");
	}

	protected static T Find<T> (string name) where T : Component => GameObject.Find (name).GetComponent<T> ();

	protected static Vector3 Cell => Player.transform.position;
}
