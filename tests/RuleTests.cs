/*
 * Checks the branches that the jobs rest on: save parsing, cohorts, ad gating by level, pass and
 * platform, revive limits, cooldowns, host error handling and time text. A test may restart the
 * host several times through Play or Host.Start. Between restarts it changes the save file, the
 * cohort variable or the platform to steer the next run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Writing "not json" over the save must not stop the start; the next Play falls back to level
	/// 0 and no coins.
	/// </summary>
	[Fact]
	public void SaveFileRoundTripsAndAnUnreadableOneKeepsTheDefaults ()
	{
		SaveLevel (2, 9, true);
		GameManager game = Play ();
		game.Save ();
		Assert.Contains ("\"savedCurrentLevel\":2", File.ReadAllText (SavePath));
		Assert.Contains ("\"savedHapticsDisabled\":true", File.ReadAllText (SavePath));
		File.WriteAllText (SavePath, "not json");
		Play ();
		Assert.Equal (0, GameManager.currentLevel);
		Assert.Equal (0, GameManager.coins);
	}

	/// <summary>
	/// Each Play restarts the host, so every cohort is read on a fresh start. IncreaseSnakeSpeed
	/// adds 15 to the default speed, while FixedCam turns the fixed camera on and leaves the speed
	/// unchanged.
	/// </summary>
	[Fact]
	public void CohortsTurnOnTheirVariant ()
	{
		float speed = Play ().playerMoveSpeedDefault;
		Environment.SetEnvironmentVariable ("GAME_COHORT", "IncreaseSnakeSpeed");
		Assert.Equal (speed + 15f, Play ().playerMoveSpeedDefault);
		Environment.SetEnvironmentVariable ("GAME_COHORT", "FixedCam");
		GameManager game = Play ();
		Assert.True (GameManager.isUsingFixedCam && game.camMover.GetFixedCam ());
		Assert.Equal (speed, game.playerMoveSpeedDefault);
	}

	/// <summary>
	/// Level 2 logs no interstitial and level 3 does, so 3 is the first level that shows them.
	/// </summary>
	[Fact]
	public void InterstitialsStartAtTheNoAdsLevel ()
	{
		Play ();
		MyAdManager.Instance.CheckToShowInterstitial (2);
		Assert.DoesNotContain ("[ads] interstitial", log.ToString ());
		MyAdManager.Instance.CheckToShowInterstitial (3);
		Assert.Contains ("[ads] interstitial", log.ToString ());
	}

	/// <summary>
	/// After one revive, even with the die counter reset, a second death offers no revive and goes
	/// straight to tap-to-continue. On a fresh run, Died() counts one death first, so the
	/// right-swipe death is the second and again no revive shows.
	/// </summary>
	[Fact]
	public void ReviveIsOfferedOnceAndNotAfterTwoDeaths ()
	{
		GameManager game = Play ();
		Do ("swipe right", "wait 0.5", "press ClickReviveButton");
		GameUtils.ResetDieCounter ();
		Do ("swipe right", "wait 0.5");
		Assert.False (game.revive_NoThanks_Parent.activeSelf);
		Assert.True (game.tapToContinueUI.activeSelf);
		game = Play ();
		GameUtils.Died ();
		Do ("swipe right", "wait 0.5");
		Assert.False (game.revive_NoThanks_Parent.activeSelf);
	}

	/// <summary>
	/// With --test-mode, the balloon pays 10 with no rewarded ad logged, and the banner takes the
	/// AdMob id without any KEY_USE_MAX pref.
	/// </summary>
	[Fact]
	public void TestModeGrantsRewardsWithoutAnAd ()
	{
		Play ("--test-mode");
		Do ("press Baloon_Click");
		Assert.Equal (10, GameManager.coins);
		Assert.DoesNotContain ("[ads] rewarded", log.ToString ());
		Assert.Contains ("[ads] banner sample-admobBannerAdUnitId shown", log.ToString ());
	}

	/// <summary>
	/// Right after Host.Start, HavePass is still false despite the pass pref on the command line,
	/// so the test sets it through PlayerPrefs before tapping. From then on no ad line is logged,
	/// yet the balloon still pays 10.
	/// </summary>
	[Fact]
	public void PassHolderSkipsAdsAndStillGetsRewards ()
	{
		Host.Start ("--pref", "KEY_USE_MAX=0", "--pref", ConstantName.KEY_HAVE_PASS + "=1");
		Assert.False (AdmobManager.Instance.HavePass ());
		PlayerPrefs.SetInt (ConstantName.KEY_HAVE_PASS, 1);
		Do ("tap", "wait 0.6", "press Baloon_Click");
		Assert.Equal (10, GameManager.coins);
		MyAdManager.Instance.ShowInterstitial ();
		Assert.DoesNotContain ("[ads]", log.ToString ());
	}

	/// <summary>
	/// On the default path, a skipped rewarded ad pays nothing and leaves the scene in place; the
	/// next press, not skipped, pays 10.
	/// </summary>
	[Fact]
	public void MaxPathClosesASkippedAdWithoutReward ()
	{
		GameManager game = Play ();
		Do ("skip", "press Baloon_Click", "wait 0.6");
		Assert.Equal (0, GameManager.coins);
		Assert.Same (game, Game);
		Do ("press Baloon_Click");
		Assert.Equal (10, GameManager.coins);
	}

	/// <summary>
	/// Starting the left route with the combo forced to 69 keeps it at 69, plays the shield gauge
	/// feedback and logs an interstitial.
	/// </summary>
	[Fact]
	public void SpeedGaugeFromCombo69ShowsTheShieldFeedbackAndAnInterstitial ()
	{
		Play ();
		Do ("wait 3");
		GameManager.pelletCombo = 69;
		Do ("swipe left", "wait 0.3");
		Assert.Equal (69, GameManager.pelletCombo);
		Assert.Equal ("ShieldGaugeFeedback_In", Player.speedUpFeedback.GetComponent<Animation> ().lastPlayed);
		Assert.Contains ("[ads] interstitial", log.ToString ());
	}

	[Fact]
	public void EscapeQuits ()
	{
		Play ();
		Do ("key Escape");
		Assert.True (Engine.quitRequested);
	}

	/// <summary>
	/// At level 5, the balloon's 10 plus the level end bring coins to 18. The x2 offer then adds
	/// 20, to 38, reloads the scene and resets the balloon count to 0.
	/// </summary>
	[Fact]
	public void X2OfferFromLevelFiveWithABalloonDoublesTheCoins ()
	{
		SaveLevel (4);
		GameManager game = Play ();
		Do ("press Baloon_Click", "swipe up", "wait 3");
		Assert.True (game.gX2Coin.activeSelf);
		Assert.Equal (18, GameManager.coins);
		Do ("press X2Coin_Click", "wait 0.1");
		Assert.Equal (38, GameManager.coins);
		Assert.NotSame (game, Game);
		Assert.Equal (0, GameUtils.TotalBaloon ());
	}

	/// <summary>
	/// Off Android, the balloon's 10 and the free coin's 5 come to 15 with no ad shown. Revive is
	/// still marked as used and restores the player to (1, 0, 0).
	/// </summary>
	[Fact]
	public void OffAndroidTheButtonsPayAndReviveWithoutAds ()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		GameManager game = Play ();
		Do ("press Baloon_Click", "press FreeCoin_Click");
		Assert.Equal (15, GameManager.coins);
		Assert.True (game.imgFade.fillAmount > 0.99f);
		Do ("swipe right", "wait 0.5", "press ClickReviveButton");
		Assert.True (MyAdManager.Instance.hasUseRevival);
		Assert.Equal (new Vector3 (1f, 0f, 0f), Cell);
		Assert.DoesNotContain ("[ads] rewarded", log.ToString ());
	}

	/// <summary>
	/// lastPlayed is cleared so that only a new eat can set it. Leaving for 0.02 s and returning
	/// 0.02 s later falls inside the face's cooldown, so nothing plays.
	/// </summary>
	[Fact]
	public void PassingFaceEatsOnlyAfterItsCooldown ()
	{
		Play ();
		Animation face = Find<Animation> ("PassingFace");
		Find<Transform> ("PassingFace").position = Cell;
		Do ("wait 0.05");
		Assert.Equal ("ExitMouth_Eat", face.lastPlayed);
		face.lastPlayed = null;
		Find<Transform> ("PassingFace").position = new Vector3 (20f, 0f, 0f);
		Do ("wait 0.02");
		Find<Transform> ("PassingFace").position = Cell;
		Do ("wait 0.02");
		Assert.Null (face.lastPlayed);
	}

	/// <summary>
	/// Commands come from stdin through Console.SetIn. An unparsable swipe or wait is logged as
	/// cannot run. A press whose method throws ArgumentException still logs pressed, and the status
	/// command after these still answers.
	/// </summary>
	[Fact]
	public void HostReadsOnAfterACommandThatCannotRunOrAButtonThatThrows ()
	{
		Console.SetIn (new StringReader ("tap\nwait 0.6\nswipe sideways\nwait abc\npress Cheat_SetSnakeColorType blue\nstatus\n"));
		Host.Main (new string[0]);
		Assert.Contains ("cannot run swipe sideways: ", log.ToString ());
		Assert.Contains ("cannot run wait abc: ", log.ToString ());
		Assert.Contains ("Error: System.ArgumentException", log.ToString ());
		Assert.Contains ("pressed Cheat_SetSnakeColorType", log.ToString ());
		Assert.Contains ("scene Main | LEVEL 1 | score 0 | coins 0 | combo 0 | speed 0 | cell (0, 0)", log.ToString ());
	}

	/// <summary>
	/// 125 s gives 2:05: whole minutes, then seconds padded to two digits.
	/// </summary>
	[Fact]
	public void TimeTextIsMinutesAndPaddedSeconds ()
	{
		Assert.Equal ("2:05", GameUtils.Time (125f));
		Assert.Equal ("0:59", GameUtils.Time (59f));
		Assert.Equal ("3:00", GameUtils.Time (180f));
	}
}
