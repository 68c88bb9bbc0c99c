/*
 * Loads and shows Google Mobile Ads: an interstitial after every second timer game or every third
 * classic game, and a rewarded video that grants a hint. A stored "AdRemoved" key stops every
 * interstitial request and show, while rewarded videos stay available. Both ad kinds reload after
 * closing, and videoStopedWithError lets the classic-game hook retry a video that failed to load.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public class AdManagerScript : MonoBehaviour {

	InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;

	public bool videoStopedWithError;
	public bool videoRewarded;
	public static AdManagerScript instance;

	void Awake () {
		// Every Awake overwrites instance, so the most recent copy wins.
		instance = this;
	}

	void Start () {

		if (!PlayerPrefs.HasKey("AdRemoved")) {
			RequestInterstitial();
		}
		RequestRewardBasedVideo();
	}

	/// <summary>
	/// A fresh InterstitialAd is built on each request, and its close handler requests the next
	/// one, so each closed ad starts loading a replacement.
	/// </summary>
	private void RequestInterstitial() {

		if (!PlayerPrefs.HasKey("AdRemoved")) {
			interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
			interstitial.OnAdClosed += onAdClosed;

			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);
		}
	}

	void onAdClosed (object sender, EventArgs args) {
		RequestInterstitial ();
	}

	public void RequestRewardBasedVideo()
	{
		videoStopedWithError = false;

		rewardBasedVideo = RewardBasedVideoAd.Instance;

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, "ca-app-pub-0000000000000000/1111111111");

		// Removing the handlers before adding them keeps repeated calls on the shared
		// RewardBasedVideoAd.Instance from attaching each handler more than once.
		rewardBasedVideo.OnAdRewarded -= giveReward;
		rewardBasedVideo.OnAdClosed -= RewardVideoClosed;
		rewardBasedVideo.OnAdFailedToLoad -= RewardVideoLoadError;
		rewardBasedVideo.OnAdLoaded -= RewardVideoLoaded;

		rewardBasedVideo.OnAdRewarded += giveReward;
		rewardBasedVideo.OnAdClosed += RewardVideoClosed;
		rewardBasedVideo.OnAdFailedToLoad += RewardVideoLoadError;
		rewardBasedVideo.OnAdLoaded += RewardVideoLoaded;

	}

	void RewardVideoClosed (object sender, EventArgs args) {
		print ("video closed");
		RequestRewardBasedVideo ();
		videoStopedWithError = false;
	}

	void RewardVideoLoadError (object sender, AdFailedToLoadEventArgs args) {
		print ("video error");
		videoStopedWithError = true;
	}

	void RewardVideoLoaded (object sender, EventArgs args) {
		videoStopedWithError = false;
		print ("video Loaded");
	}

	void giveReward (object sender, Reward args) {
		// videoRewarded is cleared just before each Show, so one video grants at most one hint
		// even if the reward event repeats.
		if (!videoRewarded) {
			videoRewarded = true;
			GameManagerScript.instance.closeBuyHint ();
			HintManagerScript.instants.HintEarned ();
			print ("give reward");
		}
	}

	#region Interstitial

	public IEnumerator checkInterstitialInTimer () {
		if (!PlayerPrefs.HasKey("AdRemoved")) {
			GameManagerScript.instance.TimerGameCount++;

			// Example: TimerGameCount going 1, 2, 3, 4 shows ads after games 2 and 4, half a
			// second after the check.
			if (GameManagerScript.instance.TimerGameCount % 2 == 0) {
				yield return new WaitForSeconds (0.5f);
				showInterstitial ();
			}
		}

		yield return null;
	}

	public IEnumerator checkInterstitialInClassic () {
		if (!PlayerPrefs.HasKey("AdRemoved")) {
			
			// A video that failed to load is requested again here, at the next classic game end.
			if (videoStopedWithError) {
				RequestRewardBasedVideo ();
				videoStopedWithError = false;
			}

			GameManagerScript.instance.gamesCount++;

			if (GameManagerScript.instance.gamesCount % 3 == 0) {
				yield return new WaitForSeconds (0.5f);
				showInterstitial ();
			}
		}

		yield return null;
	}

	private void showInterstitial () {
		
		if (!PlayerPrefs.HasKey("AdRemoved")) {
			// When nothing is loaded, no ad is shown this time and a new load starts instead.
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				RequestInterstitial ();
			}
		}
	}

	#endregion

	public void showRewardedVideo () {

		if (rewardBasedVideo.IsLoaded ()) {

			print ("video Show");

			videoRewarded = false;
			rewardBasedVideo.Show ();

		} else {

			// With no video ready, the player sees an alert and a new load starts.
			NPBinding.UI.ShowAlertDialogWithSingleButton
			(
				"Not loaded!",
				"Video is not available",
				"ok",
				(string _buttonPressed) =>
				{
					Debug.Log("Alert dialog closed");
				}
			);
			RequestRewardBasedVideo ();
			videoStopedWithError = false;
		}
	}

	/// <summary>
	/// Only the key's presence matters, so once it is stored, later calls change nothing.
	/// </summary>
	public void removeAdsDone () {
		
		if (!PlayerPrefs.HasKey ("AdRemoved")) {
			
			PlayerPrefs.SetInt ("AdRemoved", 1);
			PlayerPrefs.Save ();
		}
	}

}
