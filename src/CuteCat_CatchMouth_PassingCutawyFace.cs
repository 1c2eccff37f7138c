using UnityEngine;

/// <summary>
/// A mouth that plays its eat animation on contact, limited by a simple cooldown.
/// </summary>
public class CuteCat_CatchMouth_PassingCutawyFace : MonoBehaviour
{
	private Animation anim;

	private float eatCooldown = 0.1f;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
	}

	void Update ()
	{
		eatCooldown += Time.deltaTime;
	}

	private void OnTriggerEnter (Collider co)
	{
		if (co.name == "Player") {
			if (anim != null) {
				// eatCooldown grows with time, so the eat plays again once 0.1 seconds have passed.
				if (eatCooldown > 0.1f) {
					anim.CrossFade ("ExitMouth_Eat");
					var theSoundPlayer = co.GetComponent<Playerball> ();
					theSoundPlayer.PlayOuchSound ();

					eatCooldown = 0;
				}

				else {
					eatCooldown = 0.06f;
				}
			}
			

		}
	}
}
