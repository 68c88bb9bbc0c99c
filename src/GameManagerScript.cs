/*
 * Central controller for the game's screens and both play modes. It holds scene references to
 * panels, buttons and holders, and most public handlers play a tap sound and a bump tween, then
 * start a panel transition from that tween's completion callback. A panel is locked by turning off
 * its CanvasGroup.blocksRaycasts before a transition and is usually unlocked when the sequence
 * completes, so taps cannot start a second transition midway. Classic mode adds hints, give-up and
 * an animated replay of the solution. Timer mode deducts time spent out of focus and ends on a
 * game-over screen with best and average scores. Other scripts reach it through the static
 * instance, and the Android back button is sent to whichever open panel currently accepts input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using Fabric.Answers;

/// <summary>
/// Most handlers here are wired to UI buttons and read
/// EventSystem.current.currentSelectedGameObject to find the pressed button they bump.
/// </summary>
public class GameManagerScript : MonoBehaviour
{
public GameObject homePanel;
public GameObject morePanel;
public GameObject gamePanel;
public GameObject buyHintPanel;
public GameObject settingsPanel;
public GameObject gameOverPanel;
public GameObject gameFinishPanel;
public GameObject themePanel;
public GameObject themePopUpPanel;
public GameObject overlayPanel;
public GameObject infoPanel;

public GameObject moreButton;
public GameObject skipButton;
public GameObject quitButton;
public GameObject solutionButton;
public GameObject title;
public RectTransform hintBox;
public Text timerText;
public GameObject numberPrefab , operatorPrefab , placeholderPrefab , giveupButtonPrefab ,hintPrefab;
public RectTransform numbersHolder, opertorsHolder, equationAnswer, staticExpactedAnswer;
public RectTransform gameOverScoreText, bestScoreText, averageScoreText;
public RectTransform todayCountAtHome, totalCountAtHome;
public RectTransform finishPanelTodayCount, finishPanelTotalCount;
public Text hintText , gameOverText;

public GameObject hintButton;
/// <summary>
/// Checked in nextButtonClicked: when true, it is cleared and the number-button bump check runs
/// again after the new question is built. Nothing in this class sets it to true.
/// </summary>
public bool brokenByFreamRate;

/// <summary>
/// gameDone is true while the skip and next-question transitions run, and false once the new
/// question is ready. timer selects timer mode, which is the only mode where focus loss deducts
/// time. howToPlay makes the back button do nothing.
/// </summary>
public bool gameDone, timer = true , howToPlay;
/// <summary>
/// Cleared whenever the equation text is cleared, in hideButtonWhenGiveUp and in
/// resetButtonsOnGameStart.
/// </summary>
public string lastAnswer = string.Empty;
/// <summary>
/// staticAnswerAnimationDone makes staticAnswerCenterToLeft run at most once per question. Every
/// question start resets it together with the answer's position (0,-350,0) and scale 1.
/// </summary>
public bool isGiveUp , hintUsed , staticAnswerAnimationDone;
/// <summary>
/// World Y of the bottom edge of the first number button, computed once in Start.
/// </summary>
public float topNumberButtonY;
/// <summary>
/// World Y of the bottom edge of the fourth number button (child index 3), computed in Start.
/// </summary>
public float buttomNumberButtonY;
public string countString;
public int gamesCount, TimerGameCount;
/// <summary>
/// World-space vertical bounds of the drop zone, computed once in Start.
/// </summary>
public float dropZoneStartY, dropZoneEndY;
public Transform draggingButtonHolder;
public Transform timerBumpBg;
public Transform Banner;
public string bannerThemeName;
/// <summary>
/// Time at which focus was lost during a timer game; OnApplicationFocus reads it when focus
/// returns.
/// </summary>
public System.DateTime saveTime;


/// <summary>
/// Set by the first Awake only. A later copy does not replace it and is not destroyed, so handlers
/// that go through instance act on the first copy.
/// </summary>
public static GameManagerScript instance;

/// <summary>
/// Banner position captured in Start.
/// </summary>
public Vector3 bannerPosition;

/// <summary>
/// Runs before any Start, so other scripts can use instance from their own Start.
/// </summary>
private void Awake()
{
	if(instance == null)
	{
		instance = this;
	}
}

/// <summary>
/// Caps the frame rate at 60 and caches layout measurements once. Later layout changes are not
/// reflected in the cached values.
/// </summary>
void Start()
{
	Application.targetFrameRate = 60 ;
	// Bottom edge is centre Y minus half the height. Both buttons use the first button's rect
	// height: with position.y 500 and height 120, the result is 440.
	RectTransform testButton = numbersHolder.GetChild(0).GetChild(0).GetComponent<RectTransform>();
	topNumberButtonY = testButton.position.y - (testButton.rect.height)/2;
	RectTransform secondButton = numbersHolder.GetChild(0).GetChild(3).GetComponent<RectTransform>();
	buttomNumberButtonY = secondButton.position.y - (testButton.rect.height)/2;
	// A session count saved by an earlier run is reported to ScoreManager when it is non-zero. It
	// is then reset to 0 and saved, so each count is reported once.
	if(PlayerPrefs.HasKey("sessionCount"))
	{
		int tempCount = PlayerPrefs.GetInt("sessionCount");
		if(tempCount != 0)
		{
			ScoreManager.instance.fabricSessionScoreUpdate(tempCount);
		}
	}
	PlayerPrefs.SetInt("sessionCount",0);
	PlayerPrefs.Save();
	// Half the drop zone's height is converted to world units with the canvas X scale. For
	// example, sizeDelta.y 200 and scale 0.5 give 50, so a centre at 300 yields bounds 250 to 350.
	float dropZoneY = DropZoneScript.instance.GetComponent<RectTransform>().sizeDelta.y/2 * ThemeManagerScript.instance.canvas.GetComponent<RectTransform>().localScale.x;
	dropZoneStartY = DropZoneScript.instance.GetComponent<RectTransform>().position.y - dropZoneY;
	dropZoneEndY = DropZoneScript.instance.GetComponent<RectTransform>().position.y + dropZoneY;
	bannerPosition = Banner.transform.position;
}
			
/// <summary>
/// Applies only while the game panel is visible in timer mode. Leaving the app records the time,
/// and returning deducts the elapsed seconds from the countdown.
/// </summary>
private void OnApplicationFocus(bool hasFocus)
{
	if(gamePanel.activeSelf && timer)
	{
		if(!hasFocus)
		{
			saveTime = System.DateTime.Now;
		}
		else
		{
			// Away from 10:00:00 to 10:00:07.9 gives TotalSeconds 7.9, truncated by the cast to 7,
			// and 7 is subtracted from totalTime.
			System.TimeSpan t = System.DateTime.Now - saveTime; 
			TimerManagerScript.instance.totalTime = TimerManagerScript.instance.totalTime -  (int)t.TotalSeconds;
		}
	}
	// Runs on every focus gain, whatever the mode or panel.
	if(hasFocus)
	{
		VoxelBusters.Utility.MonoBehaviourExtensions.ResumeUnity(this);
	}
}

/// <summary>
/// Coroutine that waits for the end of the frame before starting the home intro tween and syncing
/// the sound button; the returned sequence is not used further.
/// </summary>
public IEnumerator StartAnim()
{
	yield return new WaitForEndOfFrame();
	Sequence seq = TweenAnimations.instance.HomeScreenIntroAnimation(homePanel);
	SoundManagerScript.instance.checkSoundButton();
}
///-----------------------------------------------------------------------------------
/// Game Flow Manipulation
///------------------------------------------------------------------------------------
public void gameFinished()
{
	// Ends a classic question: stops the hint timer, deletes the saved question file and clears
	// the hint-used flag before the finish transition. When it completes, the number texts are
	// blanked, the hint and solution buttons are hidden and made interactable again, and the
	// finish panel is unlocked.
	TimerManagerScript.instance.hintTimer = false;
	resetOtherThingsWhenGameFinished();
	Sequence seq = TweenTransitions.instance.gameFinishedTransition();
	seq.OnComplete(() => {

		Transform numberHolder = numbersHolder.GetChild(0);
		for(int i = 0; i < numberHolder.childCount; i++)
		{
			numberHolder.GetChild(i).GetComponentInChildren<Text>().text = string.Empty;
		}
		hintButton.SetActive(false);
		hintButton.GetComponent<Button>().interactable = true;
		solutionButton.gameObject.SetActive(false);
		solutionButton.GetComponent<Button>().interactable = true;
		instance.gameFinishPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
	});
}
public void playButtonClicked()
{
	// Starts classic mode. Setting timer to false at this point keeps focus changes from deducting
	// time.
	bannerThemeName = string.Empty;
	Answers.LogCustom("Classic Mode Start");
	homePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	hintUsed = false;
	isGiveUp  =false;
	hintButton.gameObject.SetActive(false);
	solutionButton.SetActive(false);
	quitButton.SetActive(false);
	timerBumpBg.parent.gameObject.SetActive(false);
	staticAnswerAnimationDone = false;
	overlayPanel.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
	moreButton.SetActive(false);
	timerText.transform.parent.gameObject.SetActive(false);
	equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
	staticAnswerAnimationDone = false;
	staticExpactedAnswer.localPosition = new Vector3(0, -350,0);
	staticExpactedAnswer.localScale = new Vector3(1,1,1);
	hintBox.gameObject.SetActive(true);
	// Destroy is deferred to the end of the frame, so removing hint-box children while enumerating
	// them does not disturb the loop.
	foreach (Transform children in instance.hintBox.transform)
	{
		Destroy(children.gameObject);
	}
	timer = false;
	// The question is built before the bump and the home-to-game transition start. Input, the hint
	// check and the hint timer are enabled only after the banner has also finished showing.
	QuestionManager.instance.CreateNewQuestion();
	hideButtonWhenGiveUp();
	Sequence seq1 = TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq1.OnComplete(() => {
		Sequence seq = TweenTransitions.instance.homeToGameTransition();
		seq.Append(TweenAnimations.instance.ShowBanner());
		seq.OnComplete(() => {
			instance.gameDone = false;
			instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
			HintManagerScript.instants.hintCheck();
			TimerManagerScript.instance.startHintTimer();
		});
	});
}
#pragma warning disable

public void timerButtonClicked()
{
	// Starts timer mode. The timer label shows Constants.totalTime followed by "s", and hints,
	// solution and skip are hidden.
	Answers.LogCustom("Timer Mode Start");

	homePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	timer = true;
	staticAnswerAnimationDone = false;
	staticExpactedAnswer.localPosition = new Vector3(0, -350,0);
	staticExpactedAnswer.localScale = new Vector3(1,1,1);
	overlayPanel.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["ButtonNumber"];
	equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
	timerText.text = Constants.totalTime + "s";
	moreButton.SetActive(false);
	quitButton.SetActive(true);
	skipButton.SetActive(false);
	timerText.transform.parent.gameObject.SetActive(true);
	hintButton.gameObject.SetActive(false);
	solutionButton.SetActive(false);
	hintBox.gameObject.SetActive(false);
	hideButtonWhenGiveUp();
	QuestionManager.instance.CreateNewQuestion();
	Sequence seq1 = TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq1.OnComplete(() => 
	{
		Sequence seq =  TweenTransitions.instance.homeToGameTransition();
		seq.OnComplete(() => {
			instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
			timerBumpBg.parent.gameObject.SetActive(true);
			timerText.gameObject.SetActive(true);
			instance.gameDone = false;
			// The countdown starts only once the transition is over, together with the coroutine
			// that generates timer questions from the current question count.
			TimerManagerScript.instance.startTimer();
			StartCoroutine(QuestionManager.instance.questionGenerator.createTimerQuestion(QuestionManager.instance.timerQuestioncount));
		});
	});
}

#pragma warning restore

public void nextButtonClicked()
{
	// Moves from the finish panel to the next classic question. The sequence runs the transition,
	// waits 0.4s, builds the question in a callback, then waits another 0.5s and shows the banner.
	gameFinishPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	isGiveUp = false;
	staticAnswerAnimationDone = false;
	staticExpactedAnswer.localPosition = new Vector3(0, -350,0);
	staticExpactedAnswer.localScale = new Vector3(1,1,1);
	Sequence seqDefaultBump = TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seqDefaultBump.OnComplete(() =>
	{	
		gameDone = true;
		Sequence seq = TweenTransitions.instance.nextQuestionTransition();
		seq.AppendInterval(0.4f);
		seq.AppendCallback( () => {
			gameDone = false;
			// From() reverses the tween, so the expected answer fades in from alpha 0 to its
			// current alpha over 0.3s.
			staticExpactedAnswer.GetComponent<Text>().DOFade(0,0.3f).From();
			QuestionManager.instance.CreateNewQuestion();
			if(brokenByFreamRate)
			{
				brokenByFreamRate = false;
				StartCoroutine(numberChangeBumpCheck());
			}
			Sequence seq1 = TweenAnimations.instance.DefaultBounceEffectForNumbers(instance.staticExpactedAnswer);
			seq1.OnComplete(() => 
			{
				// The hint timer restarts and the game panel unlocks only after the expected
				// answer's bounce ends.
				TimerManagerScript.instance.startHintTimer();
				gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
			});
		});
		seq.AppendInterval(0.5f);
		seq.Append(TweenAnimations.instance.ShowBanner());

	});
}
public void applicationQuit()
{
	// Calls the Android activity's moveTaskToBack(true) through JNI, which sends the app to the
	// background instead of ending it. This runs only on Android.
	AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
	currentActivity.Call<bool>("moveTaskToBack", true);
}

///--------------------------------------------------------------------------------------
/// Game Center
///--------------------------------------------------------------------------------------
public void leaderboardButtonClicked()
{
	// Logs the tap, bumps the button and opens the Game Center leaderboards when the bump ends.
	SoundManagerScript.instance.playTapSound();
	Answers.LogCustom("Leaderboard Clicked");
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		GameCenterManagerScript.instance.showGameCenter();
	});
}

public void achievementButtonClicked()
{
	// Same flow as the leaderboard button, but opens the achievements UI.
	SoundManagerScript.instance.playTapSound();
	Answers.LogCustom ("Achievement Clicked");
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		GameCenterManagerScript.instance.showAchievemnetUI();
	});
}

public void themeButtonClicked()
{
	// The home panel is locked, and the theme screen is prepared before its transition starts.
	SoundManagerScript.instance.playTapSound();
	Answers.LogCustom ("Theme Button Clicked");
	homePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		ThemeScreenManagerScript.instance.setThemeOnOpen();
		Sequence seq1 = TweenTransitions.instance.homeToThemeTransition();
		seq1.OnComplete(() => {
		});
	});
}

public void themeCloseButtonClicked()
{
	// Closes without a bump. Once back on the home screen, the theme returned by
	// getCurrentThemeName is applied again to the title.
	SoundManagerScript.instance.playTapSound();
	themePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq =  TweenTransitions.instance.themeToHomeTransition();
	seq.OnComplete(() => {
		ThemeManagerScript.instance.applyTheme(ThemeManagerScript.instance.getCurrentThemeName(),title, false);
	});
}

public void settingsButtonClicked()
{
	// Home panel input stays off; unlocking it is left to the transition.
	SoundManagerScript.instance.playTapSound();
	Answers.LogCustom ("Setting Button Clicked");
	homePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		Sequence seq1 = TweenTransitions.instance.homeToSettingsTrasition();
		seq1.OnComplete(() => {
		});
	});
}
	
public void settingsCloseButtonClicked()
{
	// Locks the settings panel, bumps the button, then transitions back home.
	SoundManagerScript.instance.playTapSound();
	settingsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		Sequence seq1 =	TweenTransitions.instance.settingsToHomeTrasition();
		seq1.OnComplete(() => {
		});
	});	
}

public void howToPlayButtonClicked()
{
	Answers.LogCustom ("HowToPlay Button Clicked");
	// Clears any tiles from the drop zone before the tutorial starts, and hands the settings panel
	// transform to HowToPlayManager.
	settingsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	hideButtonWhenGiveUp();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		HowToPlayManager.instance.howToPlayStart(settingsPanel.transform);
	});
}

public void soundButtonClicked()
{
	// The sound state changes only after the bump finishes, not at the moment of the tap.
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		SoundManagerScript.instance.changeSoundState();
	});
}
	
public void musicButtonClicked()
{
	// Same as the sound button, for music.
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		SoundManagerScript.instance.changeMusicState();
	});
}

public void removeAdButtonClicked()
{
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		// An existing "AdRemoved" key counts as already purchased and shows a native single-button
		// alert. Otherwise item index 19 is requested from the purchase manager.
		if(!PlayerPrefs.HasKey("AdRemoved"))
		{
			InAppPurchaseManagerScript.instance.BuyItem(19);
		}
		else
		{
			NPBinding.UI.ShowAlertDialogWithSingleButton("Remove Ads", "You've already purchased this.","Done", (string _buttonPressed) => {
				Debug.Log("Alert dialog closed");
			});
		}
	});
}

public void gameFinisedShareButtonClicked()
{
	// Shares the classic-mode cracked counts through a coroutine on ShareManagerScript.
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		StartCoroutine(ShareManagerScript.instance.shareCrackedCounts());
	});
}
public void gameOverShareButtonClicked()
{
	// Shares the timer-mode scores through a coroutine on ShareManagerScript.
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => {
		StartCoroutine(ShareManagerScript.instance.shareTimerScoreCounts());
	});
}

public void moreButtonClicked()
{
	// The bump targets moreButton itself rather than the selected object. The game panel stays
	// locked until the More panel is closed by one of the two close handlers below.
	gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(moreButton);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.gameToMoreTrasition();
		seq1.OnComplete(() => 
		{
		});
	});
}

public void moreCloseButtonClicked()
{
	// Both panels are locked, and the game panel is unlocked once the More panel has left.
	morePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.moreToGameTrasition();
		seq1.OnComplete(() => 
		{
			gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		});
	});
}

/// <summary>
/// Same close without the sound or bump; the back button and give-up do not use it,
/// giveUpButtonClicked runs its own transition.
/// </summary>
public void moreCloseWithOutBump()
{
	morePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq1 = TweenTransitions.instance.moreToGameTrasition();
	seq1.OnComplete(() => 
	{
		gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
	});
}
#pragma warning disable

///--------------------------------------------------------------------
///  In Game Methods 
///-------------------------------------------------------------------

public void hintButtonClicked()
{
	// The hint button is disabled at once so repeated taps do nothing. With no hints left, the buy
	// panel opens and the button is enabled again. Otherwise, if no hint is used yet, the answer
	// moves left once and one hint is consumed. The button stays disabled until gameFinished
	// enables it.
	SoundManagerScript.instance.playTapSound();
	GameObject hintObject = EventSystem.current.currentSelectedGameObject;
	hintObject.GetComponent<Button>().interactable = false;
	Sequence seq =  TweenAnimations.instance.DefaultBump(hintObject);
	seq.OnComplete(() =>
	{
		if(!HintManagerScript.instants.isHintAvailable())
		{	
			Sequence seq1 = TweenTransitions.instance.buyHintOpenTransition();
			seq1.OnComplete(()=>
			{
				hintObject.GetComponent<Button>().interactable = true;
			});
		}
		else if(!hintUsed)
		{
			if(!staticAnswerAnimationDone)
			{
				TweenAnimations.instance.staticAnswerCenterToLeft();
				staticAnswerAnimationDone = true;
			}
			HintManagerScript.instants.HintUsed();
		}
	});
}

public void askYourFriendsButtonClicked()
{
	// The More panel is locked only for the length of the bump, then the share coroutine starts.
	morePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		morePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		StartCoroutine(ShareManagerScript.instance.askYourfriends());
	});

}
/// <summary>
/// Shows the solution. Tiles in the drop zone are first hidden, cleared and the zone's alpha
/// restored to 1, then RevealAnswer runs. If the zone is empty, it runs at once. Unlike giveUp,
/// isGiveUp is left unchanged.
/// </summary>
public void Answer()
{
	if(!staticAnswerAnimationDone)
	{
		TweenAnimations.instance.staticAnswerCenterToLeft();
		staticAnswerAnimationDone = true;
	}
	if(DropZoneScript.instance.transform.childCount != 0)
	{
		Sequence seq = TweenAnimations.instance.hideDropZoneButtons();
		seq.OnComplete(() => {
			hideButtonWhenGiveUp();
			DropZoneScript.instance.GetComponent<CanvasGroup>().alpha = 1;
			StartCoroutine(RevealAnswer());
		});
	}
	else
	{
		StartCoroutine(RevealAnswer());
	}
}

public void giveUpButtonClicked()
{
	Answers.LogCustom ("GiveUp");
	SoundManagerScript.instance.playTapSound();
	// Besides the tap sound, a haptic warning is triggered.
	iOSHapticController.instance.TriggerNotificationWarning();
	if(!staticAnswerAnimationDone)
	{
		TweenAnimations.instance.staticAnswerCenterToLeft();
		staticAnswerAnimationDone = true;
	}
	// The solution button ignores taps until the give-up flow ends, which stops a second give-up
	// from starting.
	solutionButton.GetComponent<Image>().raycastTarget = false;
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		// After the bump, the game panel is locked, the solution button exits upward and the More
		// panel closes; only then does giveUp run.
		gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
		TweenAnimations.instance.exitToTopButtonAnimation(instance.solutionButton.transform);
		Sequence seq1 = TweenTransitions.instance.moreToGameTrasition();
		seq1.OnComplete(() => 
		{
			giveUp();
			solutionButton.GetComponent<Image>().raycastTarget = true;
		});
	});
}
/// <summary>
/// More Panel Methods
/// </summary>
public void moreHomeButtonClicked()
{
	// Leaves a classic game for home from the More panel. It stops the hint timer and the
	// missing-number bump first, so neither fires on the home screen.
	TimerManagerScript.instance.hintTimer = false;
	morePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	TimerManagerScript.instance.missingNumberbump = false;
	Answers.LogCustom ("More to Home");
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(moreButton);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.moreToHomeTrasition();
		seq1.OnComplete(() => 
		{
		});
	});
}
public void quitButtonClicked()
{
	// Leaves timer mode. The timer flag, question count and countdown are cleared before the
	// transition, so nothing timer-related runs while it plays.
	gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Answers.LogCustom ("More to Home");
	timer = false;
	timerBumpBg.parent.gameObject.SetActive(false);
	TimerManagerScript.instance.missingNumberbump = false;
	QuestionManager.instance.timerQuestioncount = 0;
	QuestionManager.instance.resetTimerQuestion();
	TimerManagerScript.instance.stopTimer();
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(quitButton);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.moreToHomeTrasition();
		seq1.OnComplete(() => 
		{
			// Tiles are cleared and the expected answer is reset only once the home screen is
			// showing.
			hideButtonWhenGiveUp();
			staticExpactedAnswer.localPosition = new Vector3(0, -350,0);
			staticExpactedAnswer.localScale = new Vector3(1,1,1);
			equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
			staticAnswerAnimationDone = false;
		});
	});
}

public void gameFinishToHomeButtonClicked()
{
	// Locks the finish panel, bumps, then transitions home.
	gameFinishPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Answers.LogCustom ("GameFinish to Home");
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.gameFinishToHomeTrasition();
		seq1.OnComplete(() => 
		{
		});
	});
}
///--------------------------------------------------------------------------------------
///  Buy hint Panel
///--------------------------------------------------------------------------------------
public void buy10HintButtonClicked()
{
	// Requests purchase item index 0. The buy panel is locked only during the bump and unlocked
	// before the purchase request is made.
	Answers.LogCustom ("Buy 10 Hints");
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();

	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() =>
	{
		buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		InAppPurchaseManagerScript.instance.BuyItem(0);

	});
}

public void buy50HintButtonClicked()
{
	// Same flow with item index 1.
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Answers.LogCustom ("Buy 50 Hints");
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() =>
	{
		buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		InAppPurchaseManagerScript.instance.BuyItem(1);

	});
}

public void buyUnlimitedHintButtonClicked()
{
	// Same flow with item index 2.
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Answers.LogCustom ("Unlimited Hints");
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() =>
	{
		buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		InAppPurchaseManagerScript.instance.BuyItem(2);

	});
}

public void watchAdButtonClicked()
{
	// Instead of a purchase, the ad manager shows a rewarded video.
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Answers.LogCustom ("Watch Video");
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() =>
	{
		buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		AdManagerScript.instance.showRewardedVideo();
	});
}

public void restorePurcheseButtonClicked()
{
	// Asks the purchase manager to restore completed transactions.
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Answers.LogCustom ("Restore Purchase");

	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.DefaultBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() =>
	{
		buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		InAppPurchaseManagerScript.instance.RestoreCompletedTransactions();

	});
}

/// <summary>
/// Passing sound as false skips the tap sound; the bump and close transition still run.
/// </summary>
public void closeButtonInHintBuy(bool sound = true)
{
	if(sound)
	{
		SoundManagerScript.instance.playTapSound();
	}
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.buyHintCloseTransition();
		seq1.OnComplete(() => 
		{
		});
	});
}
/// <summary>
/// Closes the buy panel with no sound or bump; the back button uses it.
/// </summary>
public void closeBuyHint()
{
	buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	Sequence seq1 = TweenTransitions.instance.buyHintCloseTransition();
	seq1.OnComplete(() => 
	{
	});
}


///--------------------------------------------------------------------------------------
///  Timer mode
///--------------------------------------------------------------------------------------
public void skipButtonClicked()
{
	// Skips the current timer question. gameDone is true while the tiles hide, and is cleared
	// after the skip question is built.
	TimerManagerScript.instance.missingNumberbump = false;
	SoundManagerScript.instance.playTapSound();
	iOSHapticController.instance.TriggerNotificationWarning();
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		skipButton.SetActive(false);
		instance.gameDone = true;
		Sequence seq1 = TweenAnimations.instance.hideDropZoneButtons();
		seq1.OnComplete(() => 
		{
			hideButtonWhenGiveUp();
			DropZoneScript.instance.GetComponent<CanvasGroup>().alpha = 1;
			QuestionManager.instance.createNewQuestionForSkip();
			instance.gameDone = false;

		});
	});

}

public void gameOverHomeClicked()
{
	// Locks the game-over panel, bumps, then transitions home.
	gameOverPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	SoundManagerScript.instance.playTapSound();
	Sequence seq =  TweenAnimations.instance.ChildBump(EventSystem.current.currentSelectedGameObject);
	seq.OnComplete(() => 
	{
		Sequence seq1 = TweenTransitions.instance.gameOverToHomeTrasition();
		seq1.OnComplete(() => 
		{
		});
	});
}

#pragma warning restore
///--------------------------------------------------------------------------------------
/// Methods Other classes and Game Logic
///--------------------------------------------------------------------------------------
public void buyTheme(string themeName, bool withChanges)
{
	// Stores the theme name as a PlayerPrefs key with value 0. When withChanges is set and the
	// theme screen is open on this same theme (its index in themeNameList), the ad button is
	// hidden and the Apply button is shown.
	Answers.LogCustom ("Bought " + themeName);
	PlayerPrefs.SetInt(themeName, 0);
	PlayerPrefs.Save();
	if(withChanges && instance.themePanel.activeSelf && ThemeScreenManagerScript.instance.currentIndex == ThemeManagerScript.instance.themeNameList.IndexOf(themeName))
	{
		Transform adButton = ThemeScreenManagerScript.instance.activeButton.GetChild(1);
		Transform applyButton = ThemeScreenManagerScript.instance.activeButton.GetChild(0);
		adButton.gameObject.SetActive(false);
		applyButton.gameObject.SetActive(true);
		applyButton.GetComponent<Text>().text = "Apply";
	}

}


#pragma warning disable

public void gameOver()
{
	Answers.LogCustom ("Game Over");
	timerBumpBg.parent.gameObject.SetActive(false);
	gameOverPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	// The score is the displayed expected answer minus one: a text of "13" gives 12. The text must
	// parse as an integer.
	int score = int.Parse(staticExpactedAnswer.GetComponent<Text>().text) - 1;
	TimerManagerScript.instance.missingNumberbump = false;
	QuestionManager.instance.resetTimerQuestion();
	int current = ScoreManager.instance.updateTimerGameCount();
	int totalScore = ScoreManager.instance.updateTimerTotalScore(score);
	// status is true for a new high score. The best score then shows the current score with an
	// asterisk, for example "12*"; otherwise it shows the stored high score.
	bool status = ScoreManager.instance.updateTimerHighScore(score);
	if(!status)
	{
		bestScoreText.GetComponent<Text>().text = ScoreManager.instance.getTimerHighScore().ToString();
	}
	else
	{
		bestScoreText.GetComponent<Text>().text = score + "*";
	}
	gameOverScoreText.GetComponent<Text>().text = score.ToString();
	// Average shown with two decimals. For example, a total of 45 over 4 games shows "11.25".
	averageScoreText.GetComponent<Text>().text = string.Format("{0:0.00}", ((float)totalScore/current));
	AchievementManagerScript.instance.timerModeAchievementCheck(score);
	GameCenterManagerScript.instance.updateScoreToLeaderboard(score,"BEST");

	if(PlayerPrefs.HasKey("Average"))
	{
		print((long)(((float)totalScore/current)));
		// Sent only when an "Average" key exists, as the average times ten truncated to a long:
		// 11.25 becomes 112.
		GameCenterManagerScript.instance.updateScoreToLeaderboard((long)((float)totalScore/current*10),"AVERAGE");
	}
	StartCoroutine(AdManagerScript.instance.checkInterstitialInTimer());
	// The game-over panel unlocks only after the transition, once the drop zone has been cleared.
	Sequence seq1 = TweenTransitions.instance.gameToGameOverTrasition(status, false);
	seq1.OnComplete(() => 
	{
		hideButtonWhenGiveUp();
		instance.gameOverPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
	});
}

/// <summary>
/// Ends timer mode with a score supplied by the caller. It first locks the game panel, blanks the
/// timer label and stops the countdown, then does the same score, achievement and leaderboard
/// bookkeeping as gameOver.
/// </summary>
public void timerOver(int score)
{
	Answers.LogCustom ("Timer Over");
	instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	instance.timerText.text = string.Empty;
	TimerManagerScript.instance.stopTimer();
	QuestionManager.instance.resetTimerQuestion();
	int current = ScoreManager.instance.updateTimerGameCount();
	int totalScore = ScoreManager.instance.updateTimerTotalScore(score);
	bool status = ScoreManager.instance.updateTimerHighScore(score);
	if(!status)
	{
		bestScoreText.GetComponent<Text>().text = ScoreManager.instance.getTimerHighScore().ToString();
	}
	else
	{
		bestScoreText.GetComponent<Text>().text = score + "*";
	}
	gameOverScoreText.GetComponent<Text>().text = score.ToString();
	averageScoreText.GetComponent<Text>().text = string.Format("{0:0.00}", ((float)totalScore/current));
	AchievementManagerScript.instance.timerModeAchievementCheck(score);
	GameCenterManagerScript.instance.updateScoreToLeaderboard(score,"BEST");
	if(PlayerPrefs.HasKey("Average"))
	{
		GameCenterManagerScript.instance.updateScoreToLeaderboard((long)((float)totalScore/current*10),"AVERAGE");
	}
	// Both transition flags are passed as true here, whatever the high-score status.
	Sequence seq1 = TweenTransitions.instance.gameToGameOverTrasition(true, true);
	seq1.OnComplete(() => 
	{
		
	});
}
	
/// <summary>
/// Restarts timer mode from the game-over screen. The panel state is reset and a question is built
/// before the transition. The countdown starts only after the transition.
/// </summary>
public void retry()
{
	QuestionManager.instance.resetTimerQuestion();
	Answers.LogCustom ("Timer Retry");
	gameOverPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
	timer = true;
	timerText.text = Constants.totalTime + "s";
	hideButtonWhenGiveUp();
	staticExpactedAnswer.localPosition = new Vector3(0, -350,0);
	staticExpactedAnswer.localScale = new Vector3(1,1,1);
	equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
	staticAnswerAnimationDone = false;
	skipButton.SetActive(false);
	QuestionManager.instance.CreateNewQuestion();
	Sequence seq =  TweenTransitions.instance.gameOverToGameTrasition();
	seq.OnComplete(() =>
	{
		instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
		timerText.gameObject.SetActive(true);
		instance.gameDone = false;
		TimerManagerScript.instance.startTimer();
		timerBumpBg.parent.gameObject.SetActive(true);
	});
}

/// <summary>
/// Flags the question as given up, then follows the same hide-tiles-and-reveal path as Answer.
/// </summary>
private void giveUp()
{
	isGiveUp = true;
	if(DropZoneScript.instance.transform.childCount != 0)
	{
		Sequence seq = TweenAnimations.instance.hideDropZoneButtons();
		seq.OnComplete(() => {
			hideButtonWhenGiveUp();
			DropZoneScript.instance.GetComponent<CanvasGroup>().alpha = 1;
			StartCoroutine(RevealAnswer());
		});
	}
	else
	{
		StartCoroutine(RevealAnswer());
	}
}
/// <summary>
///  Clear Methods Called after all the event is over
/// </summary>
private void resetOtherThingsWhenGameFinished()
{
	File.Delete(Constants.questionFilePath);
	HintManagerScript.instants.setHintUsedCurrentQuestion(false);
}

#pragma warning restore
/// <summary>
/// Coroutine that sends drop-zone tiles back from the last child to the first, waiting 0.075s after
/// each tile. It then waits 0.7s and unlocks the game panel: 5 tiles take 0.375s plus 0.7s. When
/// clear is false, the equation text is also reset and number tiles have their text alpha set to 0
/// and numberBump set.
/// </summary>
public IEnumerator resetButtonsOnGameStart(bool clear)
{
	if(!clear)
	{
		instance.equationAnswer.GetComponent<Text>().text = string.Empty;
		instance.lastAnswer = string.Empty;
		instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
	}
	for(int i = DropZoneScript.instance.transform.childCount - 1 ; i >= 0 ; i--)
	{
		Transform child = DropZoneScript.instance.transform.GetChild(i);
		Drag dragScript = child.GetComponent<Drag>();
		if(dragScript != null)
		{
			child.GetComponent<Image>().color = child.GetComponent<Image>().color;
			if(!dragScript.isNumber)
			{
				Color previousColor = child.GetComponentsInChildren<Image>()[1].color;
				child.GetComponentsInChildren<Image>()[1].color = previousColor;
			}
			else if(!clear)
			{
				dragScript.numberBump = true;
				Color previousColor = child.GetComponentInChildren<Text>().color;
				previousColor.a = 0;
				child.GetComponentInChildren<Text>().color = previousColor;
			}
			SoundManagerScript.instance.playDragSound();
			dragScript.initializeClickOnDropZoneAnimation();
			yield return new WaitForSeconds(0.075f);
		}
		else if(!child.GetComponent<PlaceholderAnimaitonHandler>().drag.isDragging)
		{
			child.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
		}
	}
	yield return new WaitForSeconds(0.7f);
	gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
}


/// <summary>
/// Clears the equation text and lastAnswer, then resets and destroys every child of the drop zone
/// and of the dragging holder. It does nothing if the drop zone instance is null.
/// </summary>
public void hideButtonWhenGiveUp()
{
	if(DropZoneScript.instance!=null)
	{
		int childCount = DropZoneScript.instance.transform.childCount;
		equationAnswer.GetComponent<Text>().text = string.Empty;
		lastAnswer = string.Empty;
		for(int i = childCount - 1 ; i >= 0 ; i--)
		{
			Transform child = DropZoneScript.instance.transform.GetChild(i);
			resetTheChild(child);
		}
		for(int i = draggingButtonHolder.childCount - 1 ; i >= 0 ; i--)
		{
			Transform child = draggingButtonHolder.GetChild(i);
			resetTheChild(child);
		}
	}
}

/// <summary>
/// Brings in the solution button when a hint was used on this question, and the hint button
/// otherwise.
/// </summary>
public void showButton()
{
	if(HintManagerScript.instants.getHintUsedCurrentQuestion())
	{
		TweenAnimations.instance.entryFromTopButtonAnimation(instance.solutionButton.transform);
	}
	else
	{
		TweenAnimations.instance.entryFromTopButtonAnimation(instance.hintButton.transform);
	}
}

/// <summary>
/// A number tile restores its original button at nativeParent/nativeSibIndex: colours, raycasts and
/// the "ButtonNumber" and "Text" tags are copied back, and its placeholder shrinks. Operator tiles
/// and placeholders are only destroyed.
/// </summary>
private void resetTheChild(Transform child)
{
	Drag dragScript = child.GetComponent<Drag>();
	if(dragScript!=null)
	{
		if(dragScript.isNumber)
		{
			Transform numberDefaultHolder = dragScript.nativeParent.GetChild(dragScript.nativeSibIndex);
			numberDefaultHolder.GetComponent<Image>().color = child.GetComponent<Image>().color;
			numberDefaultHolder.GetComponent<Image>().raycastTarget = true;
			// numberChangeBumpCheck counts this tag to tell how many number buttons are back in
			// place.
			numberDefaultHolder.tag = "ButtonNumber";
			numberDefaultHolder.GetComponentInChildren<Text>().tag = "Text";
			numberDefaultHolder.GetComponentInChildren<Text>().color = child.GetComponentInChildren<Text>().color;
			if(dragScript.placeholder != null)
			{
				dragScript.placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
			}
			dragScript.placeholder = null;
			dragScript.isDragging = false;

		}
	}
	Destroy(child.gameObject);
}

#pragma warning disable
/// <summary>
/// Replays the solution by simulating a click on the button for each character of the answer
/// string. The clicks are spaced so the whole replay takes 1.5s: 7 characters wait about 0.214s
/// each. An empty answer skips the loop. Afterwards the game panel is locked and the finish panel
/// unlocked.
/// </summary>
IEnumerator RevealAnswer()
{
	string operatorString = "*+-/)(";
	string answer = QuestionManager.instance.refindTheString();
	string equaitonString = string.Empty;
	for(int i = 0 ; i < answer.Length ; i++)
	{
		string character = answer[i].ToString();
		if(character == "/")
		{
			// "/" uses the fifth child of the operator row directly, while other operators are
			// found by the name "Operator_" plus the character.
			Drag dragScript = opertorsHolder.GetChild(0).GetChild(4).GetComponent<Drag>();
			dragScript.isDragging = true;
			dragScript.initializeKeyboardButtonClick();
		}
		else if(operatorString.Contains(character))
		{
			Drag dragScript = opertorsHolder.GetChild(0).FindChild("Operator_" + character).GetComponent<Drag>();
			dragScript.isDragging = true;
			dragScript.initializeKeyboardButtonClick();
		}
		else
		{
			// Every other character is a single digit matched to "Number_" plus that digit, so
			// each character needs a matching button.
			Drag dragScript = numbersHolder.GetChild(0).FindChild("Number_" + character).GetComponent<Drag>();
			dragScript.isDragging = true;
			dragScript.initializeKeyboardButtonClick();
		}
		equaitonString += character;
		SoundManagerScript.instance.playDragSound();
		QuestionManager.instance.UpdateEquationText(false, equaitonString);
		yield return new WaitForSeconds(1.5f/answer.Length);
	}
	gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
	gameFinishPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
}
#pragma warning restore
/// <summary>
/// Public entry point that starts the number bump check coroutine.
/// </summary>
public void checkNumberButtonsForBumb()
{
	StartCoroutine(numberChangeBumpCheck());
}
/// <summary>
/// After the frame ends, counts number buttons tagged "ButtonNumber". When exactly four are in
/// place, it plays the wrong sound, shakes each button and replays its number animation. Each
/// button text must parse as an integer.
/// </summary>
private IEnumerator numberChangeBumpCheck()
{
	yield return new WaitForEndOfFrame();
	Transform tempNumberHolder = numbersHolder.GetChild(0);
 	int count = 0;
	for (int i = 0; i < tempNumberHolder.childCount; i++)
	{
		if(tempNumberHolder.GetChild(i).tag == "ButtonNumber")
		{
			count++;
		}
	}
	if(count == 4)
	{
		SoundManagerScript.instance.playWrongSound();
		for (int i = 0; i < tempNumberHolder.childCount; i++)
		{
			Transform child = tempNumberHolder.GetChild(i);
			Text numberText = child.GetComponentInChildren<Text>();
			TweenAnimations.instance.shake(child.transform);
			TweenAnimations.instance.numberChangeOnSet(numberText,int.Parse(numberText.text));
		}
	}
}


/// <summary>
/// Public entry point that starts the skip button coroutine.
/// </summary>
public void checkSkip()
{
	StartCoroutine(checkSkipButton());
}
/// <summary>
/// When skip is allowed, waits two frame ends, then makes the skip button tappable only if no tile
/// is mid-drag in the dragging holder.
/// </summary>
public IEnumerator checkSkipButton()
{
	if(TimerManagerScript.instance.skipShow)
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if(instance.draggingButtonHolder.childCount == 0)
		{
			instance.skipButton.GetComponent<Image>().raycastTarget  = true;
		}
	}
}
/// <summary>
/// The first matching branch wins, and a panel matches only while it is active and accepts
/// raycasts, so a press during a locked transition falls through. The game panel counts only while
/// the More panel is hidden, and the home screen, checked last, sends the app to the background.
/// During the tutorial, presses are ignored.
/// </summary>
public void androidBackButtonClicked ()
{
	if(howToPlay)
	{
		return;
	}
	if(instance.themePanel.activeSelf && instance.themePanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		themeCloseButtonClicked();
	}
	else if(instance.settingsPanel.activeSelf && instance.settingsPanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		settingsCloseButtonClicked();
	}
	else if(instance.infoPanel.activeSelf && instance.infoPanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		ThemeScreenManagerScript.instance.infoCloseButtonClicked();
	}
	else if(instance.themePopUpPanel.activeSelf && instance.themePopUpPanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		ThemePopUpController.instance.themePopUpCloseButtonClicked();
	}
	else if(instance.buyHintPanel.activeSelf && instance.buyHintPanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		closeBuyHint();
	}
	else if(instance.gamePanel.activeSelf && !instance.morePanel.activeSelf && instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		quitButtonClicked();
	}
	else if(instance.morePanel.activeSelf && instance.gamePanel.activeSelf && instance.morePanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{	
		print("themePopUp panel close");
		moreCloseButtonClicked();
	}
	else if(instance.gameOverPanel.activeSelf && instance.gameOverPanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		gameOverHomeClicked();
	}
	else if(instance.gameFinishPanel.activeSelf && instance.gameFinishPanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{
		print("themePopUp panel close");
		gameFinishToHomeButtonClicked();
	}
	else if(instance.homePanel.activeSelf && instance.homePanel.GetComponent<CanvasGroup>().blocksRaycasts)
	{	
		applicationQuit();
	}

}
}
