using UnityEngine;

/// <summary>
/// Each time a collider named Player enters the trigger, cross-fades the child Animation to
/// ExitMouth_One, if one was found.
/// </summary>
public class CuteCat_ExitMouthWhenSpottingPlayer : MonoBehaviour
{
	private Animation anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
	}

	private void OnTriggerEnter (Collider co)
	{
		if (co.name == "Player") {
			if (anim != null) {
				anim.CrossFade ("ExitMouth_One");
			}

		}
	}
}
