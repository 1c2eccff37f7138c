using UnityEngine;

/// <summary>
/// Tells which way the body last moved sideways: dir is 1 for right, -1 for left.
/// </summary>
public class MoveLeftRight : MonoBehaviour
{
	public float dir = 1f;
	private float lastX;

	void Update ()
	{
		float moveX = transform.position.x - lastX;
		if (moveX != 0f) {
			dir = Mathf.Sign (moveX);
		}
		lastX = transform.position.x;
	}
}
