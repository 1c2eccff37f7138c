/*
 * Controls the player snake's head. Start sets up the hue values, the property block and the skin
 * colours, then places the player at the first buffered position. Each FixedUpdate moves it along
 * the position buffer, closes a mouth opened by a swipe while moving and updates the shield bar.
 * Trigger contacts drive play: enemies kill the player unless the shield or a long swipe is
 * active, speed boosts start SpeedUpSwipe, speed gauges grow the pellet combo or request an
 * interstitial, and shield gauges start the timed BuffMove shield. Die reports to
 * GameManager.GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DigitalRubyShared;
using MoreMountains.NiceVibrations;

public partial class PlayerController : MonoBehaviour
{
	//Declaring variables for the gameobject types
	public enum Direction
	{
		Forward,
		Backward,
		Right,
		Left}

	;

	public enum SnakeColorType
	{
		jet,
		rainbow,
    };

	public SwipeGestureRecognizerDirection gestureDirection;
	public GameObject enemyObj;
	public GameObject playerBody;

	Rigidbody rb;

	public Playerball playerScript;
	IEnumerator coroutine;
	IEnumerator coroutinescreenshake;
	public GameObject speedUpParticle;
	public static string newSwipeDirection;
	public AudioClip sound_Ouch;

	/*********************** Buff Changes ********************/
	public GameObject triggerColl;
	public GameObject shape_Side_Normal;
	
	public GameObject mouthTop;
	public GameObject mouthBottom;

    public Renderer mouthOuter;

    public AudioSource KissSound;
	public AudioSource ShieldGainedSound;
	bool Buffs = false;


    public GameObject speedUpFeedback;
    public Animation speedGaugeAnim;
    public GameObject speedChargingParticle;

	/*********************** Buff Changes Ends ********************/


	/*********************** Long Swipe Changes ********************/

	public Vector3 movePos = new Vector3 (0, 0.4f, 0);
	IEnumerator longSwipeMove;
	public bool canSwipeMoveEnemy;

	/// <summary>
	/// Static touch flag: while it is true, touching an enemy without a shield does not kill the
	/// player.
	/// </summary>
	public static bool swipeMoveStatus; //Touch status
	/*********************** Long Swipe Changes Ends ********************/
	Animation anim;

    /*********************** Skin Changes ********************/

    public float jetHue;
    public float bluestripesHue;
    public float rainbowHue;

    private MaterialPropertyBlock _propBlock;

    public Renderer emissionRenderer;
    private float emissionHue;
    private Renderer meshRenderer;

    public Renderer outerRim;
    public Renderer outerRim_B;

    public Renderer innerRim;

    public Renderer vingetteRow_A;
    public Renderer vingetteRow_B;
    public Renderer vingetteRow_C;

    public Renderer innerGlow_A;
    public Renderer innerGlow_B;
    public Renderer innerGlow_C;
    public ParticleSystem feedBackOnHighCombo;

    public GameObject shieldMeshModelRef;

	public GameManager gameScript;
	public GameObject ouchParts;
	public GameObject[] gotTailBlock;

	
	public LayerMask raycastCheckMask;

	/*********************** More Level Patterns ********************/
	public Renderer rendererInside1stRing, rendererInteriorRing, rendererEdge, rendererOuterRing, rendererBG;
	/*********************** More Level Patterns Ends ********************/

	// Use this for initialization
	void Start ()
	{
		shieldOn = false;

		// ColorManager's static colour selection is cleared on every Start, since statics survive
		// scene loads.
		ColorManager.activeColorIndexCollection = null;
		ColorManager.setActiveColorIndexCollection = false;

		Debug.LogWarning ("16) PLAYERCONTROLLER.CS >> START");

        jetHue = 1.5f;//difference between fluid G channel and Outer rim h
        bluestripesHue = 0.9f;//difference between fluid G channel and Outer rim h
        rainbowHue = 1.12f;

        emissionHue = 2.25f;//difference between fluid G channel and Emissive h


        _propBlock = new MaterialPropertyBlock();
        meshRenderer = GetComponent<Renderer>();
        
		// The shield effects may be unassigned, so each one is checked before its green channel is
		// set to emissionHue.
		if(shield_ActuaSFX!=null)
        shield_ActuaSFX.effectColor.g = emissionHue;

		if (shield_PreSFX != null)
			shield_PreSFX.effectColor.g = emissionHue;


        thePlayerTransform = transform;
        playerVelocity = 0;

		// Places the player at the first buffered position before any movement, and isMoving
		// starts false.
		SetNextPosition(lastComputedDirection, nextPositionBuffer.last);
		thePlayer.transform.position = nextPositionBuffer.v;

        isMovingToNextPosition = false;
		rb = GetComponent<Rigidbody> ();

		isMoving = false;

		/*********************** Buff Changes ********************/
		triggerColl.SetActive (false);
		// The eating trigger and the lower mouth stay off until BuffMove turns them on.
		mouthBottom.SetActive (false);

		/*********************** Buff Changes Ends ********************/

		swipeMoveStatus = false;
		canSwipeMoveEnemy = false;

        /*********************** Skin Changes ********************/
        if (skinType == 0)
        {
            // Skins 0 and 1 colour every rim, vignette row, the body and the glows. Skin 2 only
            // sets the vignette rows and the body to black, so the other materials keep their
            // current colours. Reading .material gives each renderer its own material instance.
            outerRim.material.color = new Color32(0, 0, 0, 224);
            outerRim_B.material.color = new Color32(227, 5, 179, 200);
            innerRim.material.color = new Color32(0, 0, 0, 255);

            vingetteRow_A.material.color = new Color32(0, 0, 0, 255);
            vingetteRow_B.material.color = new Color32(0, 0, 0, 255);
            vingetteRow_C.material.color = new Color32(0, 0, 0, 255);

            meshRenderer.material.color = new Color32(0, 0, 0, 255);

            innerGlow_A.material.color = new Color32(180, 0, 70, 255);
            innerGlow_B.material.color = new Color32(38, 13, 255, 200);
            innerGlow_C.material.color = new Color32(237, 4, 236, 200);

        }
        else if (skinType == 1)
        {
            outerRim.material.color = new Color32(255, 255, 255, 255);
            outerRim_B.material.color = new Color32(0, 255, 158, 255);
            innerRim.material.color = new Color32(255, 255, 255, 255);

            vingetteRow_A.material.color = new Color32(255, 255, 255, 255);
            vingetteRow_B.material.color = new Color32(255, 255, 255, 255);
            vingetteRow_C.material.color = new Color32(255, 255, 255, 255);

            meshRenderer.material.color = new Color32(255, 255, 255, 255);

            innerGlow_A.material.color = new Color32(218,255,0,255);
            innerGlow_B.material.color = new Color32(255,228,0, 255);
            innerGlow_C.material.color = new Color32(0,73, 255, 255);

        }
        if (skinType == 2)
        {
            vingetteRow_A.material.color = new Color32(0, 0, 0, 255);
            vingetteRow_B.material.color = new Color32(0, 0, 0, 255);
            vingetteRow_C.material.color = new Color32(0, 0, 0, 255);

            meshRenderer.material.color = new Color32(0, 0, 0, 255);
        }

        /*********************** Skin Changes ********************/
    }
    int dieCounter = 0;
	/// <summary>
	/// Clears GameManager's shield flag and starts EndShield, then calls GameOver synchronously
	/// before hiding the colliderFilter object.
	/// </summary>
	public void Die()
    {
        dieCounter++;
        GameManager.shieldOn = false;
        StartCoroutine(EndShield());
        gameScript.GameOver ();
        colliderFilter.gameObject.SetActive(false);
    }
	//Feedback when Super Goal is activated!
	public void touchGoldBall ()
	{
	}

	/// <summary>
	/// Turns every tail block collider on or off: GameOver passes false and Revive passes true.
	/// Every entry must carry a Collider.
	/// </summary>
	public void ToggleCollision(bool b)
	{
		for (int i = 0; i < gotTailBlock.Length; i++)
		{

			gotTailBlock[i].GetComponent<Collider>().enabled = b;

		}


	}
    #region Prop
    public Transform thePlayerTransform { get; private set; }
    /// <summary>
    /// To move the player
    /// </summary>
    public float playerVelocity { get; private set; }

    /// <summary>
    /// SpeedUpSwipe also writes playerVelocity directly, setting it to 12.
    /// </summary>
    public void SetMoveSpeed(float value)
    {
        playerVelocity = value;
    }
    #endregion
    void FixedUpdate ()
    {
        Vector3 localInput = thePlayer.transform.InverseTransformPoint(nextPositionBuffer.last);

        // Moves every physics step whether or not isMoving is set; the player's rotation is
        // combined with a fixed Euler offset first.
        movePlayer(thePlayer.transform.rotation * Quaternion.Euler(-90, 0, 90), nextPositionBuffer);

		if (isMoving) {

            // While moving, a mouth opened by a swipe, not by itself, is closed again.
            if (!mouthOpennedByItself && mouthOpennedBySwipe)
            {
                CloseMouth();
            }
        }
        
        if (GameManager.shieldOn == true) {
			// remainingDuration is 1 - (Time.time - reviveCD_Duration), clamped to 0–1, and the
			// bar is (1 - remainingDuration)·2. With a duration of 6, the bar is 0 up to 6 s, 0.5
			// at 6.25 s and 1 at 6.5 s. Later values above 1 are clamped by Image.
			float remainingDuration = 1-((Time.time - GameManager.reviveCD_Duration)/1*1);
			float halfDuration = 2/2;
			float barValue_first;
			float barValue_second;

				barValue_first = (halfDuration - Mathf.Clamp(remainingDuration, 0, 1f))*(2);
				barValue_second = remainingDuration*(2);
                fade_Shield_CD.fillAmount = barValue_first;
            


        }

	} //Fixed Update


	void OnTriggerEnter (Collider other)
	{
        // Reaching an EndLevel trigger completes the level directly, without the pellet count.
        if(other.tag == "EndLevel") {
            gameScript.LevelComplete();

        }

		//Player colliding on Enemy
        Vector3 throwDir;
		// Without a shield and outside a long swipe, an enemy kills the player: the mouth parts
		// and the eating trigger go off, Die runs, and the body is pushed along the enemy-to-body
		// vector times 100. The whole death depends on KissSound being assigned; without it the
		// contact is only logged.
		if (other.transform.tag == "enemy")
        {
            if (!shieldOn)
            {
                //Check if shield is triggered, when activated enemy is instantly killed!
                if (!swipeMoveStatus)
                {
                    if (KissSound != null)
                    {
                        mouthTop.SetActive(false);
                        mouthBottom.SetActive(false);
                        triggerColl.SetActive(false);
                        mouthOpen.style.displaySettings.formulaExtraBrightness = 0f;
                        Die();

                        throwDir = playerBody.transform.position - other.transform.position;

                        playerBody.GetComponent<Rigidbody>().AddForce(throwDir * 100);

                        if (AllGameManager.Instance.hapticsDisabled == false)
                        {
                            AllGameManager.Instance.SetCollisionHaptic(HapticTypes.Failure);

                        }


                    }
                    else
                    {
                        Debug.Log("LTCHKISS 04 - PLAYERSCRIPT >> KISSSOUND WAS NULL!");
                    }

                }

            }
            else
            {
                // With the shield on, enemies raise the pellet combo instead and are sent away
                // through EnemyScript, if they carry one.
                GameManager.pelletCombo++;
                var localRef = other.gameObject.GetComponent<EnemyScript>();
                if(localRef!= null)
                {
                    localRef.MoveAwayFromPlayer();
                }
                
            }

        }  

        // The boost is hidden on contact; OnTriggerExit turns a speedBoost object back on when it
        // leaves this trigger.
        if (other.transform.tag == "speedBoost")
        {
            other.gameObject.SetActive(false);
			speedUpParticle.SetActive (true);
			// Started by name; SpeedUpSwipe sets the speed to 12 and hides this particle after one
			// second.
			StartCoroutine ("SpeedUpSwipe");

            if (AllGameManager.Instance.hapticsDisabled == false)
            {
                AllGameManager.Instance.SetCollisionHaptic(HapticTypes.Failure);

            }

        }


        // Gauges only count without a shield and once Time.time has passed 3 seconds. At a combo
        // of 69 or more, the shield feedback plays and an interstitial is requested, while the
        // gauge object stays active. Below 69, the gauge is used up and the combo grows by a
        // truncated quarter plus one: 10 becomes 13 and 3 becomes 4.
        if ((other.transform.tag == "speedGauge") && shieldOn == false && Time.time > 3)
        {
            if (GameManager.pelletCombo >= 69)
            {
                speedUpFeedback.GetComponent<Animation>().enabled = true;
                speedUpFeedback.GetComponent<Animation>().Play("ShieldGaugeFeedback_In");
                speedUpFeedback.SetActive(true);
                speedGaugeAnim.enabled = true;
                speedChargingParticle.GetComponent<ParticleSystem>().enableEmission = false;

                // If the ad manager's HavePass is true, ShowInterstitial runs its closed handling
                // at once instead of showing an ad.
                MyAdManager.Instance.ShowInterstitial();
                gameScript.play_giftbox.Play();

                if (AllGameManager.Instance.hapticsDisabled == false)
                {
                    AllGameManager.Instance.SetCollisionHaptic(HapticTypes.Success);

                }
            }
            else
            {
                if(other.gameObject!= null)
                    other.gameObject.SetActive(false);
                GameManager.pelletCombo += (int)(GameManager.pelletCombo * 0.25f);
                GameManager.pelletCombo++;
                speedUpFeedback.GetComponent<Animation>().enabled = true;
                speedUpFeedback.GetComponent<Animation>().Play("SpeedGaugeFeedback_In");
                speedUpFeedback.SetActive(true);
                gameScript.play_comboregain.Play();

                if (AllGameManager.Instance.hapticsDisabled == false)
                {
                    AllGameManager.Instance.SetCollisionHaptic(HapticTypes.Success);

                }
            }
		}

		// Shield gauges are only used up while the shield is off, so touching one during BuffMove
		// does nothing.
		if (other.transform.tag == "ShieldGauge") {

            if (shieldOn == false)
            {
                other.gameObject.SetActive(false);


                StartCoroutine("BuffMove");

                if (AllGameManager.Instance.hapticsDisabled == false)
                {
                    AllGameManager.Instance.SetCollisionHaptic(HapticTypes.Selection);

                }
            }
		}

    }

    void OnTriggerStay(Collider other)
    {
		// Any overlapping trigger switches the third child's trail back on, so the child order of
		// this object must stay fixed.
		if (!transform.GetChild(2).GetComponent<TrailRenderer>().enabled)
        {
            transform.GetChild(2).GetComponent<TrailRenderer>().enabled = true;
        }
    }

    /*********************** Buff Changes ********************/
    //activates mouthBottom, "Eating" other meshes and signal move left
    IEnumerator BuffMove ()
	{
        // The shield lasts about 2.1 seconds, 0.1 s before the mouth animations and 2 s after
        // them, matching the 2.1 passed to ShieldOn. The pellet combo is spent at the start.
        GameManager.pelletCombo = 0;
		shieldOn = true;
		playerScript.ShieldOn (2.1f);

		triggerColl.SetActive (true);

        mouthClosed.style.displaySettings.formulaExtraBrightness = 0f;
        // This factor of 5, and the one in SpeedUpSwipe, is divided back out in OnTriggerExit when
        // a Player-tagged collider leaves.
        mouthOpen.style.displaySettings.formulaExtraBrightness *= 5f;

		shape_Side_Normal.SetActive (false);
		mouthBottom.SetActive (true);
		mouthTop.SetActive (false);

        KissSound.volume = 1f;

        innerGlow_C.material.color = new Color32(200, 10, 150, 255);
        innerGlow_B.material.color = new Color32(180, 0, 70, 255);
        innerGlow_A.material.color = new Color32(150, 10, 200, 255);
        shield_ActuaSFX.mustIncrease = true;
		yield return new WaitForSeconds (0.1f);
		ShieldGainedSound.volume = 1f;
		ShieldGainedSound.loop = true;
		ShieldGainedSound.Play ();
        if (AllGameManager.Instance.hapticsDisabled == false)
        {
            AllGameManager.Instance.SetLoopingHaptic(HapticTypes.LightImpact);
        }

        // The mouth side follows MoveLeftRight.dir on the object named Ball Body: a positive value
        // plays the right-side clips, anything else the left. The Animation is read from child 7
        // of child 0, so that hierarchy must stay in place.
        if (GameObject.Find ("Ball Body").GetComponent<MoveLeftRight> ().dir > 0) {
			anim = transform.GetChild (0).transform.GetChild (7).GetComponent<Animation> ();

			if (anim != null) {
				anim.Play ("Mouth_Move_Right");
				anim.Play ("Mouth_Move_Right_Open");
				anim.CrossFadeQueued ("Mouth_Open_Close");
				anim.CrossFadeQueued ("Mouth_Open_Loop", 0.4f,PlayMode.StopAll);
			}
		} else {
			anim = transform.GetChild (0).transform.GetChild (7).GetComponent<Animation> ();
			if (anim != null) {
				anim.Play ("Mouth_Move_Left");
				anim.Play ("Mouth_Move_Left_Open");
				anim.CrossFadeQueued ("Mouth_Open_Close");
				anim.CrossFadeQueued ("Mouth_Open_Loop", 0.4f,PlayMode.StopAll);

			}		
		}

		yield return new WaitForSeconds (2.0f);

        // After the shield time, the glow colours, mouth meshes, shield effect, sounds and looping
        // haptic are restored in reverse of the setup above.
        innerGlow_C.material.color = new Color32(255, 0, 220, 255);
        innerGlow_A.material.color = new Color32(218, 255, 0, 220);
        innerGlow_B.material.color = new Color32(38, 13, 255, 200);

        shape_Side_Normal.SetActive (true);
		mouthBottom.SetActive (false);
		mouthTop.SetActive (true);


        shield_ActuaSFX.mustIncrease = false;
		shieldOn = false;
		playerScript.ShieldOff ();
        KissSound.volume = 0f;
		ShieldGainedSound.loop = false;
		ShieldGainedSound.volume = 0f;
        if (AllGameManager.Instance.hapticsDisabled == false)
        {
            AllGameManager.Instance.StopLoopingHaptic();
        }

    }

	/*********************** Buff Changes Ends ********************/
	/*** SPEED UP PATTERN & FIX DOUBLE PELLET POWER UP*/
	IEnumerator SpeedUpSwipe ()
	{
        // Sweeps particles, brightens the mouth and plays the same side-dependent mouth clips as
        // BuffMove, then sets the speed to 12. The speed stays at 12 after the coroutine ends,
        // until SetMoveSpeed is called again.
        GetComponent<ParticleSweeper>().ActivateParticleSweeper();

		mouthOpen.style.displaySettings.formulaExtraBrightness *= 5f;

		if (GameObject.Find ("Ball Body").GetComponent<MoveLeftRight>().dir > 0) 
		{
			anim = transform.GetChild (0).transform.GetChild (7).GetComponent<Animation> ();
			
			if (anim != null) {
				anim.Play ("Mouth_Move_Right");
				anim.Play ("Mouth_Move_Right_Open");
				anim.CrossFadeQueued ("Mouth_Open_Close");
                anim.CrossFadeQueued("Mouth_Open_Loop", 0.4f, PlayMode.StopAll);
			}
		} else 
		{
			anim = transform.GetChild (0).transform.GetChild (7).GetComponent<Animation> ();

			if (anim != null) {
				anim.Play ("Mouth_Move_Left");
				anim.Play ("Mouth_Move_Left_Open");
				anim.CrossFadeQueued ("Mouth_Open_Close");
                anim.CrossFadeQueued("Mouth_Open_Loop", 0.4f, PlayMode.StopAll);

            }
		}

		playerVelocity = 12f;
		yield return new WaitForSeconds (1);
		speedUpParticle.SetActive (false);
	}

	/// <summary>
	/// Undoes the mouth brightening when a Player-tagged collider leaves, and reactivates a
	/// speedBoost object that leaves.
	/// </summary>
	void OnTriggerExit (Collider co)
	{
		if (co.transform.tag == "Player") {
			mouthOpen.style.displaySettings.formulaExtraBrightness /= 5f;
		} else if (co.transform.tag == "speedBoost") {
			co.gameObject.SetActive (true);
		}
	}
}
