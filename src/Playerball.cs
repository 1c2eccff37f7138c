/*
 * Manages the ball's two trails, shield visuals and shadow colour. Start finds the
 * PlayerController and both trail renderers by object name. The trail methods switch both trails
 * together. ShieldOn and ShieldOff drive the Animator triggers and the emission colour. Each
 * physics step copies ColorManager's waypoint colour onto the shadow material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Playerball : MonoBehaviour {

    public PlayerController thePlayer;
	public TrailRenderer playerTrail;
	public TrailRenderer playerTrail1;

    [Range (2, 10)]
    public float shieldMaterialFadeSpeed;

    public ParticleSystem tailBonusParticleSys;

    private bool tailBonusEnabled = false;

    public void SetTailBonusEnabled(bool value)
    {

        tailBonusEnabled = value;
    }

    // Use this for initialization
    void Start () {
		// Needs objects named exactly Player, Player(Clone) and Shadower to exist when Start runs;
		// otherwise these lookups return null and the calls on them throw.
		thePlayer = GameObject.Find ("Player").GetComponent<PlayerController>();
		playerTrail = GameObject.Find ("Player(Clone)").GetComponentInChildren<TrailRenderer> ();
		playerTrail1 = GameObject.Find ("Shadower").GetComponent<TrailRenderer> ();
    }

    /// <summary>
    /// Records the time trails were enabled in tempTrailTimeValue.
    /// </summary>
    public void EnableTrail() {
        tempTrailTimeValue = Time.time;
        playerTrail.enabled = true;
        playerTrail1.enabled = true;
    }
    public void DisableTrail() {
        playerTrail.enabled = false;
        playerTrail1.enabled = false;
    }

    private float tempTrailTimeValue;
    public void HideTrailForCheatHidePlayer(float _delay) {

        StartCoroutine(HideTrailForCheatHidePlayer_Coroutine(_delay));
    }

    public void ShieldOn(float duration) {

        if (shieldSFXControl!=null) {
            // The float Random.Range gives -30 to 40, so randomScale lies between 0.97 and 1.04.
            // UpdateFluidColor applies it, and then the channel is set back to 1 within the same
            // call.
            float randomScale = 1f + (Random.Range(-3 * 10f, 4 * 10f) / 1000);
            shieldSFXControl.effectColor.g = randomScale;
            shieldSFXControl.UpdateFluidColor();
			// Emission is only raised when shieldSFXControl is assigned; ShieldOff sets it back to
			// transparent black.
			GetComponent<PostFxBlock> ().ownMaterial.SetColor ("_EmissionColor", new Color (75f, 75f, 75f, 1f));
			GetComponent<Animator> ().SetTrigger ("Shield_On");
            shieldSFXControl.effectColor.g = 1f;
            shieldSFXControl.UpdateFluidColor();
        }
    }

    public void ShieldOff() {
		if (GetComponent<Animator> () != null) {
			GetComponent<Animator> ().SetTrigger ("Shield_Off");
			GetComponent<PostFxBlock> ().ownMaterial.SetColor("_EmissionColor", new Color(0f, 0f, 0f, 0f));; // Turn back on the two full rings alpha value to 0 (full transparent)
		}
    }

    private IEnumerator HideTrailForCheatHidePlayer_Coroutine(float _delay) {

        // A trail time of 0 hides both trails; after _delay they return to 0.1 s. With the 1000 s
        // the cheat uses, they stay hidden for that long.
        playerTrail.time = 0.0f;
        playerTrail1.time = 0.0f;

        yield return new WaitForSeconds(_delay);
        playerTrail.time = 0.1f;
        playerTrail1.time = 0.1f;
    }

    public void PlayOuchSound() {
        GameObject.Find("GameManager").GetComponent<GameManager>().PlaySoundFromSource2(thePlayer.sound_Ouch, 1f); 
    }

    public Material shadowMaterial;
    void FixedUpdate() {

        // Runs a name lookup every physics step, but only writes the colour when it differs from
        // the waypoint colour.
        GameManager scriptRef = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (scriptRef != null) {
            if (shadowMaterial.color != scriptRef.GetComponent<ColorManager>().waypointsColor)
            {
                shadowMaterial.color = scriptRef.GetComponent<ColorManager>().waypointsColor;
            }
        }
    }

    public SFX_FluidControl shieldSFXControl;
}
