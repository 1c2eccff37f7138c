/*
 * Plays CatHuge_SpinAndCrawl on the child Animation at start. A collider named Player entering the
 * trigger only writes a log message.
 */
using UnityEngine;

public class CuteCat_Huge : MonoBehaviour
{
	private Animation anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
		if (anim != null)
			anim.Play ("CatHuge_SpinAndCrawl");
	}

	private void OnTriggerEnter (Collider co)
	{
		if (co.name == "Player") {
			Debug.Log ("Cat has caught player - GAME OVER!");
		}
	}

}
