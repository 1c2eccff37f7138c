/*
 * Plays ExitMouth_Hunt on start. The first time a collider named Player enters the trigger, it
 * cross-fades to ExitMouth_One and awards 50 coins through GameManager. hasBeenCaught stops later
 * entries from paying again.
 */
using UnityEngine;

public class CuteCat_CatchMouth : MonoBehaviour
{
	private Animation anim;
	private bool hasBeenCaught = false;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
		if (anim != null)
			anim.Play ("ExitMouth_Hunt");
	}

	private void OnTriggerEnter (Collider co)
	{
		if (!hasBeenCaught) {
			if (co.name == "Player") {
				if (anim != null) {
					anim.CrossFade ("ExitMouth_One");
				}
				hasBeenCaught = true;
				GameObject.Find ("GameManager").GetComponent<GameManager> ().IncreaseCoins (50);
			}

		}
	}
}
