using UnityEngine;

/// <summary>
/// Holds the level's spawn point; the scene places the maze itself.
/// </summary>
public class MazeBuilder : MonoBehaviour
{
	public static bool isBonusStage;
	public Transform playerSpawnPoint;

	public Vector3 GetPlayerSpawnPosition ()
	{
		return playerSpawnPoint.position;
	}
}
