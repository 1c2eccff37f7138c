// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): ads load at once when their
// unit id is set, showing one prints a line naming it and raises its events. Nothing is fetched.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public static class MobileAds
	{
		public static void Initialize (Action onInitialized)
		{
			Debug.Log ("[ads] mobile ads initialized");
			onInitialized ();
		}
	}

	public class BannerView
	{
		private readonly string adUnitId;

		public BannerView (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public bool IsLoaded { get; private set; }

		public event Action OnBannerAdLoadFailed;

		public void LoadAd (AdRequest request)
		{
			IsLoaded = !string.IsNullOrEmpty (adUnitId);
			if (!IsLoaded && OnBannerAdLoadFailed != null)
				OnBannerAdLoadFailed ();
		}

		public void Show ()
		{
			if (IsLoaded)
				Debug.Log ("[ads] banner " + adUnitId + " shown");
		}
	}

	/// <summary>
	/// A loaded full-screen ad shows once; its owner loads a new one after it closes.
	/// </summary>
	public abstract class FullScreenAd
	{
		protected readonly string adUnitId;
		private bool shown;

		protected FullScreenAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public event Action OnAdFullScreenContentClosed;

		public bool CanShowAd ()
		{
			return !shown;
		}

		protected void Open (string kind)
		{
			shown = true;
			Debug.Log ("[ads] " + kind + " " + adUnitId + " shown");
		}

		protected void Close ()
		{
			if (OnAdFullScreenContentClosed != null)
				OnAdFullScreenContentClosed ();
		}

		protected static void Load<T> (string adUnitId, Action<T, string> onLoaded, Func<T> create) where T : FullScreenAd
		{
			if (string.IsNullOrEmpty (adUnitId))
				onLoaded (null, "no ad unit id");
			else
				onLoaded (create (), null);
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		private InterstitialAd (string adUnitId) : base (adUnitId)
		{
		}

		public static void Load (string adUnitId, AdRequest request, Action<InterstitialAd, string> onLoaded)
		{
			Load (adUnitId, onLoaded, () => new InterstitialAd (adUnitId));
		}

		public void Show ()
		{
			Open ("interstitial");
			Close ();
		}
	}

	public class RewardedAd : FullScreenAd
	{
		private RewardedAd (string adUnitId) : base (adUnitId)
		{
		}

		public static void Load (string adUnitId, AdRequest request, Action<RewardedAd, string> onLoaded)
		{
			Load (adUnitId, onLoaded, () => new RewardedAd (adUnitId));
		}

		/// <summary>
		/// Watched to the end, the ad earns its reward and closes; skipped, it only closes.
		/// </summary>
		public void Show (Action onRewardEarned)
		{
			Open ("rewarded");
			if (Common.AdPlayer.skipNextRewarded)
				Common.AdPlayer.skipNextRewarded = false;
			else
				onRewardEarned ();
			Close ();
		}
	}
}

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// What the viewer does with the next rewarded ad; the host's "skip" command and tests set it.
	/// </summary>
	public static class AdPlayer
	{
		public static bool skipNextRewarded;
	}
}
