/*
 * Runs the game's frame-driven countdowns from Update: the round timer with its per-second label
 * and last-seconds heartbeat, the per-question skip delay, the hint delay, a repeating
 * missing-number bump and the banner hide delay. Each countdown is a flag plus a remaining time
 * that a start method sets. stopTimer clears the round, hint and skip flags but leaves the bump
 * and banner ones. The Escape key is also polled here and routed to GameManagerScript.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimerManagerScript : MonoBehaviour {

	public float totalTime;

	public bool bannerTimer,skipShow;
	bool timerStart;

	public float questioinTime;

	public bool missingNumberbump;

	float bumpTime,bannerTime;

	public bool hintTimer;

	float hintTime;

	// timer singelton class
	public static TimerManagerScript instance;

	void Awake()
	{
		if (TimerManagerScript.instance == null) {
			TimerManagerScript.instance = this;
		}
	}

	// start time function
	public void startTimer()
	{
		timerStart = true;
		// Also resets the skip countdown, so each round begins with a fresh question delay.
		totalTime = Constants.totalTime;

		questionTimeUpdate ();
	}

	//stop time functioin
	public void stopTimer()
	{
		timerStart = false;
		hintTimer = false;

		skipShow = false;
	}

	//start function
	public void startHintTimer()
	{
		hintTimer = true;
		hintTime = Constants.HintTimerSec;
	}

	// to show banner
	public void startBannerTimer()
	{
		bannerTimer = true;
		bannerTime = Constants.bannerTimerSec;
	}

	void Update()
	{

		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameManagerScript.instance.androidBackButtonClicked();
		}

		if (timerStart) {
			totalTime -= Time.deltaTime;

			// Below zero the game ends once, because timerStart is cleared; the timerStart check
			// below then keeps the label empty.
			if (totalTime < 0) {
				GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
				GameManagerScript.instance.gameOver ();
                GameManagerScript.instance.timerText.text = string.Empty;
				timerStart = false;
			}

			// convert toal time to total seconds
			int timerInSeconds = (int)Mathf.Round (totalTime);

			//display the time only when the time stamp change (to prevenet unnessesarily reupdating the text every frame)
			if (timerStart && GameManagerScript.instance.timerText.text != timerInSeconds + "s") {
				GameManagerScript.instance.timerText.text = "" + timerInSeconds + "s";

				// Rounding means 9.4 s left shows "9s" and triggers the heartbeat and sound, while
				// 9.6 s still shows "10s"; the beat fires once per change of the shown second.
				if (timerInSeconds <= 20) {
					if (timerInSeconds < 10) { // hart bump at last 10 s
						TweenAnimations.instance.hartBitBump (GameManagerScript.instance.timerText.transform);
						TweenAnimations.instance.hartBitBumpForBg (GameManagerScript.instance.timerBumpBg);
                        SoundManagerScript.instance.playTimerSound();
					}
				}
			}

			if (!skipShow) {
				questioinTime -= Time.deltaTime;

				// When questioinTime reaches zero the skip button appears with its text fading in,
				// and skipShow halts this countdown until questionTimeUpdate resets it.
				if (questioinTime <= 0) {
					skipShow = true;
					GameManagerScript.instance.skipButton.SetActive (true);

					GameManagerScript.instance.skipButton.GetComponentInChildren<Text>().DOFade(0,0.2f).From();
				}
			}
		}

		if (hintTimer) {
			hintTime -= Time.deltaTime;

			if (hintTime < 0) {
				GameManagerScript.instance.showButton ();
				hintTimer = false;
			}
		}

		if (missingNumberbump) {
			bumpTime -= Time.deltaTime;

			if (bumpTime < 0) {
				QuestionManager.instance.numberBumpChek ();
				// Restarting here makes the bump check repeat every bumpTimerSec while
				// missingNumberbump stays true.
				startBumpTimer ();
			}
		}

		if (bannerTimer) {
			bannerTime -= Time.deltaTime;

			if (bannerTime < 0) {
				TweenAnimations.instance.hideBanner ();
				bannerTimer = false;
			}
		}
	}

	public void questionTimeUpdate()
	{
		skipShow = false;
		// Each question allows 10 seconds before the skip button shows.
		questioinTime = 10;
	}

	public void startBumpTimer()
	{
		bumpTime = Constants.bumpTimerSec;
		missingNumberbump = true;
	}

}
