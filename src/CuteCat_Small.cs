/*
 * Plays SmallCat_HuntEat on the child Animation when the object starts, if one exists.
 */
using UnityEngine;

public class CuteCat_Small : MonoBehaviour
{
	private Animation anim;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren<Animation> ();
		if (anim != null)
			anim.Play ("SmallCat_HuntEat");
	}
}
