/*
 * Drives the game end to end through Host, one scenario per test, by sending the same text
 * commands a user session would: tap, swipe, wait, key, skip and press with an optional argument.
 * Each test then reads the outcome from the live GameManager and its scene objects, from static
 * GameManager fields such as coins, currentLevel and pelletCombo, and from the captured log, where
 * the ad, analytics, haptic and publisher stubs print their events. GameTest gives each test a
 * fresh save folder and clears the cohort variable. Runs therefore start from a first-run state
 * unless a test calls SaveLevel before Play.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played through the host as a user would.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Two quick taps must leave the splash on Logo while a revival rewarded ad is already loaded;
	/// the scene switches to Main only after the half-second wait.
	/// </summary>
	[Fact]
	public void SplashFirstTapPreloadsAdsAndOpensMainOnce ()
	{
		Host.Start ("--pref", "KEY_USE_MAX=0");
		Do ("tap", "tap");
		Assert.Equal ("Logo", Scene);
		Assert.True (AdmobManager.Instance.HasRevivalRewarded);
		Do ("wait 0.5");
		Assert.Equal ("Main", Scene);
		// Split returns one piece more than the number of matches, so a length of 2 means LOADED
		// FILE was logged exactly once despite the second tap.
		Assert.Equal (2, log.ToString ().Split ("LOADED FILE").Length);
	}

	/// <summary>
	/// The saved level is shown one higher, so level 4 reads LEVEL 5. Input is still off 0.15 s
	/// after the tap and on by 0.55 s. Without the KEY_USE_MAX=0 pref, the banner uses the Android
	/// unit id rather than the AdMob one.
	/// </summary>
	[Fact]
	public void LevelStartLoadsTheSaveAndTurnsInputOnAfterADelay ()
	{
		SaveLevel (4, 7);
		Host.Start ();
		Do ("tap", "wait 0.15");
		Assert.False (Game.swipeInputReceiver.activeSelf);
		Do ("wait 0.4");
		Assert.Equal ("LEVEL 5", Game.levelUI_SimpleText.text);
		Assert.Equal ("7", Game.coinsUI.text);
		Assert.Contains ("[ads] banner sample-androidBannerAdUnitId shown", log.ToString ());
		Assert.Equal (Game.mazeBuilder.playerSpawnPoint.position, Cell);
		Assert.True (Game.swipeInputReceiver.activeSelf);
		Assert.True (Player.GetComponent<SphereCollider> ().enabled);
	}

	/// <summary>
	/// A down swipe and then a left one must leave the player on row z = -2 while it is still
	/// moving left past x = -2. The camera dummy follows z, shifted by the same -2, but keeps x at
	/// 0 until the follow-player cheat is pressed. The trailing 3 in these asserts compares to
	/// three decimal places.
	/// </summary>
	[Fact]
	public void StartGameThenSwipesSteerThePlayerCellByCell ()
	{
		GameManager game = Play ();
		float camZ = game.camDummy.transform.position.z;
		Do ("press StartGame");
		Assert.False (game.ui_To_Disable_At_Start [0].activeSelf);
		Assert.True (game.txtCoin.gameObject.activeSelf);
		Assert.Contains ("[analytics] Start Level_000", log.ToString ());
		Do ("swipe down", "wait 0.3", "swipe left", "wait 0.6");
		Assert.Equal (-2f, Cell.z);
		Assert.True (Cell.x < -2f);
		Assert.Equal (camZ - 2f, game.camDummy.transform.position.z, 3);
		Assert.Equal (0f, game.camDummy.transform.position.x);
		Do ("press Cheat_CamFollowPlayer", "wait 0.1");
		Assert.Equal (Cell.x, game.camDummy.transform.position.x, 3);
	}

	/// <summary>
	/// From the start, an up swipe reaches the golden pellet within 0.15 s; it pays 5 coins and
	/// loads the click sound into the third audio source.
	/// </summary>
	[Fact]
	public void GoldenPelletPaysFiveWithAClick ()
	{
		GameManager game = Play ();
		Do ("swipe up", "wait 0.15");
		Assert.Equal (5, GameManager.coins);
		Assert.Same (game.sound_Click, game.audiosource3.clip);
	}

	/// <summary>
	/// After a 3 s wait, a left swipe carries the player through that route's pickups. Speed ends
	/// at 12, the combo at 1 and coins at 60, and the catch-mouth log line marks the end of the
	/// run.
	/// </summary>
	[Fact]
	public void LeftRoutePickupsBoostGaugeCatchMouthAndBalloon ()
	{
		Play ();
		Do ("wait 3", "swipe left", "wait 1");
		Assert.Equal (12f, Player.playerVelocity);
		Assert.Equal (1, GameManager.pelletCombo);
		Assert.Equal (60, GameManager.coins);
		Assert.Contains ("Cat has caught player - GAME OVER!", log.ToString ());
	}

	/// <summary>
	/// Play already waits 0.6 s, so the balloon is still hidden at 4.6 s and shown by 5.6 s.
	/// Catches pay more each time: the first press pays 10 and the second pays 15, so coins go 0,
	/// 10, 25.
	/// </summary>
	[Fact]
	public void BalloonShowsAfterFiveSecondsAndPaysTenThenFifteen ()
	{
		GameManager game = Play ();
		Do ("wait 4");
		Assert.False (game.gBaloon.activeSelf);
		Do ("wait 1");
		Assert.True (game.gBaloon.activeSelf);
		Do ("press Baloon_Click");
		Assert.False (game.gBaloon.activeSelf);
		Assert.Equal (10, GameManager.coins);
		Do ("press Baloon_Click");
		Assert.Equal (25, GameManager.coins);
	}

	/// <summary>
	/// The up swipe turns the shield on. The enemy it meets is pushed to z = 6 instead of ending
	/// the run, so no revive panel shows. Two seconds later both the shield and its continuous
	/// haptic have stopped.
	/// </summary>
	[Fact]
	public void ShieldPushesTheEnemyAwayThenEnds ()
	{
		GameManager game = Play ();
		GameObject enemy = GameObject.Find ("Enemy");
		Do ("swipe up", "wait 0.5");
		Assert.True (GameManager.shieldOn);
		Assert.Equal (6f, enemy.transform.position.z, 3);
		Assert.Equal (1, GameManager.pelletCombo);
		Assert.False (game.revive_NoThanks_Parent.activeSelf);
		Assert.Contains ("[haptic] continuous LightImpact", log.ToString ());
		Do ("wait 2");
		Assert.False (GameManager.shieldOn);
		Assert.Contains ("[haptic] continuous stopped", log.ToString ());
	}

	/// <summary>
	/// A right swipe meets the enemy with no shield, so the run fails, the save file is written and
	/// the death counter reads 1. While the revive offer is up, tap-to-continue stays hidden; it
	/// shows once the 6 s wait has passed.
	/// </summary>
	[Fact]
	public void EnemyWithoutShieldEndsTheRunWithARevive ()
	{
		GameManager game = Play ();
		Do ("swipe right", "wait 0.5");
		Assert.True (game.revive_NoThanks_Parent.activeSelf);
		Assert.Equal ("OUCH!", game.ouchFeedback.GetComponent<Text> ().text);
		Assert.True (Player.mouthBottom.activeSelf);
		Assert.Contains ("[analytics] Fail Level_000", log.ToString ());
		Assert.True (File.Exists (SavePath));
		Assert.Equal (1, GameUtils.TotalDie ());
		Assert.False (game.tapToContinueUI.activeSelf);
		Do ("wait 6");
		Assert.True (game.tapToContinueUI.activeSelf);
	}

	/// <summary>
	/// Reviving through the rewarded ad must put the player at (1, 0, 0) and turn input and the
	/// quick-restart button back on. The later up swipe moving z past 1 shows that swipes steer
	/// again.
	/// </summary>
	[Fact]
	public void ReviveThroughTheAdPutsThePlayerBackOnItsCell ()
	{
		GameManager game = Play ();
		Do ("swipe right", "wait 0.5", "press ClickReviveButton");
		Assert.Contains ("[ads] rewarded sample-androidRevivalRewardedAdUnityId shown", log.ToString ());
		Assert.Equal (new Vector3 (1f, 0f, 0f), Cell);
		Assert.True (game.swipeInputReceiver.activeSelf);
		Assert.True (game.quickRestartButton.activeSelf);
		Do ("swipe up", "wait 0.3");
		Assert.True (Cell.z > 1f);
	}

	/// <summary>
	/// Saved level 3 is the level where interstitials begin (see
	/// InterstitialsStartAtTheNoAdsLevel), so declining the revive shows one, starts the fade and
	/// reloads the scene. The reload shows LEVEL 4, the same level, so failing does not advance it.
	/// </summary>
	[Fact]
	public void NoThanksShowsAnInterstitialFromTheLevelGateAndRestarts ()
	{
		SaveLevel (3);
		GameManager game = Play ();
		Do ("swipe right", "wait 0.5", "press ClickNoThanks");
		Assert.Contains ("[ads] interstitial sample-androidInterstitialAdUnitId shown", log.ToString ());
		Assert.True (game.fadeManager.enabled);
		Do ("wait 0.6");
		Assert.NotSame (game, Game);
		Assert.Equal ("LEVEL 4", Game.levelUI_SimpleText.text);
	}

	/// <summary>
	/// Score is set to 7 before the up swipe reaches the exit, and currentLevel goes from 0 to 1.
	/// At this level the x2 offer stays hidden. After tapping on, the new scene shows LEVEL 2 and
	/// keeps 8 coins and a score of 7, so loading does not raise the level a second time.
	/// </summary>
	[Fact]
	public void LevelEndRaisesTheLevelOnceAndTheNextSceneLoadsIt ()
	{
		GameManager game = Play ();
		Do ("press UpdateScore 7", "swipe up", "wait 3");
		Assert.Equal (1, GameManager.currentLevel);
		Assert.Equal (8, GameManager.coins);
		Assert.Equal ("STAGE 1 COMPLETED!", game.levelCompletedText.text);
		Assert.True (game.tapToContinueUI.activeSelf);
		Assert.False (game.gX2Coin.activeSelf);
		Assert.True (game.exitPole.GetComponent<PoleController> ().confettiActive);
		Assert.Equal ("BallBody_Celebrate", Find<Animation> ("Ball Body").lastPlayed);
		Do ("press TapToContinue", "wait 1");
		Assert.Equal ("LEVEL 2", Game.levelUI_SimpleText.text);
		Assert.Equal (8, GameManager.coins);
		Assert.Equal (7, GameManager.score);
		Assert.Equal (2, GameManager.currentSubLevel);
	}

	/// <summary>
	/// The first press pays 5 and starts a cooldown that blocks the second press. One second in,
	/// the countdown reads 2:59, so the cooldown is 180 s. After another 179.1 s, 180.1 s in all, a
	/// press pays again and coins reach 10.
	/// </summary>
	[Fact]
	public void FreeCoinPaysThenWaitsForItsCooldown ()
	{
		GameManager game = Play ();
		Do ("press FreeCoin_Click");
		Assert.Equal (5, GameManager.coins);
		Do ("press FreeCoin_Click", "wait 1");
		Assert.Equal (5, GameManager.coins);
		Assert.Equal ("2:59", game.txtTimeCountDown.text);
		Do ("wait 179.1", "press FreeCoin_Click");
		Assert.Equal (10, GameManager.coins);
	}

	/// <summary>
	/// Quick restart reports an unfinished game to the publisher stub at once, and the scene is
	/// replaced within 0.6 s.
	/// </summary>
	[Fact]
	public void QuickRestartReloadsTheLevel ()
	{
		GameManager game = Play ();
		Do ("press QuickRestart");
		Assert.Contains ("[publisher] game finished, complete False", log.ToString ());
		Do ("wait 0.6");
		Assert.NotSame (game, Game);
	}

	/// <summary>
	/// A first P pauses at scale 0. After a second P, S sets the scale to 0.1, and C logs the
	/// current scale.
	/// </summary>
	[Fact]
	public void DebugKeysPauseSlowAndLogTheTimeScale ()
	{
		Play ();
		Do ("key P");
		Assert.Equal (0f, Time.timeScale);
		Do ("key P", "key S");
		Assert.Equal (0.1f, Time.timeScale);
		Do ("key C");
		Assert.Contains ("TIME SCALE = 0.1", log.ToString ());
	}

	/// <summary>
	/// Each cheat is checked by its effect. Closing hides the menu, the fixed camera shows its move
	/// controls, moving left puts the camera dummy at x = -1, zoom 5 gives a field of view of 65,
	/// and a slow-motion step of -0.5 leaves the time scale at 0.5. The skin cheats are checked
	/// through skin 99.
	/// </summary>
	[Fact]
	public void CheatMenuOpensClosesAndChangesTheGame ()
	{
		GameManager game = Play ();
		Do ("press ClickCheatButton");
		Assert.True (game.cheatsToDisplay.activeSelf);
		Do ("press ClickCloseCheatMenu", "press Cheat_CamFixed", "press Cheat_MoveCamL", "press CheatChangeZoom 5", "press Cheat_SlowMotion -0.5", "press ClickCheat_ToggleBG", "press ClickCheat_HidePlayerCharacter", "press ClickCheat_ABTestDebug");
		Assert.False (game.cheatsToDisplay.activeSelf);
		Assert.True (game.cheatFixedCam_MoveControls.activeSelf);
		Assert.Equal (-1f, game.camDummy.transform.position.x);
		Assert.Equal (65f, game.cam.fieldOfView);
		Assert.Equal (0.5f, Time.timeScale);
		Assert.False (game.cheatBGPlate.activeSelf);
		Assert.False (Player.GetComponent<MeshRenderer> ().enabled);
		Assert.Contains ("[publisher] cohort debug menu", log.ToString ());
		Do ("press Cheat_SlowMotion_Reset", "press Cheat_UnlockAllSkins", "wait 0.1");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("available", GameManager.skinStates [99]);
		Do ("press Cheat_RelockAllSkins", "wait 0.1");
		Assert.Equal ("locked", GameManager.skinStates [99]);
	}

	/// <summary>
	/// Cheats set before CreateCheatSettings must survive the reload that CheatConfirmLevel starts:
	/// unlocking level 2 shows LEVEL 3, and the rainbow colour and the 65 field of view are read
	/// back.
	/// </summary>
	[Fact]
	public void CheatSettingsAndLevelAreReadBackAfterTheReload ()
	{
		Play ();
		Do ("press CheatUnlockLevel 2", "press Cheat_SetSnakeColorType rainbow", "press CheatChangeZoom 5", "press CreateCheatSettings", "press CheatConfirmLevel", "wait 0.5");
		Assert.Equal ("LEVEL 3", Game.levelUI_SimpleText.text);
		Assert.Equal ("rainbow", Player.GetSnakeColorType ());
		Assert.Equal (65f, Game.cam.fieldOfView);
		// Clearing the current level raises currentLevel to 3; erasing the profile then returns
		// the label to LEVEL 1.
		Do ("press CheatClearCurrentLevel");
		Assert.Equal (3, GameManager.currentLevel);
		Do ("press Cheat_EraseProfile", "wait 0.5");
		Assert.Equal ("LEVEL 1", Game.levelUI_SimpleText.text);
	}

	/// <summary>
	/// With KEY_USE_MAX=0, the banner and rewarded ads use the AdMob unit ids. After skip, the x2
	/// button still reloads the scene within 0.6 s, whereas a skipped ad on the default path pays
	/// nothing (MaxPathClosesASkippedAdWithoutReward).
	/// </summary>
	[Fact]
	public void AdsGoThroughAdmobWhenMaxIsOff ()
	{
		GameManager game = Play ("--pref", "KEY_USE_MAX=0");
		Assert.Contains ("[ads] banner sample-admobBannerAdUnitId shown", log.ToString ());
		Do ("press Baloon_Click");
		Assert.Contains ("[ads] rewarded sample-admobCatchBallonRewardedAdUnitId shown", log.ToString ());
		Assert.Equal (10, GameManager.coins);
		Do ("skip", "press X2Coin_Click", "wait 0.6");
		Assert.NotSame (game, Game);
	}

	/// <summary>
	/// The second Play starts over with haptics saved as disabled. The log is cleared between the
	/// runs, so the last check sees only the second run.
	/// </summary>
	[Fact]
	public void HapticsPlayOnPickupsAndAreSilentWhenDisabled ()
	{
		Play ();
		Do ("swipe up", "wait 0.5");
		Assert.Contains ("[haptic] Selection", log.ToString ());
		SaveLevel (0, 0, true);
		log.GetStringBuilder ().Clear ();
		Play ();
		Do ("swipe up", "wait 3");
		Assert.DoesNotContain ("[haptic]", log.ToString ());
	}

	/// <summary>
	/// DispHome is called directly to check that it raises acDispHome. From saved level 2,
	/// NextLevel shows LEVEL 4 and saves 3, one step up. PlayExtraGame and ReloadScene each replace
	/// the GameManager with no wait.
	/// </summary>
	[Fact]
	public void SceneCallsReloadRaiseTheLevelAndDisplayHome ()
	{
		SaveLevel (2);
		GameManager game = Play ();
		bool home = false;
		AllGameManager.Instance.acDispHome += () => home = true;
		AllGameManager.Instance.DispHome ();
		Assert.True (home);
		Do ("press AllGameManager.NextLevel", "wait 0.6");
		Assert.NotSame (game, Game);
		Assert.Equal ("LEVEL 4", Game.levelUI_SimpleText.text);
		Assert.Contains ("\"savedCurrentLevel\":3", File.ReadAllText (SavePath));
		game = Game;
		Do ("press AllGameManager.PlayExtraGame");
		Assert.NotSame (game, Game);
		game = Game;
		Do ("press AllGameManager.ReloadScene");
		Assert.NotSame (game, Game);
	}

	/// <summary>
	/// A 0.5 s shake moves the camera off its local rest position, and after it runs out the camera
	/// is back there exactly.
	/// </summary>
	[Fact]
	public void CamShakeMovesTheCameraThenItRests ()
	{
		GameManager game = Play ();
		Vector3 rest = game.cam.transform.localPosition;
		Do ("press Cam_Debber.TriggerCamShake 0.5", "wait 0.1");
		Assert.NotEqual (rest, game.cam.transform.localPosition);
		Do ("wait 0.5");
		Assert.Equal (rest, game.cam.transform.localPosition);
	}

	/// <summary>
	/// Enabling the fade manager starts the fade. At 0.25 s the alpha is near halfway, which fits a
	/// fade of about 0.5 s, and it has reached 1 by 0.55 s; the range allows for frame steps.
	/// </summary>
	[Fact]
	public void FadeRaisesTheAlphaOverItsTime ()
	{
		GameManager game = Play ();
		CanvasGroup canvas = game.fadeManager.GetComponent<CanvasGroup> ();
		game.fadeManager.enabled = true;
		Do ("wait 0.25");
		Assert.InRange (canvas.alpha, 0.4f, 0.6f);
		Do ("wait 0.3");
		Assert.Equal (1f, canvas.alpha);
	}

	/// <summary>
	/// Within 0.8 s of a left swipe, each creature on that route must react. The test checks the
	/// last animation each one played and the ouch sound on the second audio source.
	/// </summary>
	[Fact]
	public void CreaturesOnTheLeftRouteReactToThePlayer ()
	{
		GameManager game = Play ();
		Do ("swipe left", "wait 0.8");
		Assert.Equal ("ExitMouth_One", Find<Animation> ("ExitMouth").lastPlayed);
		Assert.Equal ("ExitMouth_Eat", Find<Animation> ("PassingFace").lastPlayed);
		Assert.Same (Player.sound_Ouch, game.audiosource2.clip);
		Assert.Equal ("CatHuge_SpinAndCrawl", Find<Animation> ("HugeCat").lastPlayed);
	}

	[Fact]
	public void CreaturesBesideTheLevelAnimateMoveAndReport ()
	{
		Play ();
		Do ("wait 0.5");
		Assert.Equal ("SmallCat_HuntEat", Find<Animation> ("SmallCat").lastPlayed);
		Assert.True (Find<Transform> ("LookCloser").position.z > 0f);
		Transform alone = Find<Transform> ("LookCloserAlone");
		Assert.True (alone.position.z < 4f);
		// A rotation y of ±1 is a half turn about the y axis, since sin(180°/2) = 1.
		Assert.Equal (1f, Mathf.Abs (alone.rotation.y), 3);
		Spoon spoon = Find<Spoon> ("Spoon");
		Assert.True (spoon.CollidedWithTailObject);
		// Moving Tail 20 units away must clear the spoon's collision flag within 0.1 s.
		GameObject.Find ("Tail").transform.position = new Vector3 (20f, 0f, 0f);
		Do ("wait 0.1");
		Assert.False (spoon.CollidedWithTailObject);
		Animation feedback = Find<Animation> ("PelletFeedback");
		Do ("press GolderPelletFeedbackControl.StopAndDestroyMyOwnFeedback");
		// Stopping the feedback plays its animation backwards at speed -1 before the object goes.
		Assert.Equal (-1f, feedback ["goldenPreciousReceived_Huge"].speed);
		Do ("wait 2");
		// This uses == rather than Assert.Null so the engine's destroyed-object comparison to null
		// applies.
		Assert.True (feedback == null);
	}

	/// <summary>
	/// Before start, the player is opaque black and the shadow takes the waypoint colour; starting
	/// turns both trails on. The shield's animator triggers are checked on, then off after 2.5 s
	/// more. Hiding the player disables the trail on child 2 and zeroes the main trail's time.
	/// </summary>
	[Fact]
	public void PlayerVisualsTrailsShadowSkinAndShield ()
	{
		GameManager game = Play ();
		Assert.Equal (new Color (0f, 0f, 0f, 1f), Player.GetComponent<MeshRenderer> ().material.color);
		Assert.Equal (game.colorManager.waypointsColor, game.playerBall.shadowMaterial.color);
		Do ("press StartGame");
		Assert.True (game.playerBall.playerTrail.enabled && game.playerBall.playerTrail1.enabled);
		Do ("swipe up", "wait 0.4");
		Assert.Equal ("Shield_On", Player.GetComponent<Animator> ().lastTrigger);
		Do ("wait 2.5");
		Assert.Equal ("Shield_Off", Player.GetComponent<Animator> ().lastTrigger);
		Do ("press ClickCheat_HidePlayerCharacter");
		Assert.False (Player.transform.GetChild (2).GetComponent<TrailRenderer> ().enabled);
		Assert.Equal (0f, game.playerBall.playerTrail.time);
	}

	/// <summary>
	/// Passing near the tail slows time to 0.2, and it is back to 1 within 1.5 s. A first BoostMode
	/// widens the view to 90; a second one plus ZoomInEffect settles it at 70. ConvertTimerForSave
	/// turns 200.7 into 180. The last two presses each reload the scene, the quit-revisit one with
	/// no wait.
	/// </summary>
	[Fact]
	public void EffectsCalledByTheScene ()
	{
		GameManager game = Play ();
		Do ("press PassNearTail");
		Assert.Equal (0.2f, Time.timeScale);
		Do ("wait 1.5");
		Assert.Equal (1f, Time.timeScale);
		Do ("press BoostMode");
		Assert.Equal (90f, game.cam.fieldOfView);
		Do ("press BoostMode", "press ZoomInEffect 10", "wait 0.6");
		Assert.Equal (70f, game.cam.fieldOfView);
		Do ("press UpdateScore 7", "press SpeedUp", "press RespawnCountdown 0.5");
		Assert.Equal ("7", game.scoreUI.text);
		Assert.Equal (5f, Player.playerVelocity);
		Assert.Equal ("REWINDED!", game.respawnCDText.text);
		Do ("wait 0.5");
		Assert.Equal ("GO!", game.respawnCDText.text);
		Assert.Equal (180f, game.ConvertTimerForSave (200.7f));
		Do ("press AutoTestAllMaps 0.1", "wait 0.2");
		Assert.Equal (1, GameManager.currentLevel);
		Do ("press DecideToReviveOrNot false", "wait 0.6");
		Assert.NotSame (game, Game);
		game = Game;
		Do ("press Click_QuitRevisitButton");
		Assert.NotSame (game, Game);
	}
}
