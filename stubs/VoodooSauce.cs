// Stand-in for the publisher's SDK: the A/B cohort comes from the GAME_COHORT environment variable
// (none by default); the game events are printed.
using System;
using UnityEngine;

public static class VoodooSauce
{
	public static string GetPlayerCohort ()
	{
		return Environment.GetEnvironmentVariable ("GAME_COHORT") ?? "";
	}

	public static void OnGameStarted ()
	{
		Debug.Log ("[publisher] game started");
	}

	public static void OnGameFinished (bool levelComplete, float score)
	{
		Debug.Log ("[publisher] game finished, complete " + levelComplete + ", score " + score);
	}

	public static void ShowCohortDebugMenu ()
	{
		Debug.Log ("[publisher] cohort debug menu, cohort '" + GetPlayerCohort () + "'");
	}
}
