/*
 * When an object tagged Player enters and doesBonusColorSchemeRequested is false, adds 5 coins and
 * plays sound_Click at pitch 0.85 on source 3 through the GameManager object. With the flag set,
 * entry does nothing.
 */
using UnityEngine;

public class GoldenPellet : MonoBehaviour
{
	public GameObject feedbackToSpawn;

    public bool doesBonusColorSchemeRequested = false;

    public Playerball playerTracker;

	private void OnTriggerEnter (Collider co)
	{
		if (co.tag == "Player") {
            if (!doesBonusColorSchemeRequested)
            {
                GameObject.Find("GameManager").GetComponent<GameManager>().IncreaseCoins(5);
                var theSoundPlayer = GameObject.Find("GameManager").GetComponent<GameManager>();
                theSoundPlayer.PlaySoundFromSource3(theSoundPlayer.sound_Click, 0.85f);
            }
		}
    }
}
