/*
 * Plays the swayAndTurn clip on start. When a collider named Player that carries a Playerball
 * enters the trigger, it calls Baloon_Click on the GameManager object.
 */
using UnityEngine;

public class BaloonBonus : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
		if (anim != null)
			anim.Play ("swayAndTurn");

	}

	private void OnTriggerEnter (Collider co)
	{
		if (co.name == "Player") {
			Playerball thePlayer = co.GetComponent<Playerball> ();
			if (thePlayer != null) {
                GameObject.Find("GameManager").GetComponent<GameManager>().Baloon_Click();
			}
		}
		
	}

	private Animation anim;
}
