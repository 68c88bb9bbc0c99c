/*
 * Builds DOTween sequences that animate moves between the UI screens: home, game, settings, theme,
 * game over, game finished, hint purchase, info and the "more" overlay. Each public method reaches
 * its panels through GameManagerScript.instance and applies any instant setup right away. It then
 * returns a Sequence of fades, slides and bounces whose callbacks switch panels on and off, and
 * the caller decides when that sequence runs. Most transitions turn off blocksRaycasts on the
 * CanvasGroups involved at the start and turn it back on in a final callback, so taps cannot land
 * mid-animation. Panels that are slid or faded out get their position or alpha restored in a
 * callback, so the next transition starts from the laid-out state, and HomeDefaultTransition and
 * OverLayGameSequence are shared pieces appended by several transitions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class TweenTransitions : MonoBehaviour 
{

	/// <summary>
	/// Shared access point filled in by Awake; other scripts reach the transitions through it.
	/// </summary>
	public static TweenTransitions instance;

	/// <summary>
	/// Only the first instance to wake claims the static field; a later one leaves it unchanged,
	/// and nothing here clears it when the object is destroyed.
	/// </summary>
	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		}
	}

	/// <summary>
	/// Entering the game from home reuses the overlay sequence, with the home panel as the screen
	/// being left.
	/// </summary>
	public Sequence homeToGameTransition()
	{
		var seq = DOTween.Sequence ();
		seq.Append (OverLayGameSequence (GameManagerScript.instance.homePanel.transform));
		return seq;
	}
	public Sequence homeToSettingsTrasition()
	{
		var seq = DOTween.Sequence ();
		// The settings CanvasGroup is made fully opaque before activation, so only its background
		// Image fade is seen; both panels stop taking input until the last callback.
		GameManagerScript.instance.settingsPanel.GetComponent<CanvasGroup> ().alpha = 1;
		GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.settingsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.settingsPanel.SetActive (true);
		var settingsButtonsPanel = GameManagerScript.instance.settingsPanel.transform;
		// The background Image fades to 1 over 0.2 seconds, and home is only switched off in the
		// callback after that, so it stays visible beneath until covered.
		seq.Append(settingsButtonsPanel.GetComponent<Image> ().DOFade (1, 0.2f));
		seq.AppendCallback (() => {
			GameManagerScript.instance.homePanel.SetActive(false);
		});

		
		// The first five children are reset to full scale, then bounced with staggered delays of i
		// * 0.08 seconds: 0, 0.08, 0.16, 0.24 and 0.32. The panel needs at least six children,
		// because child 5 is used below.
		for (int i = 0; i < 5; i++) 
		{
			settingsButtonsPanel.GetChild (i).localScale = new Vector2 (1, 1);

			seq.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers (settingsButtonsPanel.GetChild (i)).SetDelay( i *0.08f));
		}
		// Child 5 slides in from one own height below its laid-out y with an easing-out curve,
		// since From() treats the given y as the start and the current y as the end.
		seq.Join(settingsButtonsPanel.GetChild(5).DOLocalMoveY(settingsButtonsPanel.GetChild(5).localPosition.y - settingsButtonsPanel.GetChild(5).GetComponent<RectTransform>().rect.height, 0.3f).From().SetEase(Ease.OutCubic));
		// Input returns to settings only after the animations placed before this callback have
		// played.
		seq.AppendCallback (() => {
			GameManagerScript.instance.settingsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}
	/// <summary>
	/// Reverses the settings opening: the settings panel fades out as a whole, then home is shown
	/// and replays its entry animation.
	/// </summary>
	public Sequence settingsToHomeTrasition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.settingsPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		seq.Append(GameManagerScript.instance.settingsPanel.GetComponent<CanvasGroup> ().DOFade (0, 0.2f));
		// Alpha is put back to 1 after deactivation, so the panel is not left invisible the next
		// time it opens.
		seq.AppendCallback (() => {
			GameManagerScript.instance.settingsPanel.SetActive(false);
			GameManagerScript.instance.settingsPanel.GetComponent<CanvasGroup> ().alpha = 1;
			GameManagerScript.instance.homePanel.SetActive(true);
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		// Appended rather than joined, so home's entry starts only after the swap callback.
		seq.Append(HomeDefaultTransition ());
		return seq;
	}



	/// <summary>
	/// Shows the "more" overlay on top of the game: the backdrop Image dims to 0.75 alpha while
	/// children 0 and 1 slide up from one own height below. All three are joined and run together
	/// over 0.3 seconds, and input is enabled at once rather than after the animation.
	/// </summary>
	public Sequence gameToMoreTrasition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.morePanel.SetActive(true);
		GameManagerScript.instance.morePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		var bluePanel = GameManagerScript.instance.morePanel.transform.GetChild (0);
		var redPanel = GameManagerScript.instance.morePanel.transform.GetChild (1);
		seq.Join (GameManagerScript.instance.morePanel.GetComponent<Image> ().DOFade (0.75f, 0.3f));

		seq.Join (bluePanel.DOLocalMoveY (bluePanel.localPosition.y -
		bluePanel.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetEase(Ease.OutCubic));

		seq.Join (redPanel.DOLocalMoveY (redPanel.localPosition.y -
		redPanel.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetEase(Ease.OutCubic));

		return seq;
	}

	/// <summary>
	/// Leaves the game through the more overlay: both panels fade out together over 0.2 seconds,
	/// are deactivated with alpha restored to 1, and home is shown before HomeDefaultTransition
	/// plays.
	/// </summary>
	public Sequence moreToHomeTrasition()
	{
		var seq = DOTween.Sequence ();

		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.morePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		seq.Append(GameManagerScript.instance.morePanel.GetComponent<CanvasGroup> ().DOFade (0, 0.2f));
		seq.Join (GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().DOFade (0, 0.2f));


		seq.AppendCallback (() => {
			GameManagerScript.instance.gamePanel.SetActive(false);
			GameManagerScript.instance.morePanel.SetActive (false);
			GameManagerScript.instance.morePanel.GetComponent<CanvasGroup> ().alpha = 1;
			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().alpha = 1;
			GameManagerScript.instance.homePanel.SetActive(true);
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		seq.Append(HomeDefaultTransition ());
		return seq;
	}
	/// <summary>
	/// Closes the more overlay back to the game; positions are captured before tweening so the
	/// callback can put both children back for the next opening.
	/// </summary>
	public Sequence moreToGameTrasition()
	{
		var seq = DOTween.Sequence ();
		var bluePanel = GameManagerScript.instance.morePanel.transform.GetChild (0);
		var redPanel = GameManagerScript.instance.morePanel.transform.GetChild (1);
		Vector2 bluePos = bluePanel.localPosition;
		Vector2 redPos = redPanel.localPosition;
		seq.Join (GameManagerScript.instance.morePanel.GetComponent<Image> ().DOFade (0, 0.3f));
		// Child 0 drops by both panels' heights so it clears the screen below child 1: from y=100,
		// with child 1 80 high and child 0 60 high, it ends at y=-40. Child 1 drops only by its
		// own height, and both ease in over 0.3 seconds.
		seq.Join (bluePanel.GetComponent<RectTransform> ().DOLocalMoveY (bluePos.y -
			redPanel.GetComponent<RectTransform> ().rect.height -
			bluePanel.GetComponent<RectTransform> ().rect.height, 0.3f).SetEase(Ease.InCubic));
		seq.Join (redPanel.GetComponent<RectTransform> ().DOLocalMoveY (redPos.y -
			redPanel.GetComponent<RectTransform> ().rect.height, 0.3f).SetEase(Ease.InCubic));
		
		seq.AppendCallback (() => {
			GameManagerScript.instance.morePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
			GameManagerScript.instance.morePanel.SetActive(false);
			bluePanel.localPosition = bluePos;
			redPanel.localPosition = redPos;
		});
		return seq;
	}

	/// <summary>
	/// Shows the solved-puzzle panel over the game. The operator panel slides out while the panel's
	/// two backgrounds fade in, then the content pops in, and finally the operator panel returns to
	/// its saved place and the panel starts taking input.
	/// </summary>
	public Sequence gameFinishedTransition()
	{
		GameManagerScript.instance.gameFinishPanel.SetActive (true);
		var seq = DOTween.Sequence ();

		var gameFinishPanel = GameManagerScript.instance.gameFinishPanel.transform;
		gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		var bottomPanelinGamePanel = GameManagerScript.instance.opertorsHolder;
		// Set to full scale before gameFinishBump animates it, so the bump starts from a visible
		// size.
		GameManagerScript.instance.equationAnswer.localScale = Vector2.one;
		Vector2 prevBottomPos = bottomPanelinGamePanel.localPosition;

		var scoreTextAndRetryPanel = GameManagerScript.instance.gameFinishPanel.transform.GetChild (2);
		// The background Images of children 0 and 1 fade to 1 over 0.5 seconds while the operator
		// panel slides down by its own height over 0.3.
		seq.Append(gameFinishPanel.GetChild(0).GetComponent<Image>().DOFade(1, 0.5f));
		seq.Join(gameFinishPanel.GetChild(1).GetComponent<Image>().DOFade(1, 0.5f));
		seq.Join (bottomPanelinGamePanel.DOLocalMoveY (bottomPanelinGamePanel.localPosition.y - bottomPanelinGamePanel.GetComponent<RectTransform> ().rect.height, 0.3f).SetEase(Ease.OutCubic));
		// The expected-answer text is emptied once this first phase ends.
		seq.AppendCallback (() => {
			GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text> ().text = string.Empty;
		});
		seq.Append(gameFinishPanel.GetChild (0).GetChild (0).DOScale (Vector2.one, 0.5f).SetEase (Ease.OutBack));
		seq.Join(TweenAnimations.instance.gameFinishBump (GameManagerScript.instance.equationAnswer.gameObject));

		// Steps only through i = 0 and 2: the icons on children 0 and 2 grow from zero, and the
		// Text on children 1 and 3 fades in from alpha 0. Each icon is set to full scale first so
		// From() has a size to grow to.
		for (int i = 0; i < 3; i += 2) 
		{
			gameFinishPanel.GetChild (1).GetChild (0).GetChild (i).localScale = new Vector2 (1, 1);
			seq.Join(gameFinishPanel.GetChild (1).GetChild (0).GetChild (i).DOScale (Vector2.zero, 0.5f).From());

			seq.Join (gameFinishPanel.GetChild (1).GetChild (0).GetChild (i + 1).GetComponent<Text> ().DOFade (0, 0.5f).From ());

		}
		// Child 4 unfolds vertically from zero height and child 5 bounces, so this inner content
		// needs at least six children.
		seq.Join (gameFinishPanel.GetChild (1).GetChild (0).GetChild (4).DOScaleY (0, 0.5f).From ());
		seq.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers(gameFinishPanel.GetChild (1).GetChild (0).GetChild (5)));
		seq.Join (scoreTextAndRetryPanel.DOLocalMoveY (scoreTextAndRetryPanel.localPosition.y -
		scoreTextAndRetryPanel.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetEase(Ease.OutCubic));

		seq.AppendCallback (() => {
			bottomPanelinGamePanel.localPosition = prevBottomPos;
			gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}
	/// <summary>
	/// Opens the hint purchase panel over the game and holds input off until every part has played.
	/// </summary>
	public Sequence buyHintOpenTransition()
	{
		
		// Alpha is restored to 1 here because buyHintCloseTransition fades this CanvasGroup to 0
		// and leaves it there.
		GameManagerScript.instance.buyHintPanel.GetComponent<CanvasGroup> ().alpha = 1;
		var seq = DOTween.Sequence ();
		var buyhintPanel = GameManagerScript.instance.buyHintPanel.transform;
		var buyHintButtonPanel = buyhintPanel.GetChild (5);
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		// The backdrop fades in for 0.2 seconds before the callback swaps the game panel out and
		// the hint panel in.
		seq.Append(buyhintPanel.GetComponent<Image>().DOFade(1, 0.2f));
		seq.AppendCallback (() => {
			GameManagerScript.instance.gamePanel.SetActive (false);
			GameManagerScript.instance.buyHintPanel.SetActive (true);
			GameManagerScript.instance.buyHintPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		});
		// Children 0 to 3 bounce with delays of 0, 0.08, 0.16 and 0.24 seconds.
		for (int i = 0; i < 4; i++) 
		{
			seq.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers (buyhintPanel.GetChild (i)).SetDelay(i *0.08f));
		}
		// Child 4's Text fades in after a 0.1-second delay, and child 5, the button panel, slides
		// up from one own height below after 0.3 seconds.
		seq.Join (buyhintPanel.GetChild (4).GetComponent<Text> ().DOFade (1, 0.5f).SetDelay (0.1f));
		seq.Join (buyHintButtonPanel.DOLocalMoveY (buyHintButtonPanel.localPosition.y -
		            buyHintButtonPanel.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetDelay(0.3f).SetEase(Ease.OutCubic));
		seq.AppendCallback (() => {
			GameManagerScript.instance.buyHintPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}
	/// <summary>
	/// The game panel is activated at once so it can show through as the hint panel fades.
	/// </summary>
	public Sequence buyHintCloseTransition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.gamePanel.SetActive (true);
		seq.Append( GameManagerScript.instance.buyHintPanel.GetComponent<CanvasGroup> ().DOFade (0, 0.3f));
		// The nested sequence delays the game panel's fade-in with a 0.15-second pause; joined
		// with the 0.3-second hint fade, the game appears from its midpoint and the whole close
		// lasts 0.45 seconds.
		var seq1 = DOTween.Sequence ();
		seq1.AppendInterval (0.15f);
		seq1.Append (GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().DOFade (0, 0.3f).From());	
		seq.Join (seq1);
		// The hint panel's alpha stays at 0 after this callback; buyHintOpenTransition resets it.
		seq.AppendCallback (() => {
			GameManagerScript.instance.buyHintPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			GameManagerScript.instance.buyHintPanel.SetActive (false);
			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}

	/// <summary>
	/// Clears the finished panel to start the next puzzle on the same game screen. Content shrinks
	/// and fades and the finish bottom panel slides out, then the hint is cleared and buttons
	/// reset, then the operator panel slides back in while the backgrounds fade, and finally
	/// everything changed is restored.
	/// </summary>
	public Sequence nextQuestionTransition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		var gameFinishPanel = GameManagerScript.instance.gameFinishPanel.transform;
		var bottomPanelinGamePanel = GameManagerScript.instance.opertorsHolder;
		var bottomPanelinGameFinishedPanel = GameManagerScript.instance.gameFinishPanel.transform.GetChild (2);
		// Saved so the slid-out bottom panel can be put back for the next gameFinishedTransition.
		Vector2 prevBottomPos = bottomPanelinGameFinishedPanel.localPosition;
		// The more button is hidden instantly; its alpha is not restored anywhere in this class.
		GameManagerScript.instance.moreButton.GetComponent<CanvasGroup> ().alpha = 0;
		seq.Append (gameFinishPanel.GetChild (0).GetChild (0).DOScale (Vector2.zero, 0.3f).SetEase (Ease.InBack));
		seq.Join (GameManagerScript.instance.equationAnswer.DOScale (Vector2.zero,0.3f).SetEase(Ease.InBack));
		seq.Join (gameFinishPanel.GetChild (1).GetChild (0).GetComponent<CanvasGroup> ().DOFade (0, 0.5f));
		seq.Join (bottomPanelinGameFinishedPanel.DOLocalMoveY (bottomPanelinGameFinishedPanel.localPosition.y -
		bottomPanelinGameFinishedPanel.GetComponent<RectTransform> ().rect.height, 0.3f).SetEase(Ease.OutCubic));
		// The hint-hide animation joins only when a hint was used this round.
		if (GameManagerScript.instance.hintUsed) {
			seq.Join (TweenAnimations.instance.HintHideAnim());
		}
		// StartCoroutine runs on this component, so the reset coroutine stops if this GameObject
		// is deactivated or destroyed.
		seq.AppendCallback (() => {
			HintManagerScript.instants.clearHint();
			StartCoroutine (GameManagerScript.instance.resetButtonsOnGameStart (false));
		});
		// The operator panel slides up from one own height below into the laid-out spot that
		// gameFinishedTransition restored after sliding it away.
		seq.Append(bottomPanelinGamePanel.DOLocalMoveY(bottomPanelinGamePanel.localPosition.y - bottomPanelinGamePanel.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetEase(Ease.OutCubic));
		seq.Join (gameFinishPanel.GetChild (0).GetComponent<Image> ().DOFade (0, 0.5f));
		seq.Join (gameFinishPanel.GetChild (1).GetComponent<Image> ().DOFade (0, 0.5f));
		// Restores the inner alpha, bottom-panel position, answer scale and input, so
		// gameFinishedTransition can run again from the laid-out state.
		seq.AppendCallback (() => {
			GameManagerScript.instance.gameFinishPanel.SetActive (false);
			
			gameFinishPanel.GetChild (1).GetChild (0).GetComponent<CanvasGroup> ().alpha = 1;
			bottomPanelinGameFinishedPanel.localPosition = prevBottomPos;
			GameManagerScript.instance.equationAnswer.localScale = Vector2.one;
			GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}

	/// <summary>
	/// Shows the game-over panel. Shared elements go in seq1, while seq3 and seq4 open with 0.3-
	/// and 0.6-second pauses so their contents trail by those amounts; isTimerOver picks which
	/// content seq3 plays.
	/// </summary>
	public Sequence gameToGameOverTrasition(bool isHighScore, bool isTimerOver)
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.gameOverPanel.SetActive (true);
		GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		var gameOverPanel = GameManagerScript.instance.gameOverPanel.transform;
		// Common duration for most tweens in this transition: 0.25 seconds.
		float time = 0.25f;
		var seq1 = DOTween.Sequence ();
		var seq2 = DOTween.Sequence ();
		var seq3 = DOTween.Sequence ();
		var seq4 = DOTween.Sequence ();
		seq3.AppendInterval (0.3f);
		seq4.AppendInterval (0.6f);
		var bottomOperatorPanel = GameManagerScript.instance.opertorsHolder;
		// Several children here are looked up by name, so a renamed object in the scene yields
		// null and a NullReferenceException when it is used.
		var bottomGameOverPanel = GameManagerScript.instance.gameOverPanel.transform.FindChild("ButtonPanel");
		Vector2 bottomPos = bottomOperatorPanel.localPosition;
		// The operator panel slides down as the backdrop fades in; the callback then hides the
		// game panel and puts the operator panel back at its saved position.
		seq.Append(gameOverPanel.GetComponent<Image> ().DOFade (1, time));
		seq.Join(bottomOperatorPanel.DOLocalMoveY (bottomOperatorPanel.localPosition.y -
			bottomOperatorPanel.GetComponent<RectTransform> ().rect.height, time).SetEase(Ease.OutCubic));
		seq.AppendCallback (() => {
			GameManagerScript.instance.gamePanel.SetActive(false);
			bottomOperatorPanel.localPosition = bottomPos;
		});
		// seq2 holds only the title pop with an OutBack overshoot; it is joined into seq1
		// alongside the answer bounce, the score fade-in and the bottom-panel slide.
		seq2.Join(gameOverPanel.FindChild("GameOverText").DOScale(Vector2.zero,time).From().SetEase(Ease.OutBack));
		seq1.Join(seq2);
		seq1.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers (gameOverPanel.FindChild ("Answer")));
		seq1.Join(gameOverPanel.FindChild("ScoreText").GetComponent<Text>().DOFade(0, time).From());
		seq1.Join (bottomGameOverPanel.DOLocalMoveY (bottomGameOverPanel.localPosition.y -
			bottomGameOverPanel.GetComponent<RectTransform> ().rect.height, time).From().SetEase(Ease.OutCubic));

		var timerText = gameOverPanel.FindChild ("TimerText");
		var dummy = gameOverPanel.FindChild ("dummy");
		// Normal game over: the dummy group is shown and the timer text is made transparent.
		// Children 1 and 3 bounce while the Text on children 0 and 2 fades in after the 0.3-second
		// pause, and child 4 bounces after 0.6 seconds.
		if (!isTimerOver) 
		{
			dummy.GetComponent<CanvasGroup> ().alpha = 1;
			gameOverPanel.FindChild ("GameOverText").GetComponent<Text> ().text = "Game Over";
			var timerTextColor = timerText.GetComponent<Text> ().color;
			timerTextColor.a = 0;
			timerText.GetComponent<Text> ().color = timerTextColor;
			seq3.Append (TweenAnimations.instance.DefaultBounceEffectForNumbers (dummy.GetChild (1)));
			seq3.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers (dummy.GetChild (3)));
			seq3.Join (dummy.GetChild(0).GetComponent<Text>().DOFade(0, time).From());
			seq3.Join(dummy.GetChild(2).GetComponent<Text>().DOFade(0, time).From());
			seq4.Append (TweenAnimations.instance.DefaultBounceEffectForNumbers (dummy.GetChild (4)));
		} 
		else 
		{
			// Timer mode finished: the dummy group is hidden through alpha 0, the title reads
			// "Congratulation", and the timer text fades from alpha 0 to 1 over 0.3 seconds after
			// the 0.3-second pause.
			print ("-------");
			dummy.GetComponent<CanvasGroup> ().alpha = 0;
			gameOverPanel.FindChild ("GameOverText").GetComponent<Text> ().text = "Congratulation";
			var timerTextColor = timerText.GetComponent<Text> ().color;
			timerTextColor.a = 0;

			timerText.GetComponent<Text> ().color = timerTextColor;
			timerText.localScale = Vector3.one;
			seq3.Append(timerText.GetComponent<Text>().DOFade(1, 0.3f));
			seq4.Append (TweenAnimations.instance.DefaultBounceEffectForNumbers (dummy.GetChild (4)));
		}
		
		// The retry button unfolds vertically in both cases as part of seq3.
		seq3.Join (gameOverPanel.FindChild ("Retry").DOScaleY (0, time).From ());
		seq.Join(seq1);
		seq.Join (seq3);
		seq.Join (seq4);
		// Input to the game-over panel resumes only after the joined parts have played.
		seq.AppendCallback (() => {
			GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}
	/// <summary>
	/// Fades game over out in 0.2 seconds, swaps in home with the game-over alpha restored to 1,
	/// then plays the home entry.
	/// </summary>
	public Sequence gameOverToHomeTrasition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		seq.Append(GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup>().DOFade(0, 0.2f));
		seq.AppendCallback (() => {
			GameManagerScript.instance.gameOverPanel.SetActive (false);
			GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup> ().alpha = 1;
			GameManagerScript.instance.homePanel.SetActive(true);
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		seq.Append(HomeDefaultTransition ());
		return seq;
	}
	/// <summary>
	/// Leaves the finished panel and the game together for home, with both fading over 0.2 seconds.
	/// The callback destroys every child of the hint box, deactivates both panels and resets their
	/// alpha and input so the next round starts from the default state.
	/// </summary>
	public Sequence gameFinishToHomeTrasition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		seq.Append( GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().DOFade (0, 0.2f));
		seq.Join (GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().DOFade (0, 0.2f));
		seq.AppendCallback (() => {
			foreach (Transform child in GameManagerScript.instance.hintBox.transform) {
				Destroy(child.gameObject);
			}
			GameManagerScript.instance.gameFinishPanel.SetActive(false);
			GameManagerScript.instance.gamePanel.SetActive(false);
			GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().alpha = 1;
			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().alpha = 1;
			GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			GameManagerScript.instance.homePanel.SetActive(true);
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		seq.Append(HomeDefaultTransition ());
		return seq;
	}

	/// <summary>
	/// Restarting from game over goes through the same overlay sequence as starting from home.
	/// </summary>
	public Sequence gameOverToGameTrasition()
	{
		var seq = DOTween.Sequence ();
		seq.Append (OverLayGameSequence (GameManagerScript.instance.gameOverPanel.transform));
		return seq;
	}

	/// <summary>
	/// Moves from home to the theme screen: home's bottom panel and mode buttons leave, the title
	/// is carried over, and the theme controls come in.
	/// </summary>
	public Sequence homeToThemeTransition()
	{
		var seq = DOTween.Sequence ();
		
		var themeButtonsPanel = GameManagerScript.instance.themePanel.transform.GetChild (0);
		GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		var bottomHomePanel = GameManagerScript.instance.homePanel.transform.Find ("ButtonPanel");
		var bottomThemePanel = GameManagerScript.instance.themePanel.transform.GetChild (0).FindChild ("CloseButton");
		Vector2 bottomPos = bottomHomePanel.localPosition;
		// Home's bottom panel slides down by its own height over 0.5 seconds while both mode
		// buttons pop and vanish, the timer button delayed by 0.1 seconds.
		seq.Append (bottomHomePanel.DOLocalMoveY (bottomHomePanel.localPosition.y -
		bottomHomePanel.GetComponent<RectTransform> ().rect.height, 0.5f).SetEase(Ease.OutCubic));
		seq.Join (BackScale (GameManagerScript.instance.homePanel.transform.FindChild ("ClassicButton"), 0.5f));
		seq.Join (BackScale (GameManagerScript.instance.homePanel.transform.FindChild ("TimerButton"), 0.5f).SetDelay (0.1f));
		seq.AppendCallback (() => {
			// The shared title object is reparented under the theme content so it stays on screen
			// when home is deactivated; themeToHomeTransition moves it back.
			GameManagerScript.instance.title.transform.SetParent(GameManagerScript.instance.themePanel.transform.GetChild (0));
			GameManagerScript.instance.homePanel.SetActive (false);
			bottomHomePanel.localPosition = bottomPos;
			GameManagerScript.instance.homePanel.transform.FindChild ("ClassicButton").localScale = new Vector2(1, 1);
			GameManagerScript.instance.homePanel.transform.FindChild ("TimerButton").localScale = new Vector2 (1, 1);
			GameManagerScript.instance.themePanel.SetActive (true);
			GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		});
		// The theme close button slides up from one own height below while the title and
		// description fade in, the Action child bounces and DotBox fades in.
		seq.Append (bottomThemePanel.DOLocalMoveY (bottomThemePanel.localPosition.y -
		bottomThemePanel.GetComponent<RectTransform> ().rect.height, 0.5f).From ().SetEase (Ease.OutCubic));
		seq.Join (ThemeScreenManagerScript.instance.title.GetComponent<CanvasGroup>().DOFade (1, 0.5f));
		seq.Join (ThemeScreenManagerScript.instance.desc.GetComponent<CanvasGroup>().DOFade (1, 0.5f));
		seq.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers (themeButtonsPanel.FindChild ("Action")));
		seq.Join (themeButtonsPanel.FindChild ("DotBox").GetComponent<CanvasGroup> ().DOFade (1,0.5f));
		seq.AppendCallback (() => {
			GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}
	/// <summary>
	/// Pop-then-vanish: scales to 1.1 in time/3, then to zero in time/2, so with time 0.5 it lasts
	/// about 0.167 + 0.25 = 0.417 seconds, shorter than time. The caller must restore the scale
	/// afterwards.
	/// </summary>
	Sequence BackScale(Transform obj, float time)
	{
		var seq = DOTween.Sequence ();
		seq.Append (obj.DOScale (new Vector2 (1.1f, 1.1f), time / 3));
		seq.Append (obj.DOScale (Vector2.zero, time / 2));
		return seq;
	}
	/// <summary>
	/// Reverses homeToThemeTransition: the theme controls leave, the title is themed and returned
	/// to home, then home's bottom panel and mode buttons come back in.
	/// </summary>
	public Sequence themeToHomeTransition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		var themeButtonsPanel = GameManagerScript.instance.themePanel.transform.GetChild (0);
		var bottomHomePanel = GameManagerScript.instance.homePanel.transform.Find ("ButtonPanel");
		var bottomThemePanel = GameManagerScript.instance.themePanel.transform.GetChild (0).FindChild ("CloseButton");
		Vector2 bottomPos = bottomThemePanel.localPosition;
		seq.Append (bottomThemePanel.DOLocalMoveY (bottomThemePanel.localPosition.y -
		bottomThemePanel.GetComponent<RectTransform> ().rect.height, 0.5f).SetEase(Ease.OutCubic));
		seq.Join (ThemeScreenManagerScript.instance.title.GetComponent<CanvasGroup>().DOFade (0, 0.5f));
		seq.Join (ThemeScreenManagerScript.instance.desc.GetComponent<CanvasGroup>().DOFade (0, 0.5f));		
		seq.Join (themeButtonsPanel.FindChild ("DotBox").GetComponent<CanvasGroup> ().DOFade (0,0.5f));
		seq.Join (BackScale (themeButtonsPanel.FindChild ("Action"), 0.5f));
		seq.AppendCallback (() => {
			// The current theme is applied to the title before it is moved back under home.
			ThemeManagerScript.instance.applyTheme(ThemeManagerScript.instance.getCurrentThemeName(), GameManagerScript.instance.title, true);
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			GameManagerScript.instance.homePanel.SetActive (true);
			GameManagerScript.instance.title.transform.SetParent(GameManagerScript.instance.homePanel.transform);
			GameManagerScript.instance.themePanel.SetActive (false);
			bottomThemePanel.localPosition = bottomPos;
		});
		// Home's bottom panel slides up from one own height below while the two mode buttons
		// bounce, the timer button 0.1 seconds later; home input resumes at the end.
		seq.Append (bottomHomePanel.DOLocalMoveY (bottomHomePanel.localPosition.y -
		bottomHomePanel.GetComponent<RectTransform> ().rect.height, 0.5f).From ().SetEase (Ease.OutCubic));
		seq.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers (GameManagerScript.instance.homePanel.transform.FindChild ("ClassicButton")));
		seq.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers (GameManagerScript.instance.homePanel.transform.FindChild ("TimerButton")).SetDelay (0.1f));
		seq.AppendCallback (() => {
			GameManagerScript.instance.homePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}

	/// <summary>
	/// Opens the theme pop-up: the backdrop dims to 0.75 alpha over 0.2 seconds, then the panel and
	/// its close panel slide up over 0.4 seconds while child 3 bounces and child 2's Text fades in.
	/// Input is enabled at once.
	/// </summary>
	public Sequence themePopUpTransition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.themePopUpPanel.SetActive(true);
		GameManagerScript.instance.themePopUpPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		var popupTransform = GameManagerScript.instance.themePopUpPanel.transform;
		var popupPanel = popupTransform.GetChild (0).GetChild (0);
		var closePanel = popupTransform.GetChild (0).GetChild (1);
		seq.Append (popupTransform.GetComponent<Image> ().DOFade (0.75f, 0.2f));
		seq.Append (popupPanel.DOLocalMoveY (popupPanel.localPosition.y - popupPanel.GetComponent<RectTransform> ().rect.height, 0.4f).From().SetEase(Ease.OutCubic));
		seq.Join (closePanel.DOLocalMoveY (closePanel.localPosition.y - closePanel.GetComponent<RectTransform> ().rect.height, 0.4f).From().SetEase(Ease.OutCubic));
		seq.Join (TweenAnimations.instance.DefaultBounceEffectForNumbers (popupPanel.GetChild (3)));
		seq.Join (popupPanel.GetChild (2).GetComponent<Text> ().DOFade (0, 0.4f).From ());
		return seq;
	}

	/// <summary>
	/// Closes the pop-up: the backdrop fades over 0.5 seconds while both panels drop by their own
	/// heights over 0.3. Positions saved up front are restored after deactivation, and the pop-up
	/// keeps taking input until that callback.
	/// </summary>
	public Sequence themePopUpCloseTransition()
	{
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.themePopUpPanel.SetActive(true);
		GameManagerScript.instance.themePopUpPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		var popupPanel = GameManagerScript.instance.themePopUpPanel.transform.GetChild (0).GetChild (0);
		var closePanel = GameManagerScript.instance.themePopUpPanel.transform.GetChild (0).GetChild (1);
		Vector2 popupPos = popupPanel.localPosition;
		Vector2 closePos = closePanel.localPosition;
		seq.Join (GameManagerScript.instance.themePopUpPanel.GetComponent<Image> ().DOFade (0, 0.5f));
		seq.Join (popupPanel.DOLocalMoveY (popupPanel.localPosition.y - popupPanel.GetComponent<RectTransform> ().rect.height, 0.3f).SetEase(Ease.OutCubic));
		seq.Join (closePanel.DOLocalMoveY (closePanel.localPosition.y - closePanel.GetComponent<RectTransform> ().rect.height, 0.3f).SetEase(Ease.OutCubic));
		seq.AppendCallback (() => {
			GameManagerScript.instance.themePopUpPanel.SetActive(false);
			GameManagerScript.instance.themePopUpPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			popupPanel.localPosition = popupPos;
			closePanel.localPosition = closePos;
		});
		return seq;
	}




	/// <summary>
	/// Entry animation for home, appended by each transition that returns there; five sub-sequences
	/// are joined so they start together, each with its own delay.
	/// </summary>
	public Sequence HomeDefaultTransition()
	{
		var seq = DOTween.Sequence ();
		var todaySeq = DOTween.Sequence ();
		var totalSeq = DOTween.Sequence ();
		var classicButton = DOTween.Sequence ();
		var timerButton = DOTween.Sequence (); 
		var bottomSeq = DOTween.Sequence ();
		var homeCanvas = GameManagerScript.instance.homePanel.transform;
		// Child 2 rises from y = 0 to its laid-out y over 0.4 seconds with an OutBack overshoot.
		todaySeq.Append (homeCanvas.GetChild (2).DOLocalMoveY (0, 0.4f).From ().SetEase (Ease.OutBack));
		// The icons under Today and Total grow from zero and their labels fade in, each over 0.2
		// seconds; the group is given a 0.4-second delay so it follows child 2.
		totalSeq.Join(homeCanvas.transform.FindChild ("Today").GetChild (0).DOScale (Vector2.zero, 0.2f).From().SetEase(Ease.OutBack));
		totalSeq.Join(homeCanvas.transform.FindChild ("Today").GetChild (1).GetComponent<Text>().DOFade (0, 0.2f).From().SetEase(Ease.Linear));
		totalSeq.Join(homeCanvas.transform.FindChild ("Total").GetChild (0).DOScale (Vector2.zero, 0.2f).From().SetEase(Ease.OutBack));
		totalSeq.Join(homeCanvas.transform.FindChild ("Total").GetChild (1).GetComponent<Text>().DOFade (0, 0.2f).From().SetEase(Ease.Linear));
		totalSeq.SetDelay (0.4f);
		// The mode buttons bounce with delays of 0.1 and 0.3 seconds, with OutQuad set on each
		// wrapper sequence.
		classicButton.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers (homeCanvas.transform.FindChild ("ClassicButton")));
		classicButton.SetDelay (0.1f);
		classicButton.SetEase (Ease.OutQuad);
		
		timerButton.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers (homeCanvas.transform.FindChild ("TimerButton")));
		timerButton.SetDelay (0.3f);
		timerButton.SetEase (Ease.OutQuad);
		var bottomPanel = homeCanvas.transform.FindChild ("ButtonPanel");
		// The bottom panel comes in from one own height below, keeping its x.
		bottomSeq.Join(bottomPanel.DOLocalMove (new Vector2 (bottomPanel.localPosition.x, bottomPanel.localPosition.y -
			bottomPanel.GetComponent<RectTransform> ().rect.height), 0.3f).From ());
		seq.Append (todaySeq);
		seq.Join (bottomSeq);
		seq.Join (classicButton);
		seq.Join (timerButton);
		seq.Join (totalSeq);
		return seq;
	}
	/// <summary>
	/// Covers the switch from fromPanel to the game screen with a full-screen overlay, then reveals
	/// the game pieces. The overlay part takes 1.5 seconds, after which the number tiles and
	/// expected answer bounce in and game input returns.
	/// </summary>
	public Sequence OverLayGameSequence(Transform fromPanel)
	{
		var seq = DOTween.Sequence ();
		fromPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;


		var bottomSeq = DOTween.Sequence ();
		var numberSeq = DOTween.Sequence ();
		var expectedAnswerSeq = DOTween.Sequence ();
		// The expected answer starts at zero scale so its later bounce reveals it.
		GameManagerScript.instance.staticExpactedAnswer.localScale = new Vector3 (0, 0, 0);
		var numbersHolder = GameManagerScript.instance.numbersHolder.GetChild (0);
		var bottomOperatorPanel = GameManagerScript.instance.opertorsHolder;
		var overLayObject = GameManagerScript.instance.overlayPanel.transform;
		if (GameManagerScript.instance.timer) {
			overLayObject.GetChild (0).GetComponent<Text> ().text = "Buckle up!";
		} else
			overLayObject.GetChild (0).GetComponent<Text> ().text = "Solve’em all";
		overLayObject.gameObject.SetActive (true);
		// The overlay starts exactly one own height below centre, then rises to y = 0.
		overLayObject.localPosition = new Vector2 (0, -overLayObject.GetComponent<RectTransform> ().rect.height);
		// Appear overlay
		bottomSeq.Append (overLayObject.DOLocalMoveY (0, 0.3f));
		bottomSeq.Append(overLayObject.GetChild (0).GetComponent<Text> ().DOFade (1, 0.15f));
		// Panels swap while the overlay covers them; fromPanel's input is restored before it is
		// deactivated so it is ready the next time it is shown.
		bottomSeq.AppendCallback (() => {
			fromPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			fromPanel.gameObject.SetActive(false);
			GameManagerScript.instance.gamePanel.SetActive (true);
		});
		// The overlay holds for 0.6 seconds, making bottomSeq 0.3 + 0.15 + 0.6 + 0.15 + 0.3 = 1.5
		// seconds in total.
		bottomSeq.AppendInterval (0.6f);
		// Disappear and open opertaor panel
		bottomSeq.Append(overLayObject.GetChild (0).GetComponent<Text> ().DOFade (0, 0.15f));
		// The overlay leaves upward to +height while the operator panel slides up from below, both
		// over 0.3 seconds.
		bottomSeq.Append (overLayObject.DOLocalMoveY (overLayObject.GetComponent<RectTransform> ().rect.height, 0.3f));
		bottomSeq.Join (bottomOperatorPanel.DOLocalMoveY (bottomOperatorPanel.localPosition.y -
		bottomOperatorPanel.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetEase(Ease.OutCubic));
		// Set on the nested bottomSeq, so the overlay is hidden as soon as that part finishes.
		bottomSeq.OnComplete (() => {
			overLayObject.gameObject.SetActive (false);
		});
		// Bump all numbers
		for (int i = 0; i < 4; i++) 
		{
			// Four number tiles bounce with delays of 0, 0.1, 0.2 and 0.3 seconds, so
			// numbersHolder's child 0 needs at least four children.
			numberSeq.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers (numbersHolder.GetChild (i)).SetDelay (i * 0.1f));
		}
		// Bump answers
		expectedAnswerSeq.Join(TweenAnimations.instance.DefaultBounceEffectForNumbers (GameManagerScript.instance.staticExpactedAnswer));
		// In timer mode the timer's parent drops in from one own height above and the quit button
		// fades in.
		if (GameManagerScript.instance.timer) 
		{
			var timerText = GameManagerScript.instance.timerText.transform.parent;
			expectedAnswerSeq.Join(timerText.DOLocalMoveY (timerText.localPosition.y +
				timerText.GetComponent<RectTransform> ().rect.height, 0.3f).From().SetEase(Ease.OutCubic));
			expectedAnswerSeq.Join(GameManagerScript.instance.quitButton.GetComponent<CanvasGroup> ().DOFade (0, 0.3f).From ());
		} 
		else 
		{

		}
		// The tiles and answer start only after the overlay part ends, and game input returns
		// last.
		seq.Append (bottomSeq);
		seq.Append(numberSeq);
		seq.Join(expectedAnswerSeq);
		seq.AppendCallback (() => {
			GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
		return seq;
	}

	// DOMOVE for info

	public Sequence infoOpenTrasition()
	{
		// Opens the info overlay in the same way as gameToMoreTrasition: the backdrop dims to 0.75
		// and children 0 and 1 of the content slide up together over 0.3 seconds, with input
		// enabled at once.
		var seq = DOTween.Sequence ();
		GameManagerScript.instance.infoPanel.SetActive(true);
		GameManagerScript.instance.infoPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		var infoPanel = GameManagerScript.instance.infoPanel.transform;
		var infoButtonPanel = GameManagerScript.instance.infoPanel.transform.GetChild(0).GetChild(0);
		var creditButtonPanel = GameManagerScript.instance.infoPanel.transform.GetChild(0).GetChild(1);
		seq.Join (infoPanel.GetComponent<Image> ().DOFade (0.75f, 0.3f));
		seq.Join (infoButtonPanel.DOLocalMoveY (infoButtonPanel.localPosition.y - infoButtonPanel.GetComponent<RectTransform>().rect.height, 0.3f).From().SetEase(Ease.OutCubic));
		seq.Join (creditButtonPanel.DOLocalMoveY (creditButtonPanel.localPosition.y - creditButtonPanel.GetComponent<RectTransform>().rect.height, 0.3f).From().SetEase(Ease.OutCubic));
		return seq;
	}

	/// <summary>
	/// Closes the info overlay in the same way as moreToGameTrasition: the first panel drops by
	/// both heights and the second by its own, both easing in over 0.3 seconds, and the saved
	/// positions are restored after deactivation.
	/// </summary>
	public Sequence infoCloseTrasition()
	{
		var seq = DOTween.Sequence ();
		var infoButtonPanel = GameManagerScript.instance.infoPanel.transform.GetChild(0).GetChild(0);
		var creditButtonPanel = GameManagerScript.instance.infoPanel.transform.GetChild(0).GetChild(1);
		Vector2 blueButtonPos = infoButtonPanel.localPosition;
		Vector2 redButtonPos = creditButtonPanel.localPosition;
		seq.Join (GameManagerScript.instance.infoPanel.GetComponent<Image> ().DOFade (0, 0.3f));
		seq.Join (infoButtonPanel.GetComponent<RectTransform>().DOLocalMoveY (blueButtonPos.y -
			creditButtonPanel.GetComponent<RectTransform>().rect.height - infoButtonPanel.GetComponent<RectTransform>().rect.height, 0.3f).SetEase(Ease.InCubic));
		seq.Join (creditButtonPanel.GetComponent<RectTransform>().DOLocalMoveY (redButtonPos.y -
			creditButtonPanel.GetComponent<RectTransform>().rect.height, 0.3f).SetEase(Ease.InCubic));
		seq.AppendCallback (() => {
			GameManagerScript.instance.infoPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
			GameManagerScript.instance.infoPanel.SetActive(false);
			infoButtonPanel.localPosition =blueButtonPos;
			creditButtonPanel.localPosition = redButtonPos;
		});
		return seq;
	}
}
