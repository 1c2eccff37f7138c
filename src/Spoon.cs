/*
 * Tracks whether this object overlaps a collider tagged tail: entering sets the flag and leaving
 * clears it. With two tail objects inside, leaving one clears the flag while the other still
 * overlaps.
 */
using UnityEngine;

public class Spoon : MonoBehaviour
{
	private bool collidedWithTailObject = false;

	public bool CollidedWithTailObject { get => collidedWithTailObject; set => collidedWithTailObject = value; }

	private void OnTriggerEnter (Collider co)
	{
		if (co.tag == "tail") {
			Debug.Log ("I've hit smth with tag tail");
			CollidedWithTailObject = true;
		}
	}

	private void OnTriggerExit (Collider co)
	{
		if (co.tag == "tail") {
			Debug.Log ("I've hit vs tail");
			CollidedWithTailObject = false;
		}
	}
}
