using UnityEngine;

/// <summary>
/// Moves the confetti rain up while enabled.
/// </summary>
public class ConfettiMoveUp : MonoBehaviour
{
	public float speed = 10f;

	void Update ()
	{
		transform.position += Vector3.up * speed * Time.deltaTime;
	}
}
