/*
 * Runs one play session. Awake resets statics, loads the save file, takes over a carried
 * ScoreKeeper and an optional CheatSettings object, applies the A/B cohort flags and passes speeds
 * to PlayerController; Start builds the level ID, places the spawn and starts a staged intro.
 * During play, pickups and the player call in for pellets, coins, score and sound, and Update runs
 * the balloon and free-coin timers. Game over, level completion and MyAdManager's rewarded
 * callbacks all end in Restart, which reloads scene 1. Progress persists as JSON through Save and
 * Load, and a ScoreKeeper carries score and sublevel into the next scene.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;
using GameAnalyticsSDK;

public class GameManager : MonoBehaviour
{
	public Text txtCoin;
	public Text txtCoinEarn;
	public GameObject gBaloon;
	public GameObject gX2Coin;
	public GameObject gFreeCoin;
	public Image imgFade;
	public Text txtTimeCountDown;
	public GameObject gPanelEndLevel;
	private bool playerHasWin;
	private bool playerHasUseX2;
	private bool hasCatchBaloon;
	public Playerball playerBall;
	public PlayerController playerController;
	public GameObject swipeInputReceiver;
	public SleekRender.SleekRenderSettings sleekSettingsObj;
	public MazeBuilder mazeBuilder;
	public GameObject gameStarter;
	public float playerMoveSpeedDefault;
	public float swipeSpeedBoost;
	public float fovIncreaseWhenSpeedUp;
	public float comboNeededForShield;
	public float shieldDuration;
	public float shieldFadeDur;
	public float enemyRespawnDuration;
	public Text levelCompletedText;
	public GameObject congratulationText_Parent;
	public Text congratulationText;
	public Text coinsUI;
	public Text shopCoinsUI;
	public Text scoreUI;
	public Text highScoreUI;
	/// <summary>
	/// These statics outlive scene reloads. Awake zeroes currentLevel and coins before Load, while
	/// hapticsDisabled keeps its previous value unless the save file holds one.
	/// </summary>
	public static int currentLevel;
	public static int coins;
	public static bool hapticsDisabled;
	public Text levelUI_SimpleText;
	public GameObject levelUI_progressDots;
	public Text levelUI_CurLv_Text;
	public Text levelUI_NxtLv_Text;
	public Image[] subLevel_Icons;
	public GameObject quickRestartButton;
	public GameObject endLevelRestartButton;
	public GameObject swipeAnimParent;
	public GameObject revive_NoThanks_Parent;
	public GameObject respawnCD;
	public Text respawnCDText;
	public GameObject ouchFeedback;
	/// <summary>
	/// Set to 1 in Awake and reduced by each Revive.
	/// </summary>
	private int continuesLeft;
	public static bool shieldOn;
	/// <summary>
	/// Set to 6 in Awake. It is the delay before tap-to-continue appears while the revive choice is
	/// on screen, and PlayerController also reads it for its shield bar.
	/// </summary>
	public static float reviveCD_Duration;
	public static bool gameOver;
	public static int score;
	public static int highScore;
	public static int activeColorIndex;
	public ColorManager colorManager;
	public Camera cam;
	public GameObject camDummy;
	public RectTransform[] ui_to_MoveUp_OnIpad;
	public GameObject cheatsToDisplay;
	public GameObject cheatBGPlate;
	public GameObject cheatFingerTracker;
	public GameObject cheatShadowProj;
	public GameObject cheatHiddenPlayerRefPoint;
	public GameObject cheatFixedCam_MoveControls;
	private bool hapticsSupported;
	public GameObject endGameMessagePage1;
	public GameObject endCinematic;
	public ParticleSystem confettiRain;
	public ParticleSystem confettiExplosion;
	public ParticleSystem confettiExplo_Big;
	public ParticleSystem confettiFail_L;
	public ParticleSystem confettiFail_R;
	private int currentCheckpointIndex;
	public GameObject ballRespawnParticle;
	public FadeOutManager fadeManager;
	private bool isShowingCP;
	/// <summary>
	/// One entry per skin index, holding the string available or locked.
	/// </summary>
	public static string[] skinStates;
	public static int currentSkinIndex;
	private int skinMaxNumber;
	public GameObject[] ui_To_Disable_At_Start;
	public static string currentGameMode;
	private Canvas noAdsCanvas;
	public static float camDefaultFov;
	public GameObject comboGaugeParent;
	public Image comboGaugeFilling;
	public static int pelletCombo;
	public static int enemyCombo;
	private float shieldRemainTime;
	public CamMover camMover;
	private bool shieldIsTurningOff;
	public GameObject wowFeedback;
	private Animator wowFeedbackAnimator;
	private GameObject scoreKeeper;
	public AudioSource audiosource1;
	public AudioSource audiosource2;
	public AudioSource audiosource3;
	public AudioSource play_giftbox;
	public AudioSource play_comboregain;
	public AudioClip sound_BallExpl;
	public AudioClip sound_Click;
	public AudioClip sound_PassNearTail;
	public AudioClip sound_EndMap;
	public AudioClip sound_ShieldOn;
	public AudioClip sound_ShieldOff;
	private Color vignetteDefaultColor;
	private int totalPellets;
	public GameObject exitPole;
	public GameObject exitPoleRefPos;
	public GameObject playerTrail_ForIntroAnim;
	public GameObject particleDust;
	public GameObject particleDust_Burst;
	public static int currentSubLevel;
	public static bool subLevelSystem;
	public static int subLevelsPerLevel;
	public static bool isUsingBGArt;
	public static bool usingStrongHaptics;
	public static bool noAdsBeforeLv5;
	public static bool changeColorEveryLevel;
	public static bool moreLevelPatterns;
	public static bool isUsingFixedCam;
	public static bool usingSpecialLevels;
	public GameObject tapToContinueUI;
	public Image settingButtonImage;
	private string levelID;
	public GameObject bonusStageUI;
	/// <summary>
	/// Coins paid by the last caught balloon, 10 or 15; the x2 reward pays double this amount.
	/// </summary>
	private int curCoinEarn;
	private float curTimeCountDown;
	/// <summary>
	/// The amount HandleVideoClose shows after a rewarded ad; 0 means nothing is shown.
	/// </summary>
	private int _coinEarnByVideo;
	/// <summary>
	/// Seconds of scaled time left before BaloonApear shows the balloon again.
	/// </summary>
	private float _timeBaloon = 5f;

	private void Awake ()
	{
		Time.timeScale = 1f;
		highScore = 0;
		gameOver = false;
		hasCatchBaloon = false;
		// currentLevel, coins, highScore and the skin index are zeroed before Load, so a missing
		// or unreadable save starts a fresh profile.
		currentLevel = 0;
		coins = 0;
		skinMaxNumber = 100;
		currentSkinIndex = 0;
		hapticsSupported = true;
		Load ();
		Debug.Log ("LOADED FILE - Level is: " + currentLevel);
		Debug.Log ("HAPTIC DISABLED = " + hapticsDisabled.ToString ());
		pelletCombo = 0;
		enemyCombo = 0;
		// Swipe input stays off until DelayedStart turns it back on at the end of the intro.
		swipeInputReceiver.SetActive (false);
		subLevelsPerLevel = 3;

		// The array is built only when neither a save nor an earlier scene supplied one: index 0
		// is available and indices 1 to 99 are locked.
		if (skinStates == null) {
			skinStates = new string[skinMaxNumber];
			skinStates [0] = "available";
			for (int i = 1; i < skinMaxNumber; i++) {
				skinStates [i] = "locked";
			}
		}

		// A ScoreKeeper that survived the last scene load means the run continues with its
		// sublevel and score. Without one, the run starts at sublevel 1 with score 0.
		scoreKeeper = GameObject.FindGameObjectWithTag ("ScoreKeeper");
		if (scoreKeeper != null) {
			currentGameMode = "continue";
			currentSubLevel = scoreKeeper.GetComponent<ScoreKeeper> ().GetSublevel ();
			score = scoreKeeper.GetComponent<ScoreKeeper> ().GetScore ();
			Debug.Log ("TALDALIN - Current SubLevel = " + currentSubLevel);
		} else {
			currentGameMode = "normal";
			currentSubLevel = 1;
			Debug.Log ("TALDALIN - No Score Keeper object found - Current SubLevel = " + currentSubLevel);
			score = 0;
		}

		// A carried CheatSettings object restores camera position, rotation, field of view and
		// snake type. Its stored flag goes straight to Cheat_HideTopUI as the show status.
		GameObject cheatSettingsObj = GameObject.FindGameObjectWithTag ("CheatSettings");
		if (cheatSettingsObj != null) {
			CheatSettings cheatSettings = cheatSettingsObj.GetComponent<CheatSettings> ();
			camMover.SetCamPos (cheatSettings.GetCamPos ());
			camMover.SetCamParentRot (cheatSettings.GetCamAxisRot ());
			camMover.SetDefaultFov (cheatSettings.GetDefaultFov ());
			playerController.SetSnakeColorType (cheatSettings.GetSnakeType ());
			bool mustShowTopUI = cheatSettings.GetMustHideTopUI ();
			Cheat_HideTopUI (mustShowTopUI);
		}

		if (!hapticsDisabled && !hapticsSupported) {
			hapticsDisabled = true;
			Debug.Log ("TALDALIN >> Haptics not supported >> setting to DISABLED = " + hapticsDisabled.ToString ());
		}

		activeColorIndex = 0;
		reviveCD_Duration = 6f;
		currentCheckpointIndex = 0;
		levelCompletedText.text = "";
		gX2Coin.SetActive (false);
		gPanelEndLevel.SetActive (false);
		endLevelRestartButton.SetActive (false);
		coinsUI.text = coins.ToString ();
		continuesLeft = 1;
		wowFeedbackAnimator = wowFeedback.GetComponent<Animator> ();
		shieldOn = false;
		playerBall.SetTailBonusEnabled (true);

		// Feature flags get fixed defaults on every Awake. The cohort switch below then turns on
		// at most one of them or raises the default speed.
		noAdsBeforeLv5 = true;
		changeColorEveryLevel = true;
		usingSpecialLevels = false;
		isUsingFixedCam = false;
		usingStrongHaptics = false;
		moreLevelPatterns = false;
		subLevelSystem = false;
		isUsingBGArt = false;
		colorManager.SetWaypointsColorMultiplier (0.75f);

		// RefreshLevelUI indexes subLevel_Icons from 0 to subLevelsPerLevel-1, so it needs one
		// image for each of the 3 sublevels.
		if (subLevel_Icons.Length != subLevelsPerLevel) {
			Debug.LogError ("ATTENTION - the number of sprites for sub levels doesnt match the number of sub levels");
		}

		switch (VoodooSauce.GetPlayerCohort ()) {
		case "IncludeSpecialLevels":
			Debug.Log ("A/B test >> player is in group IncludeSpecialLevels ");
			usingSpecialLevels = true;
			break;
		case "FixedCam":
			Debug.Log ("A/B test >> player is in group FixedCam ");
			isUsingFixedCam = true;
			break;
		case "StrongerHaptics":
			usingStrongHaptics = true;
			Debug.Log ("A/B test >> player is in group  StrongerHaptics");
			break;
		case "MoreLevelPatterns":
			moreLevelPatterns = true;
			Debug.Log ("A/B test >> player is in group  MoreLevelPatterns");
			break;
		case "IncreaseSnakeSpeed":
			// The extra speed is added to the serialized default. It therefore also applies when
			// SpeedUp later restores the default.
			playerMoveSpeedDefault += 15f;
			Debug.Log ("A/B test >> player is in group  IncreaseSnakeSpeed");
			break;
		default:
			Debug.Log ("A/B test >> player is not in a group or is in the control groups");
			break;
		}

		// Must run after the cohort switch so the speed passed on includes any cohort change.
		playerController.SetMoveSpeed (playerMoveSpeedDefault);
		playerController.SetSwipeSpeedBoost (swipeSpeedBoost);
	}

	private void Start ()
	{
		// Pads the level number to three digits for the analytics ID: level 7 gives Level_007, 42
		// gives Level_042 and 123 gives Level_123.
		if (currentLevel < 10) {
			levelID = "Level_00" + currentLevel;
		} else if (currentLevel < 100) {
			levelID = "Level_0" + currentLevel;
		} else {
			levelID = "Level_" + currentLevel;
		}

		if (MazeBuilder.isBonusStage) {
			bonusStageUI.SetActive (true);
		}

		// The camera's scene field of view becomes the reference that BoostMode toggles against.
		camDefaultFov = cam.fieldOfView;

		// The high score label only shows once the best score is above 100.
		if (highScore > 100) {
			highScoreUI.gameObject.SetActive (true);
			highScoreUI.text = highScore.ToString ();
		} else {
			highScoreUI.gameObject.SetActive (false);
		}

		Vector3 spawnPosition = mazeBuilder.GetPlayerSpawnPosition ();
		gameStarter.transform.position = spawnPosition;
		gameStarter.SetActive (true);
		scoreUI.text = score.ToString ();
		congratulationText_Parent.SetActive (false);
		congratulationText.text = "";
		RefreshLevelUI ();
		// Requests the banner at level start; MyAdManager returns early when HavePass is true.
		MyAdManager.Instance.ShowBanner ();
		isShowingCP = true;

		// Without a tagged NoAdsCanvas, a bare object with a new Canvas is created, so StartGame
		// always has a canvas to disable.
		GameObject noAdsCanvasObj = GameObject.FindWithTag ("NoAdsCanvas");
		if (noAdsCanvasObj == null) {
			noAdsCanvasObj = new GameObject ();
			noAdsCanvasObj.AddComponent<Canvas> ();
		}
		noAdsCanvas = noAdsCanvasObj.GetComponent<Canvas> ();

		sleekSettingsObj.vignetteBeginRadius = 1f;
		sleekSettingsObj.vignetteEnabled = false;
		vignetteDefaultColor = sleekSettingsObj.vignetteColor;
		vignetteDefaultColor.a = 1f;
		playerBall.gameObject.SetActive (true);
		// The intro is staged over 0.3 seconds by DelayedStart.
		StartCoroutine (DelayedStart (0.3f));
	}

	private void Update ()
	{
		// The balloon and free-coin timers run on scaled Time.deltaTime, so they stand still while
		// PauseGame holds the time scale at 0.
		BaloonApear ();
		UpdateFreeCoinButton ();
		AnimateComboGauge ();

		// Keyboard shortcuts: P toggles pause, S toggles slow motion and C logs the current time
		// scale.
		if (Input.GetKeyDown (KeyCode.P)) {
			PauseGame ();
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			SlomoGame ();
			Debug.Log ("SLOMO!");
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			CheckSlomo ();
		}
	}

	/// <summary>
	/// Shows the intro trail after 0.05 s. After the rest of delay, it turns on swipe input, the
	/// player's collider and the dust effects; with delay 0.3 that second step comes 0.25 s later.
	/// Both waits use scaled time.
	/// </summary>
	public IEnumerator DelayedStart (float delay)
	{
		yield return new WaitForSeconds (0.05f);
		playerTrail_ForIntroAnim.SetActive (true);
		yield return new WaitForSeconds (delay - 0.05f);
		swipeInputReceiver.SetActive (true);
		swipeAnimParent.SetActive (true);
		playerBall.GetComponent<SphereCollider> ().enabled = true;
		particleDust.SetActive (true);
		particleDust_Burst.SetActive (true);
		if (!hapticsDisabled) {
			MMVibrationManager.Haptic (HapticTypes.HeavyImpact);
		}
	}

	public void SetTotalPellets (int number)
	{
		totalPellets = number;
	}

	public int GetTotalPellets ()
	{
		return totalPellets;
	}

	/// <summary>
	/// Called each time a pellet is eaten; the level completes once the count reaches 0 or below.
	/// With 3 pellets set, the third call completes the level.
	/// </summary>
	public void DecrementTotalPellets ()
	{
		totalPellets--;
		if (totalPellets <= 0) {
			LevelComplete ();
		}
	}

	/// <summary>
	/// highScore only changes in memory here; it reaches disk at the next Save. Each call also
	/// starts a new BumpScore animation.
	/// </summary>
	public void UpdateScore (int extraPoints)
	{
		score += extraPoints;
		scoreUI.text = score.ToString ();
		StartCoroutine (BumpScore ());
		if (score > highScore) {
			highScore = score;
		}
	}

	public void AnimateComboGauge ()
	{
		// pelletCombo is an int but comboNeededForShield is a float, so the division keeps
		// fractions: a combo of 15 with a target of 30 fills half the gauge. Image clamps fill
		// amounts above 1 to a full gauge.
		float fill = pelletCombo / comboNeededForShield;
		comboGaugeFilling.fillAmount = fill;
	}

	/// <summary>
	/// Called when play begins. It hides the start-screen UI, sends the Start progression event for
	/// levelID and destroys the carried ScoreKeeper, whose values Awake has already copied.
	/// </summary>
	public void StartGame ()
	{
		foreach (GameObject uiObject in ui_To_Disable_At_Start) {
			uiObject.SetActive (false);
		}
		noAdsCanvas.enabled = false;
		txtCoin.text = coins.ToString ();
		txtCoin.gameObject.SetActive (true);
		UpdateScore (0);
		playerBall.EnableTrail ();
		Debug.Log ("GAME MANAGER >> Start Game!");
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, levelID);
		HideCP ();
		VoodooSauce.OnGameStarted ();
		if (scoreKeeper != null) {
			Destroy (scoreKeeper);
		}
	}

	public void HideCP ()
	{
		isShowingCP = false;
	}

	/// <summary>
	/// Level numbers are shown one-based, so currentLevel 4 displays 5 and, in sublevel mode, 6 as
	/// the next level. In sublevel mode, icons up to currentSubLevel turn white and the rest grey:
	/// at sublevel 2 of 3 the first two are white.
	/// </summary>
	public void RefreshLevelUI ()
	{
		if (subLevelSystem) {
			levelUI_SimpleText.gameObject.SetActive (false);
			levelUI_progressDots.SetActive (true);
			levelUI_CurLv_Text.text = (currentLevel + 1).ToString ();
			levelUI_NxtLv_Text.text = (currentLevel + 2).ToString ();
			for (int i = 1; i <= subLevelsPerLevel; i++) {
				if (i <= currentSubLevel) {
					subLevel_Icons [i - 1].color = Color.white;
				} else {
					subLevel_Icons [i - 1].color = Color.grey;
				}
			}
			return;
		}
		levelUI_SimpleText.gameObject.SetActive (true);
		levelUI_SimpleText.text = "LEVEL " + (currentLevel + 1);
		levelUI_progressDots.SetActive (false);
	}

	public void BoostMode ()
	{
		float fov = cam.fieldOfView;
		// Toggles the view: at the default it widens by 1.5, so 60 becomes 90; any other value
		// returns to the default.
		fov = fov != camDefaultFov ? camDefaultFov : fov * 1.5f;
		cam.fieldOfView = fov;
	}

	public void PauseGame ()
	{
		// Toggles between frozen (0) and normal (1). Any positive scale, slow motion included,
		// counts as running and becomes frozen.
		if (Time.timeScale > 0f) {
			Time.timeScale = 0f;
			return;
		}
		Time.timeScale = 1f;
	}

	public void SlomoGame ()
	{
		// Only a near-normal scale above 0.95 drops to 0.1; anything else, a paused 0 included, is
		// reset to 1.
		if (Time.timeScale > 0.95f) {
			Time.timeScale = 0.1f;
			return;
		}
		Time.timeScale = 1f;
	}

	public void CheckSlomo ()
	{
		Debug.Log ("TIME SCALE = " + Time.timeScale);
	}

	public float ConvertTimerForSave (float valueInSeconds)
	{
		// Clamps to 0–180 seconds and floors, returning the whole number as a float: 75.8 gives
		// 75, -3 gives 0 and 200 gives 180.
		return Mathf.FloorToInt (Mathf.Clamp (valueInSeconds, 0f, 180f));
	}

	public void UnlockBG (int bgToUnlock)
	{
	}

	public void Click_QuitRevisitButton ()
	{
		GameObject revisit = GameObject.FindGameObjectWithTag ("Revisit");
		if (revisit != null) {
			Destroy (revisit);
		}
		Restart ();
	}

	/// <summary>
	/// Clears the pellet combo and restores the session default speed, which already includes any
	/// cohort boost.
	/// </summary>
	public void SpeedUp ()
	{
		Debug.Log ("DOING SPEED UP - " + Time.time);
		pelletCombo = 0;
		playerController.SetMoveSpeed (playerMoveSpeedDefault);
	}

	public void PassNearTail ()
	{
		Debug.Log ("PASS NEAR TAIL - " + Time.time);
		// Time drops to 0.2 for 0.7 real seconds, then grows by a factor of 1.1 per frame back to
		// 1.
		StartCoroutine (SlomoEffect (0.7f, 1.1f));
		PlaySoundFromSource2 (sound_PassNearTail, 1f);
	}

	/// <summary>
	/// Shrinks the score label from 1.35 toward 1, one step per frame end. Progress takes the
	/// values 0, 0.15, … 0.9 over seven frames before the loop stops, so the last scale written is
	/// 1.035.
	/// </summary>
	private IEnumerator BumpScore ()
	{
		RectTransform rt = scoreUI.GetComponent<RectTransform> ();
		float startScale = 1.35f;
		float progress = 0f;
		float step = 0.15f;
		while (progress < 1f) {
			float scale = Mathf.Lerp (startScale, 1f, progress);
			rt.localScale = scale * Vector3.one;
			progress += step;
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Every coin change, even the 0 that GameOver passes, refreshes both coin labels and plays
	/// sound_PassNearTail on source 3.
	/// </summary>
	public void IncreaseCoins (int amount)
	{
		coins += amount;
		shopCoinsUI.text = coins.ToString ();
		coinsUI.text = coins.ToString ();
		PlaySoundFromSource3 (sound_PassNearTail, 1f);
	}

	public void PassCheckpoint ()
	{
		currentCheckpointIndex++;
	}

	/// <summary>
	/// Each source holds one clip, so a new call on the same source cuts off whatever it was
	/// playing.
	/// </summary>
	public void PlaySoundFromSource1 (AudioClip clip, float pitch)
	{
		audiosource1.clip = clip;
		audiosource1.pitch = pitch;
		audiosource1.Play ();
	}

	public void PlaySoundFromSource2 (AudioClip clip, float pitch)
	{
		audiosource2.clip = clip;
		audiosource2.pitch = pitch;
		audiosource2.Play ();
	}

	public void PlaySoundFromSource3 (AudioClip clip, float pitch)
	{
		audiosource3.clip = clip;
		audiosource3.pitch = pitch;
		audiosource3.Play ();
	}

	/// <summary>
	/// Stops the player and input, sends the Fail event, reports the death to GameUtils and saves.
	/// If no revive has been used and GameUtils counts fewer than two deaths, the revive or
	/// no-thanks choice shows and tap-to-continue waits reviveCD_Duration. Otherwise
	/// tap-to-continue comes at once.
	/// </summary>
	public void GameOver ()
	{
		txtCoin.gameObject.SetActive (false);
		gBaloon.SetActive (false);
		// Marking the balloon as caught keeps BaloonApear from showing it again during the
		// game-over screens.
		hasCatchBaloon = true;
		quickRestartButton.SetActive (false);
		playerController.OpenMouth ();
		playerController.SetIsMoving (false);
		playerController.ToggleCollision (false);
		swipeInputReceiver.SetActive (false);
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail, levelID);
		VoodooSauce.OnGameFinished (false, score);
		IncreaseCoins (0);
		// After IncreaseCoins, whose sound on the same source would cut the explosion off.
		PlaySoundFromSource3 (sound_BallExpl, 1f);
		Save ();
		GameUtils.Died ();

		if (!MyAdManager.Instance.hasUseRevival && GameUtils.TotalDie () < 2) {
			revive_NoThanks_Parent.SetActive (true);
			// Started by name so ClickNoThanks and ClickReviveButton can cancel it with
			// StopCoroutine("RealGameOver"). The name-based stop only matches coroutines started
			// by name.
			StartCoroutine ("RealGameOver", reviveCD_Duration);
			return;
		}

		Debug.Log (Time.time + " - TALDALIN >>  ADS >> Not Showing Revive Button (no rwd ad is available, or player already used revive once");
		StartCoroutine ("RealGameOver", 0f);
		Save ();
	}

	/// <summary>
	/// Cancels the pending tap-to-continue and lets the ad manager decide on an interstitial for
	/// this level. It then fades and restarts.
	/// </summary>
	public void ClickNoThanks ()
	{
		Debug.Log (Time.time + " - TALDALIN >>  ADS >> Clicked No Thanks Button");
		StopCoroutine ("RealGameOver");
		revive_NoThanks_Parent.SetActive (false);
		MyAdManager.Instance.CheckToShowInterstitial (currentLevel);
		ouchFeedback.SetActive (false);
		StartCoroutine (FadeToBlack ());
	}

	/// <summary>
	/// The ouch message and fail confetti appear at once; only tap-to-continue waits for delay.
	/// </summary>
	public IEnumerator RealGameOver (float delay)
	{
		string ouchText = GenerateRandomOuchText ();
		ouchFeedback.GetComponent<Text> ().text = ouchText;
		ouchFeedback.SetActive (true);
		confettiFail_L.Play ();
		confettiFail_R.Play ();
		yield return new WaitForSeconds (delay);
		tapToContinueUI.SetActive (true);
	}

	/// <summary>
	/// Asks for an interstitial after the second counted death, or whenever the player did not both
	/// win and take the x2 reward. Only a winner who used x2 skips it. The scene fades and restarts
	/// in every case.
	/// </summary>
	public void TapToContinue ()
	{
		if (GameUtils.TotalDie () >= 2) {
			GameUtils.ShowLog ("WHAT DO YOU WANT TO SAY!!!");
			MyAdManager.Instance.CheckToShowInterstitial (currentLevel);
		} else if (!playerHasWin || !playerHasUseX2) {
			GameUtils.ShowLog ("WHAT DOES THE FOX SAY!!!");
			MyAdManager.Instance.CheckToShowInterstitial (currentLevel);
		}
		StartCoroutine (FadeToBlack ());
	}

	/// <summary>
	/// On Android the revive goes through a rewarded ad, and Revive runs later from
	/// HandleVideoRewarded. On other platforms the revive is granted at once and marked as used.
	/// </summary>
	public void ClickReviveButton ()
	{
		Debug.LogError ("ClickReviveButton");
		if (Application.platform == RuntimePlatform.Android) {
			Debug.LogError ("ClickReviveButton---------Android");
			revive_NoThanks_Parent.SetActive (false);
			StopCoroutine ("RealGameOver");
			ouchFeedback.SetActive (false);
			MyAdManager.Instance.ShowRevival ();
			return;
		}
		Debug.LogError ("ClickReviveButton-NOT Androidddddddddddd");
		revive_NoThanks_Parent.SetActive (false);
		StopCoroutine ("RealGameOver");
		ouchFeedback.SetActive (false);
		MyAdManager.Instance.hasUseRevival = true;
		Revive ();
	}

	/// <summary>
	/// Subscribed to MyAdManager's rewarded event in OnEnable; the type tells which button started
	/// the ad. Each branch sets _coinEarnByVideo, the amount HandleVideoClose shows afterwards.
	/// </summary>
	private void HandleVideoRewarded (MyAdManager.SHOW_TYPE _type)
	{
		switch (_type) {
		case MyAdManager.SHOW_TYPE.X2_COIN:
			playerHasUseX2 = true;
			// Doubles the last balloon payout, so after a 15-coin balloon it adds 30. It then
			// saves and reloads the scene at once.
			_coinEarnByVideo = curCoinEarn * 2;
			IncreaseCoins (curCoinEarn * 2);
			Save ();
			Restart ();
			break;
		case MyAdManager.SHOW_TYPE.REVIVE:
			MyAdManager.Instance.hasUseRevival = true;
			Revive ();
			_coinEarnByVideo = 0;
			break;
		case MyAdManager.SHOW_TYPE.CATCH_BALOON:
			gBaloon.SetActive (false);
			GameUtils.AddBaloon ();
			hasCatchBaloon = true;
			// The payout depends on GameUtils' balloon count: the first balloon pays 10 and the
			// second 15. Any other count pays nothing and leaves curCoinEarn unchanged.
			if (GameUtils.TotalBaloon () == 1) {
				IncreaseCoins (10);
				curCoinEarn = 10;
			} else if (GameUtils.TotalBaloon () == 2) {
				IncreaseCoins (15);
				curCoinEarn = 15;
			}
			_coinEarnByVideo = curCoinEarn;
			Save ();
			break;
		case MyAdManager.SHOW_TYPE.FREE_COIN:
			IncreaseCoins (5);
			imgFade.fillAmount = 1f;
			// Starts the 180-second cooldown: the fade image is refilled and UpdateFreeCoinButton
			// drains it.
			curTimeCountDown = 180f;
			_coinEarnByVideo = 5;
			Save ();
			break;
		}
	}

	/// <summary>
	/// Shows the earned amount only when a reward branch set one. Revive sets 0 and a skipped ad
	/// sets nothing, so neither shows a label.
	/// </summary>
	private void HandleVideoClose ()
	{
		GameUtils.ShowLog ("HandleVideoClose");
		if (_coinEarnByVideo > 0) {
			GameUtils.ShowLog ("HandleVideoClose >>>>>>>>>>>>>>>0::::::::::: " + _coinEarnByVideo);
			HandleUpdateCoin (_coinEarnByVideo);
		}
	}

	/// <summary>
	/// A skipped rewarded ad ends the session with a fade and restart.
	/// </summary>
	private void HandleVideoSkipped ()
	{
		playerHasUseX2 = true;
		StartCoroutine (FadeToBlack ());
	}

	/// <summary>
	/// Revives only when completed is true; otherwise it fades and restarts.
	/// </summary>
	public void DecideToReviveOrNot (bool completed)
	{
		Debug.Log ("TALDALIN >> ADS >>Rewarded video callback >> Rewarded Video was completed = " + completed.ToString ());
		Debug.Log ("TALDALIN >> Temporary hack - enforcing Revive no matter what");
		if (completed) {
			Debug.Log ("CALLBACK >> Rewarded Video was indeed completed => " + completed.ToString ());
			Revive ();
			return;
		}
		Debug.Log ("CALLBACK >> Rewarded Video was NOT completed => " + completed.ToString ());
		StartCoroutine (FadeToBlack ());
	}

	/// <summary>
	/// Undoes GameOver: restores normal time, hides the fail confetti, stops the fade and
	/// re-enables the camera mover, tail collisions and input. It also returns the snake to its
	/// saved earlier state and uses up one continue.
	/// </summary>
	public void Revive ()
	{
		Time.timeScale = 1f;
		Debug.LogError (Time.time + " TALDALIN >> Reviving Player");
		confettiFail_L.gameObject.SetActive (false);
		confettiFail_R.gameObject.SetActive (false);
		fadeManager.enabled = false;
		camDummy.GetComponent<CamMover> ().enabled = true;
		playerBall.gameObject.SetActive (true);
		playerController.ToggleCollision (true);
		playerController.RestoreSnakeAtPreviousState ();
		playerController.CloseMouth ();
		swipeInputReceiver.SetActive (true);
		quickRestartButton.SetActive (true);
		continuesLeft--;
	}

	/// <summary>
	/// Shows REWINDED! for delay seconds, then GO! for another delay, then clears the label. With
	/// delay 0.5 the whole countdown lasts one second of scaled time.
	/// </summary>
	public IEnumerator RespawnCountdown (float delay)
	{
		respawnCD.SetActive (true);
		respawnCDText.text = "REWINDED!";
		yield return new WaitForSeconds (delay);
		respawnCDText.text = "GO!";
		ballRespawnParticle.SetActive (false);
		yield return new WaitForSeconds (delay);
		respawnCDText.text = "";
		respawnCD.SetActive (false);
	}

	/// <summary>
	/// Enabling FadeOutManager starts its fade-in overlay; the restart follows after 0.5 seconds of
	/// scaled time.
	/// </summary>
	public IEnumerator FadeToBlack ()
	{
		if (!fadeManager.enabled) {
			fadeManager.enabled = true;
		}
		yield return new WaitForSeconds (0.5f);
		Restart ();
	}

	private void HandleInterstitialClose ()
	{
	}

	/// <summary>
	/// Clears the per-run flags, the revive-used flag and GameUtils' balloon counters before
	/// reloading, since the ad manager and GameUtils keep their state across scenes.
	/// </summary>
	public void Restart ()
	{
		Debug.Log ("TALDALIN >> Restart");
		hasCatchBaloon = false;
		playerHasWin = false;
		playerHasUseX2 = false;
		MyAdManager.Instance.hasUseRevival = false;
		_coinEarnByVideo = 0;
		GameUtils.ResetBaloon ();
		GameUtils.ResetDisplayBaloon ();
		// Loads by build index, so the game scene must stay at index 1 in the build settings. The
		// load is synchronous.
		SceneManager.LoadScene (1);
	}

	/// <summary>
	/// Stops play, resets GameUtils' death count and sends the Complete event. It then raises
	/// currentLevel: always without sublevels, and only on the last sublevel with them. Finally it
	/// pays 3 coins, saves, hands the score to a new ScoreKeeper and runs the end sequence.
	/// </summary>
	public void LevelComplete ()
	{
		Debug.Log (Time.time + " - TALDALIN >> GAME MANAGER >> LEVEL COMPLETE");
		txtCoin.gameObject.SetActive (false);
		gBaloon.SetActive (false);
		hasCatchBaloon = true;
		playerHasWin = true;
		GameUtils.ResetDieCounter ();
		playerController.SetIsMoving (false);
		swipeInputReceiver.SetActive (false);
		playerController.CloseMouth ();
		levelUI_SimpleText.gameObject.SetActive (false);
		quickRestartButton.SetActive (false);
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, levelID);
		if (!hapticsDisabled) {
			MMVibrationManager.Haptic (HapticTypes.Success);
		}

		string message = "";
		bool bigConfetti = false;
		if (subLevelSystem) {
			if (currentSubLevel == subLevelsPerLevel) {
				currentLevel++;
				message = "STAGE " + currentLevel + " COMPLETED!";
				bigConfetti = true;
			} else {
				message = "CLEARED!";
				bigConfetti = false;
			}
		} else {
			currentLevel++;
			message = "STAGE " + currentLevel + " COMPLETED!";
			bigConfetti = true;
			// Big confetti only follows the first nine stages: once currentLevel becomes 10 or
			// more, the small effect is used.
			if (currentLevel > 9) {
				bigConfetti = false;
			}
		}

		// Save comes after the level increment, so the file already points at the next level.
		IncreaseCoins (3);
		Save ();
		// Also advances currentSubLevel, wrapping from 3 back to 1.
		CreateScoreKeeper ();
		StartCoroutine (SimpleEndSequence (message, bigConfetti));
		Debug.Log ("LEVEL COMPLETE - Current Level = " + currentLevel);
		VoodooSauce.OnGameFinished (true, score);
	}

	/// <summary>
	/// Spawns confetti 5 units below the ball, then drops the exit pole from 100 units above its
	/// reference point at 1.5 units per frame, about 67 frames. Afterwards it rains confetti and
	/// shows the end panel. From currentLevel 5 on, with a balloon counted, it also offers x2
	/// coins. Tap-to-continue appears one second later.
	/// </summary>
	public IEnumerator SimpleEndSequence (string message, bool bigConfetti)
	{
		float poleDescentSpeed = 1.5f;
		float secondDelay = 1f;
		Vector3 explosionPos = playerBall.transform.position + new Vector3 (0f, -5f, 0f);
		Quaternion explosionRot = confettiExplosion.transform.rotation;
		ParticleSystem explosion;
		if (bigConfetti) {
			explosion = Instantiate (confettiExplo_Big, explosionPos, explosionRot);
		} else {
			explosion = Instantiate (confettiExplosion, explosionPos, explosionRot);
		}
		explosion.Play ();
		PlaySoundFromSource3 (sound_EndMap, 1f);

		exitPole.transform.position = exitPoleRefPos.transform.position + new Vector3 (0f, 100f, 0f);
		// MoveTowards lands exactly on the target, so this equality check does end the loop.
		while (exitPole.transform.position != exitPoleRefPos.transform.position) {
			exitPole.transform.position = Vector3.MoveTowards (exitPole.transform.position, exitPoleRefPos.transform.position, poleDescentSpeed);
			yield return new WaitForEndOfFrame ();
		}

		Vector3 rainPos = playerBall.transform.position + new Vector3 (0f, 150f, 0f);
		Quaternion rainRot = confettiRain.transform.rotation;
		ParticleSystem rain = Instantiate (confettiRain, rainPos, rainRot);
		rain.Play ();
		rain.gameObject.GetComponent<ConfettiMoveUp> ().enabled = true;

		levelCompletedText.text = message;
		if (currentLevel >= 5 && GameUtils.TotalBaloon () > 0) {
			gX2Coin.SetActive (true);
		}
		gPanelEndLevel.SetActive (true);
		endCinematic.SetActive (true);
		playerController.StartCoroutine (playerController.PlayEndMapAnimation ());
		yield return new WaitForSeconds (secondDelay);
		tapToContinueUI.SetActive (true);
	}

	/// <summary>
	/// More messages become possible as the level rises. maxIndex is ceil(level·0.1)+1, capped at
	/// 11, and Random.Range excludes it. Level 0 gives 1, so always OUCH!; level 15 gives 3, so the
	/// first three messages; level 95 and above give 11, so all eleven.
	/// </summary>
	private string GenerateRandomOuchText ()
	{
		int maxIndex = Mathf.CeilToInt (currentLevel * 0.1f) + 1;
		maxIndex = Mathf.Clamp (maxIndex, 0, 11);
		switch (UnityEngine.Random.Range (0, maxIndex)) {
		case 0:
			return "OUCH!";
		case 1:
			return "OOPS!";
		case 2:
			return "TRY AGAIN!";
		case 3:
			return "MUNCH.";
		case 4:
			return "EAT THIS!";
		case 5:
			return "TASTY.";
		case 6:
			return "YUMMY.";
		case 7:
			return "THAT'S TWISTED.";
		case 8:
			return "NICE AND CHEWY.";
		case 9:
			return "IS THAT GUMMY?";
		case 10:
			return "GOBBLE GOBBLE.";
		default:
			return "NOOO!";
		}
	}

	/// <summary>
	/// Replaces any existing keeper with a new tagged object that holds the current score and the
	/// next sublevel: 1→2, 2→3 and 3→1. ScoreKeeper's Start marks the object DontDestroyOnLoad, so
	/// the next scene's Awake finds it by tag.
	/// </summary>
	public void CreateScoreKeeper ()
	{
		GameObject oldKeeper = GameObject.FindGameObjectWithTag ("ScoreKeeper");
		if (oldKeeper != null) {
			Destroy (oldKeeper);
		}
		GameObject newKeeper = new GameObject ();
		newKeeper.AddComponent (Type.GetType ("ScoreKeeper"));
		newKeeper.gameObject.tag = "ScoreKeeper";
		newKeeper.GetComponent<ScoreKeeper> ().SetScore (score);
		if (currentSubLevel < subLevelsPerLevel) {
			currentSubLevel++;
		} else {
			currentSubLevel = 1;
		}
		newKeeper.GetComponent<ScoreKeeper> ().SetSublevel (currentSubLevel);
		Debug.Log ("SCORE KEEPER object created - Score = " + score + " -- SubLevel = " + currentSubLevel);
	}

	/// <summary>
	/// Snapshots the current camera and snake settings into a new persistent CheatSettings object.
	/// The top-UI flag records whether the score label is visible right now.
	/// </summary>
	public void CreateCheatSettings ()
	{
		GameObject oldSettings = GameObject.FindGameObjectWithTag ("CheatSettings");
		if (oldSettings != null) {
			Destroy (oldSettings);
		}
		GameObject newSettings = new GameObject ();
		newSettings.AddComponent (Type.GetType ("CheatSettings"));
		newSettings.tag = "CheatSettings";
		newSettings.GetComponent<CheatSettings> ().SetCamPos (camMover.GetCamPos ());
		newSettings.GetComponent<CheatSettings> ().SetCamAxisRot (camMover.GetCamParentRot ());
		newSettings.GetComponent<CheatSettings> ().SetDefaultFov (camMover.GetDefaultFov ());
		newSettings.GetComponent<CheatSettings> ().SetSnakeType (playerController.GetSnakeColorType ());
		newSettings.GetComponent<CheatSettings> ().SetMustHideTopUI (scoreUI.isActiveAndEnabled);
		Debug.Log ("CHEAT SETTING object created - SNAKE TYPE = " + playerController.GetSnakeColorType ());
	}

	public void QuickRestart ()
	{
		VoodooSauce.OnGameFinished (false, score);
		StartCoroutine (FadeToBlack ());
	}

	/// <summary>
	/// Writes level, coins, skins, haptics and high score as JSON to playerInfo.dat under
	/// persistentDataPath, replacing the whole file. The current score is not stored.
	/// </summary>
	public void Save ()
	{
		PlayerData data = new PlayerData ();
		data.savedCurrentLevel = currentLevel;
		data.savedCoins = coins;
		data.savedSkinStates = skinStates;
		data.savedCurrentSkinIndex = currentSkinIndex;
		data.savedHapticsDisabled = hapticsDisabled;
		data.savedHighScore = highScore;
		File.WriteAllText (Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson (data));
		Debug.Log ("Player Data Saved");
	}

	/// <summary>
	/// With no file, or with JSON that makes JsonUtility throw ArgumentException, the statics keep
	/// the values Awake gave them.
	/// </summary>
	public void Load ()
	{
		if (File.Exists (Application.persistentDataPath + "/playerInfo.dat")) {
			PlayerData data = null;
			try {
				data = JsonUtility.FromJson<PlayerData> (File.ReadAllText (Application.persistentDataPath + "/playerInfo.dat"));
			} catch (ArgumentException) {
				data = null;
			}
			if (data != null) {
				currentLevel = data.savedCurrentLevel;
				coins = data.savedCoins;
				skinStates = data.savedSkinStates;
				currentSkinIndex = data.savedCurrentSkinIndex;
				hapticsDisabled = data.savedHapticsDisabled;
				highScore = data.savedHighScore;
			}
		}
	}

	/// <summary>
	/// Reloads only when there was a save file to delete.
	/// </summary>
	public void Cheat_EraseProfile ()
	{
		if (File.Exists (Application.persistentDataPath + "/playerInfo.dat")) {
			File.Delete (Application.persistentDataPath + "/playerInfo.dat");
			Debug.Log ("SAVE FILE WAS DELETED");
			SceneManager.LoadScene (1);
		}
	}

	/// <summary>
	/// Waits delay seconds, then completes the current level without it being played.
	/// </summary>
	public IEnumerator AutoTestAllMaps (float delay)
	{
		yield return new WaitForSeconds (delay);
		Debug.Log ("TESTING ALL MAPS >> Map: " + currentLevel);
		LevelComplete ();
	}

	public void ClickCheatButton ()
	{
		cheatsToDisplay.SetActive (true);
	}

	public void ClickCloseCheatMenu ()
	{
		cheatsToDisplay.SetActive (false);
	}

	public void ClickCheat_ABTestDebug ()
	{
		VoodooSauce.ShowCohortDebugMenu ();
	}

	/// <summary>
	/// Clamps the level to 0–1000 and updates both label styles, but does not save;
	/// CheatConfirmLevel saves and reloads.
	/// </summary>
	public void CheatUnlockLevel (int lvIncrement)
	{
		currentLevel += lvIncrement;
		currentLevel = Mathf.Clamp (currentLevel, 0, 1000);
		levelUI_SimpleText.text = "LEVEL " + (currentLevel + 1);
		levelUI_CurLv_Text.text = (currentLevel + 1).ToString ();
		levelUI_NxtLv_Text.text = (currentLevel + 2).ToString ();
	}

	public void CheatClearCurrentLevel ()
	{
		cheatsToDisplay.SetActive (false);
		LevelComplete ();
	}

	public void Cheat_SetSnakeColorType (string type)
	{
		playerController.SetSnakeColorType (type);
	}

	public void CheatConfirmLevel ()
	{
		Save ();
		SceneManager.LoadScene (1);
	}

	public void ClickCheat_ToggleBG ()
	{
		bool isActive = cheatBGPlate.activeSelf;
		isActive = !isActive;
		cheatBGPlate.SetActive (isActive);
	}

	public void ClickCheat_ToggleFingerTracker ()
	{
		bool isActive = cheatFingerTracker.activeSelf;
		isActive = !isActive;
		cheatFingerTracker.SetActive (isActive);
	}

	/// <summary>
	/// Toggles the mesh. The trail and shadow projector follow it, and the hidden-player marker
	/// does the opposite. Showing the player hides the trail for 2 s, while hiding it uses 1000 s.
	/// </summary>
	public void ClickCheat_HidePlayerCharacter ()
	{
		MeshRenderer playerMesh = playerBall.gameObject.GetComponentInChildren<MeshRenderer> ();
		TrailRenderer playerTrail = playerBall.gameObject.GetComponentInChildren<TrailRenderer> ();
		bool isVisible = playerMesh.enabled;
		isVisible = playerMesh.enabled = !isVisible;
		playerTrail.enabled = isVisible;
		cheatShadowProj.SetActive (isVisible);
		cheatHiddenPlayerRefPoint.SetActive (!isVisible);
		if (playerMesh.enabled) {
			playerBall.HideTrailForCheatHidePlayer (2f);
			return;
		}
		playerBall.HideTrailForCheatHidePlayer (1000f);
	}

	/// <summary>
	/// Follow-on-X and fixed camera exclude each other: toggling either one switches the other off.
	/// </summary>
	public void Cheat_CamFollowPlayer ()
	{
		bool follow = camMover.GetFollowPlayerOnX ();
		follow = !follow;
		camMover.SetFollowPlayerOnX (follow);
		if (camMover.GetFixedCam ()) {
			camMover.SetFixedCam (false);
		}
	}

	public void Cheat_CamFixed ()
	{
		bool fixedCam = camMover.GetFixedCam ();
		fixedCam = !fixedCam;
		camMover.SetFixedCam (fixedCam);
		cheatFixedCam_MoveControls.SetActive (fixedCam);
		if (camMover.GetFollowPlayerOnX ()) {
			camMover.SetFollowPlayerOnX (false);
		}
	}

	public void Cheat_MoveCamL ()
	{
		camMover.MoveCamManually (Vector3.left);
	}

	public void Cheat_MoveCamR ()
	{
		camMover.MoveCamManually (Vector3.right);
	}

	public void Cheat_MoveCamU ()
	{
		camMover.MoveCamManually (Vector3.forward);
	}

	public void Cheat_MoveCamD ()
	{
		camMover.MoveCamManually (Vector3.back);
	}

	public void Cheat_ChangeZoomForFIxedCam (float value)
	{
		camMover.Cheat_ChangeCurrentFov (value);
	}

	public void CheatChangeZoom (float value)
	{
		// Only perspective cameras use a field of view, so an orthographic camera is left
		// unchanged.
		if (!cam.orthographic) {
			camMover.Cheat_ChangeDefaultFov (value);
		}
	}

	/// <summary>
	/// true shows the listed top elements. The high score label and the settings button image are
	/// hidden whatever the status is.
	/// </summary>
	public void Cheat_HideTopUI (bool status)
	{
		levelUI_SimpleText.gameObject.SetActive (status);
		levelUI_progressDots.SetActive (status);
		scoreUI.gameObject.SetActive (status);
		highScoreUI.gameObject.SetActive (false);
		settingButtonImage.enabled = false;
		gFreeCoin.SetActive (status);
		Debug.LogError ("Disable UI");
		coinsUI.gameObject.SetActive (status);
	}

	/// <summary>
	/// Index 0 is left as it is; the other skins become available, and then the profile is saved
	/// and the scene reloaded.
	/// </summary>
	public void Cheat_UnlockAllSkins ()
	{
		for (int i = 1; i < skinMaxNumber; i++) {
			skinStates [i] = "available";
		}
		Save ();
		SceneManager.LoadScene (1);
	}

	public void Cheat_SlowMotion (float value)
	{
		// Adds value to the time scale unless the result would go below 0; for example, -0.25 from
		// 0.2 is ignored.
		if (Time.timeScale + value >= 0f) {
			Time.timeScale += value;
		}
	}

	public void Cheat_SlowMotion_Reset ()
	{
		Time.timeScale = 1f;
	}

	public void Cheat_RelockAllSkins ()
	{
		for (int i = 1; i < skinMaxNumber; i++) {
			skinStates [i] = "locked";
		}
		Save ();
		SceneManager.LoadScene (1);
	}

	/// <summary>
	/// The first wait uses real time, since at a scale of 0.2 a scaled wait would last five times
	/// longer. The scale then grows by returnToNormalSpeed each frame: with 1.1, 0.2 passes 1 after
	/// 17 frames, and the final line snaps it to exactly 1.
	/// </summary>
	public IEnumerator SlomoEffect (float duration, float returnToNormalSpeed)
	{
		Time.timeScale = 0.2f;
		yield return new WaitForSecondsRealtime (duration);
		Debug.Log ("CALLING SLOMO EFFECT - " + Time.time);
		while (Time.timeScale < 1f) {
			Time.timeScale *= returnToNormalSpeed;
			yield return new WaitForEndOfFrame ();
		}
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Spreads the change over about half a second based on the current frame time. At 60 fps,
	/// stepCount is 30, so a +15 zoom adds 0.5 per frame. The final assignment lands exactly on the
	/// end value.
	/// </summary>
	public IEnumerator ZoomInEffect (float zoomAddedValue)
	{
		float endZoomValue = cam.fieldOfView + zoomAddedValue;
		float stepCount = 0.5f / Time.deltaTime;
		float zoomAtEachStep = zoomAddedValue / stepCount;
		int loopCount = 0;
		while (cam.fieldOfView < endZoomValue) {
			cam.fieldOfView += zoomAtEachStep;
			yield return new WaitForEndOfFrame ();
			if (loopCount > 500) {
				break;
			}
		}
		cam.fieldOfView = endZoomValue;
	}

	/// <summary>
	/// Same steps as ZoomInEffect. The loop only runs while the view is narrower than the end
	/// value, so a negative value skips it and the end value is set at once.
	/// </summary>
	public IEnumerator ZoomOutEffect (float zoomAddedValue)
	{
		float endZoomValue = cam.fieldOfView + zoomAddedValue;
		float stepCount = 0.5f / Time.deltaTime;
		float zoomAtEachStep = zoomAddedValue / stepCount;
		int loopCount = 0;
		while (cam.fieldOfView < endZoomValue) {
			cam.fieldOfView += zoomAtEachStep;
			yield return new WaitForEndOfFrame ();
			if (loopCount > 500) {
				break;
			}
		}
		cam.fieldOfView = endZoomValue;
	}

	/// <summary>
	/// In the Windows editor the balloon pays directly, with the same 10 or 15 as the CATCH_BALOON
	/// ad reward. On Android a rewarded ad is requested and HandleVideoRewarded pays later. Other
	/// platforms do nothing.
	/// </summary>
	public void Baloon_Click ()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			gBaloon.SetActive (false);
			GameUtils.AddBaloon ();
			hasCatchBaloon = true;
			if (GameUtils.TotalBaloon () == 1) {
				IncreaseCoins (10);
				curCoinEarn = 10;
				return;
			}
			if (GameUtils.TotalBaloon () == 2) {
				IncreaseCoins (15);
				curCoinEarn = 15;
				return;
			}
		} else if (Application.platform == RuntimePlatform.Android) {
			MyAdManager.Instance.ShowRewarded (MyAdManager.SHOW_TYPE.CATCH_BALOON);
		}
	}

	public void X2Coin_Click ()
	{
		MyAdManager.Instance.ShowRewarded (MyAdManager.SHOW_TYPE.X2_COIN);
	}

	/// <summary>
	/// Works only once the cooldown image has drained to 0. Outside Android, the coins are granted
	/// at once and +5 is shown.
	/// </summary>
	public void FreeCoin_Click ()
	{
		if (imgFade.fillAmount == 0f) {
			if (Application.platform == RuntimePlatform.Android) {
				MyAdManager.Instance.ShowRewarded (MyAdManager.SHOW_TYPE.FREE_COIN);
				return;
			}
			IncreaseCoins (5);
			imgFade.fillAmount = 1f;
			curTimeCountDown = 180f;
			_coinEarnByVideo = 5;
			Save ();
			UpdateCoinEarnByFreeCoin (5);
		}
	}

	private void UpdateFreeCoinButton ()
	{
		// Drains 1/180 of the image per second, so a full image empties in 180 s; Image clamps
		// fillAmount at 0. The countdown label shows only while the image is not empty.
		imgFade.fillAmount -= (1f / 180f) * Time.deltaTime;
		txtTimeCountDown.gameObject.SetActive (imgFade.fillAmount != 0f);
		curTimeCountDown -= Time.deltaTime;
		txtTimeCountDown.text = GameUtils.Time (Mathf.Round (curTimeCountDown));
	}

	/// <summary>
	/// Shows the balloon every 5 seconds of scaled time, provided fewer than two balloons are
	/// counted, none has been caught this run and GameUtils reports a positive display count. The
	/// timer then restarts while gBaloon stays active.
	/// </summary>
	private void BaloonApear ()
	{
		if (GameUtils.TotalBaloon () < 2) {
			if (hasCatchBaloon) {
				return;
			}
			_timeBaloon -= Time.deltaTime;
			if (_timeBaloon <= 0f && GameUtils.GetTotalBaloonHasDisplay () > 0) {
				gBaloon.SetActive (true);
				_timeBaloon = 5f;
			}
		}
	}

	/// <summary>
	/// Needs MyAdManager.Instance to be set before this runs. OnDisable removes the same four
	/// handlers, so a destroyed GameManager is not called by later ad events.
	/// </summary>
	private void OnEnable ()
	{
		hasCatchBaloon = false;
		MyAdManager.Instance.acInterClose += HandleInterstitialClose;
		MyAdManager.Instance.acVideoSkipp += HandleVideoSkipped;
		MyAdManager.Instance.acVideoRewarded += HandleVideoRewarded;
		MyAdManager.Instance.acVideoClose += HandleVideoClose;
	}

	private void OnDisable ()
	{
		MyAdManager.Instance.acInterClose -= HandleInterstitialClose;
		MyAdManager.Instance.acVideoSkipp -= HandleVideoSkipped;
		MyAdManager.Instance.acVideoRewarded -= HandleVideoRewarded;
		MyAdManager.Instance.acVideoClose -= HandleVideoClose;
	}

	/// <summary>
	/// Shows the updated coin total and the +amount earned by the ad.
	/// </summary>
	public void HandleUpdateCoin (int coinEarnByCoin)
	{
		txtCoin.text = coins.ToString ();
		txtCoinEarn.text = "+" + coinEarnByCoin;
		txtCoin.enabled = true;
		txtCoinEarn.gameObject.SetActive (true);
	}

	public void UpdateCoinEarnByFreeCoin (int coinEarnByCoin)
	{
		txtCoinEarn.text = "+" + coinEarnByCoin;
		txtCoin.enabled = true;
		txtCoinEarn.gameObject.SetActive (true);
	}

	/// <summary>
	/// The JSON save format. JsonUtility matches these public field names, so renaming one makes
	/// existing save files lose that value.
	/// </summary>
	[Serializable]
	private class PlayerData
	{
		public int savedCurrentLevel;
		public int savedHighScore;
		public int savedCoins;
		public string[] savedSkinStates;
		public int savedCurrentSkinIndex;
		public bool savedHapticsDisabled;
	}
}
