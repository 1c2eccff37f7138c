using System;
using UnityEngine;

/// <summary>
/// Counters that outlive a scene, kept in PlayerPrefs, and small text helpers.
/// </summary>
public static class GameUtils
{
	private const string KEY_TOTAL_BALOON = "TOTAL_BALOON";
	private const string KEY_BALOON_HAS_DISPLAY = "BALOON_HAS_DISPLAY";
	private const string KEY_TOTAL_DIE = "TOTAL_DIE";
	private const string KEY_COUNT_INTER = "COUNT_INTER_";
	private const string KEY_TIME_LAST_INTER = "TIME_LAST_INTER";

	public static void AddBaloon ()
	{
		Increment (KEY_TOTAL_BALOON);
	}

	public static int TotalBaloon ()
	{
		return PlayerPrefs.GetInt (KEY_TOTAL_BALOON, 0);
	}

	public static void ResetBaloon ()
	{
		PlayerPrefs.SetInt (KEY_TOTAL_BALOON, 0);
	}

	/// <summary>
	/// How many balloon displays a run allows; one on a fresh install and after each reset.
	/// </summary>
	public static int GetTotalBaloonHasDisplay ()
	{
		return PlayerPrefs.GetInt (KEY_BALOON_HAS_DISPLAY, 1);
	}

	public static void ResetDisplayBaloon ()
	{
		PlayerPrefs.SetInt (KEY_BALOON_HAS_DISPLAY, 1);
	}

	/// <summary>
	/// Counts a death; LevelComplete resets the count.
	/// </summary>
	public static void Died ()
	{
		Increment (KEY_TOTAL_DIE);
	}

	public static int TotalDie ()
	{
		return PlayerPrefs.GetInt (KEY_TOTAL_DIE, 0);
	}

	public static void ResetDieCounter ()
	{
		PlayerPrefs.SetInt (KEY_TOTAL_DIE, 0);
	}

	public static void ShowLog (string message)
	{
		Debug.Log (message);
	}

	/// <summary>
	/// Minutes and seconds, for example 125 gives "2:05".
	/// </summary>
	public static string Time (float seconds)
	{
		int total = (int)seconds;
		return total / 60 + ":" + (total % 60).ToString ("00");
	}

	/// <summary>
	/// Counts the interstitials shown today, under one key per day.
	/// </summary>
	public static void AddTotalCountInterToday ()
	{
		Increment (KEY_COUNT_INTER + DateTime.Now.ToString ("yyyyMMdd"));
	}

	private static void Increment (string key)
	{
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key, 0) + 1);
	}

	public static void SetTimeLastInterstitial ()
	{
		PlayerPrefs.SetString (KEY_TIME_LAST_INTER, DateTime.Now.ToString ("o"));
	}
}
