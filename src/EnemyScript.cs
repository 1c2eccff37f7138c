using UnityEngine;

/// <summary>
/// An enemy in the maze; a player with a shield pushes it away.
/// </summary>
public class EnemyScript : MonoBehaviour
{
	public float pushDistance = 3f;

	public void MoveAwayFromPlayer ()
	{
		Vector3 away = transform.position - GameObject.Find ("Player").transform.position;
		transform.position += away.normalized * pushDistance;
	}
}
