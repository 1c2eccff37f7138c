/*
 * Exposes one Inspector-assigned GameObject reference, triggerColl.
 */
using UnityEngine;

public class CuteCat_ShadowProj : MonoBehaviour
{
	public GameObject triggerColl;
}
