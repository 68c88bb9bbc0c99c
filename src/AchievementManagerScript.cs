/*
 * Decides when themed achievements unlock by comparing counters from ScoreManager with per-theme
 * thresholds read from ThemeManagerScript.instance.ThemeData. The game-end and timer-end hooks
 * first advance the active-day counter, then run the score, streak and hidden checks. Each match
 * goes through openAchievement, which reports full progress to the game service, stores the
 * achievement ID in PlayerPrefs so it never fires again, and schedules a theme popup unless the
 * theme is already stored. PlayerPrefs is the shared state: a key named after an achievement ID
 * means unlocked, and a key named after a theme means owned. Two read-only helpers build the "how
 * close is the next unlock" text for the classic and timer screens.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using UnityEngine.UI;

public class AchievementManagerScript : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake only; later copies leave it pointing at the first.
	/// </summary>
	public static AchievementManagerScript instance;
	/// <summary>
	/// True once a popup has been scheduled; later unlocks go to waitingThemesListToOpen instead of
	/// opening a second popup.
	/// </summary>
	public bool themeAlreadyOpen = false;

	public List <string> waitingThemesListToOpen = new List<string> ();

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	#region Game Finish Checkes

	/// <summary>
	/// The active-day counter is updated on every finished game, including given-up ones; a give-up
	/// then skips the score, streak and hidden checks.
	/// </summary>
	public void gameFinishedAchievementCheck (bool withHint, bool giveUp , string equationString) {

		checkActiveAchievement ();

		if (giveUp)
			return;


		checkCreackedAchievement ();
		checkStreakAchievment (withHint);

		// An equation string of exactly four characters unlocks the one-time hidden theme.
		if (equationString.Length == 4) {
			HiddenAchievement ();
		}


    }

	public void HiddenAchievement () {

		// The separate "Hidden_Achievement" flag keeps this from firing more than once,
		// independent of the achievement ID key.
		if (!PlayerPrefs.HasKey ("Hidden_Achievement")) {
			PlayerPrefs.SetInt ("Hidden_Achievement", 1);
			PlayerPrefs.Save ();
			string thmeName = "Hilbert's Choco Coffee";
			string achievementID = (string)ThemeManagerScript.instance.ThemeData[thmeName]["AchievementId"];
			openAchievement (thmeName , achievementID);
		}
	}

	public void checkStreakAchievment (bool withHint) {

		string thmeName = "Newton's Green Apple";

		// The streak is only tracked while the theme has no stored key; once the theme is owned,
		// neither update call runs.
		if (!PlayerPrefs.HasKey(thmeName)) {
			if (!withHint) {
				// A solve without a hint extends the streak and unlocks only when the returned count
				// equals the theme's threshold exactly; a hint records a loss through
				// updateStreakCountWithLoss.
				if (ScoreManager.instance.updateStreakCountWithWin () == (int)ThemeManagerScript.instance.ThemeData[thmeName][GameManagerScript.instance.countString]) {
					openAchievement (thmeName, (string)ThemeManagerScript.instance.ThemeData[thmeName]["AchievementId"]);
				}
			} else {
				ScoreManager.instance.updateStreakCountWithLoss ();
			}
		}
	}

	#endregion

	#region Timer Mode Checks

	public void timerModeAchievementCheck (int score) {

		checkActiveAchievement ();

		int highSocre = ScoreManager.instance.getTimerHighScore ();

		// Timer themes are only checked while the stored high score is at most 100; they use >=
		// because one round can jump past a threshold.
		if (highSocre <= 100) {
			checkAchievementOpenForTimer ("Noether's Caramel Candy", score);
			checkAchievementOpenForTimer ("Ramanujan's Peach Tree", score);
			checkAchievementOpenForTimer ("Euclid's Leaf", score);
			checkAchievementOpenForTimer ("Fibonacci's Blue Series", score);
		}

		int gameCount = ScoreManager.instance.getTimerGameCount ();

		if (!PlayerPrefs.HasKey ("Poincare's Pale Island")) {
			checkAchievementOpen("Poincare's Pale Island", gameCount);
		}

		// Creates the "Average" key, with value 0, on the fifth counted timer game; later games
		// leave it alone.
		if (!PlayerPrefs.HasKey ("Average")) {
			if (gameCount == 5) {
				PlayerPrefs.SetInt ("Average", 0);
				PlayerPrefs.Save ();
			}
		}
	}

	#endregion


	#region Total Scores Checks

	public void checkCreackedAchievement () {

		int totalScore = ScoreManager.instance.getTotalScore ();

		// These bounds stop the theme lookups once the counters pass 1000 and 100; unlocking
		// itself still needs an exact match in checkAchievementOpen.
		if (totalScore <= 1000) {
			checkAchievementOpen ("Thales of Maroon", totalScore);
			checkAchievementOpen ("Riemann's Pumpkin Salad", totalScore);
			checkAchievementOpen ("Archimedes's Navy", totalScore);
			checkAchievementOpen ("Leibnitz's Sea Plants", totalScore);
			checkAchievementOpen ("Gauss's Dark Side", totalScore);
		}

		int todayScore = ScoreManager.instance.getTodayScore ();

		if (todayScore <= 100) {
			checkAchievementOpen ("Lambert's Turquoise Coat", todayScore);
			checkAchievementOpen ("Euler's Old Movie", todayScore);
		}


	}

	#endregion

	#region Active Day Check

	public void checkActiveAchievement () {

		int activeCount = updateActiveAchievment ();
		print (activeCount);

		// Only active-day counts from one to seven can match the two active-day themes.
		if (activeCount <= 7) {
			checkAchievementOpen ("Aryabhata's Red Scarf", activeCount);
			checkAchievementOpen ("Pythagorean Rose", activeCount);
		}
	}

	#endregion

	/// <summary>
	/// Fires only on the call where the counter lands exactly on the theme's count, e.g. a count of
	/// 50 unlocks on the call with score 50, not at 49 or 51.
	/// </summary>
	void checkAchievementOpen (string themeName, int score) {

		Dictionary <string , object> dict = ThemeManagerScript.instance.ThemeData[themeName];
		int themeCount = (int)ThemeManagerScript.instance.ThemeData[themeName][GameManagerScript.instance.countString];
	
		string achievementID = (string)ThemeManagerScript.instance.ThemeData[themeName]["AchievementId"];

		if (!PlayerPrefs.HasKey (achievementID)) {
			if (score == themeCount) {
				openAchievement (themeName, achievementID);
			}
		}
	}

	/// <summary>
	/// Same lookup as checkAchievementOpen, but any score at or above the threshold unlocks, e.g. a
	/// count of 30 unlocks with a score of 34.
	/// </summary>
	void checkAchievementOpenForTimer (string themeName, int score) {

		Dictionary <string , object> dict = ThemeManagerScript.instance.ThemeData[themeName];
		int themeCount = (int)ThemeManagerScript.instance.ThemeData[themeName][GameManagerScript.instance.countString];
		
		string achievementID = (string)ThemeManagerScript.instance.ThemeData[themeName]["AchievementId"];

		if (!PlayerPrefs.HasKey (achievementID)) {
			if (score >= themeCount) {
				openAchievement (themeName, achievementID);
			}
		}
	}

	/// <summary>
	/// Storing the ID key, with value 0, is what makes every later HasKey(achievementID) check skip
	/// this achievement.
	/// </summary>
	public void openAchievement (string themeName, string achievementID)
	{
		ReportProgressWithGlobalID (achievementID);

		PlayerPrefs.SetInt (achievementID, 0);
		PlayerPrefs.Save ();

		// A banner advertising this theme is cleared; the popup is only scheduled for themes the
		// player has not already stored, for example by buying them.
		if (GameManagerScript.instance.bannerThemeName == themeName) {
			GameManagerScript.instance.bannerThemeName = string.Empty;
		}


		if (!PlayerPrefs.HasKey (themeName)) {
			StartCoroutine (openThemeForPopUp (themeName));
		}
	}

	public IEnumerator openThemeForPopUp (string themeName) {
		
		// The first request waits 1.5 seconds, plays the sound and shows the popup; requests
		// arriving while themeAlreadyOpen is true are only appended to the waiting list.
		if (!themeAlreadyOpen) {
			
			themeAlreadyOpen = true;
			
			yield return new WaitForSeconds (1.5f);
			
			SoundManagerScript.instance.playAchievSound ();
			
			ThemePopUpController.instance.SetThemePopUp (themeName);
		} else {
			
			waitingThemesListToOpen.Add (themeName);
		}

    }


	/// <summary>
	/// Records theme ownership under the theme name, 1 for a purchase and 0 otherwise; the
	/// HasKey(themeName) checks in this class test only that the key exists, not its value.
	/// </summary>
	public void openAchievement(string themName , bool itsBuy)
	{
		if (itsBuy) {
			PlayerPrefs.SetInt (themName, 1);
		} else {
			PlayerPrefs.SetInt (themName, 0);
		}
		PlayerPrefs.Save ();

    }

	public void getAchievements()
	{
		// A null array signals failure and only logs the error; on success each entry is just
		// written to the log.
		NPBinding.GameServices.LoadAchievements((Achievement[] _achievements, string _error) => {
			if (_achievements == null)
			{
				Debug.Log("Couldn't load achievement list with error = " + _error);
				return;
			}

			int _achievementCount   = _achievements.Length;
			Debug.Log(string.Format("Successfully loaded achievement list. Count={0}.", _achievementCount));

			for (int _iter = 0; _iter < _achievementCount; _iter++)
			{
				Debug.Log(string.Format("[Index {0}]: {1}", _iter, _achievements[_iter]));
			}
		});
	}

	private void ReportProgressWithGlobalID(string _achievementGID)
	{
		// Progress is always reported as 100, so each report completes the achievement in one
		// call; the callback only logs the outcome.
		double _progress = 100;
		
		// Report progress with Achievement UUID.
		NPBinding.GameServices.ReportProgressWithGlobalID
		(
			_achievementGID,
			_progress,
			(bool _status, string _error) =>
			{
				if (_status)
				{
					print(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", _achievementGID));
				}
				else
				{
					print(string.Format("Request to report progress of achievement with GID= {0} failed.", _achievementGID));
					print(string.Format("Error= {0}.", _error));
				}
			}
		);
	}

	/// <summary>
	/// Keeps a consecutive-active-day count in PlayerPrefs. A call when previousDay is yesterday or
	/// today adds one only while TodayActiveSet is 0, then sets that flag to 1. A same-day call
	/// with the flag already set keeps the count, and anything else (a gap, or yesterday with the
	/// flag set) restarts at 1. Example: stored 3, previousDay yesterday, flag 0 gives 4; a second
	/// call that day keeps 4; after a skipped day it returns 1.
	/// </summary>
	private int updateActiveAchievment () {

		int result = 1;
		if (PlayerPrefs.HasKey ("ActiveDayCount")) {

			if (ScoreManager.instance.previousDay ==  ScoreManager.instance.currentDate.AddDays(-1).ToString("MM/dd/yyyy") && PlayerPrefs.GetInt ("TodayActiveSet") == 0) {

				result = PlayerPrefs.GetInt ("ActiveDayCount") + 1;
				PlayerPrefs.SetInt ("TodayActiveSet", 1);
			} else if (ScoreManager.instance.previousDay == ScoreManager.instance.currentDate.ToString("MM/dd/yyyy") && PlayerPrefs.GetInt ("TodayActiveSet") == 0) {

				result = PlayerPrefs.GetInt ("ActiveDayCount") + 1;
				PlayerPrefs.SetInt ("TodayActiveSet", 1);
			} else if (ScoreManager.instance.previousDay == ScoreManager.instance.currentDate.ToString("MM/dd/yyyy")) {

				result =  PlayerPrefs.GetInt ("ActiveDayCount");

			} else  {
				PlayerPrefs.SetInt ("TodayActiveSet", 1);
			} 
		} else {

			// On first run the count starts at 1, and the best-ever record is created at 0 so the
			// comparison below lifts it to 1.
			result = 1;
			PlayerPrefs.SetInt ("ActiveDayCount_HighScore", 0);
			PlayerPrefs.SetInt ("TodayActiveSet", 1);
		}


		// ActiveDayCount_HighScore only ever rises.
		if (PlayerPrefs.GetInt ("ActiveDayCount_HighScore") < result) {
			PlayerPrefs.SetInt ("ActiveDayCount_HighScore", result);
		}

		PlayerPrefs.SetInt ("ActiveDayCount", result);
		PlayerPrefs.Save ();

		// previousDay moves to today after every call, so the next call compares against this
		// date; dates are compared as MM/dd/yyyy strings.
		ScoreManager.instance.previousDay = ScoreManager.instance.currentDate.ToString ("MM/dd/yyyy");


		return result;
	}

	/// <summary>
	/// Scans themeNameList indices 1 to 7 for locked themes. Indices 1–5 are measured against the
	/// total score and 6–7 against today's score, and the smallest remaining gap is kept, with ties
	/// going to the earlier index. Example: a total of 40 with locked counts 50 and 100 gives
	/// "Solve 10 more to unlock". With nothing locked and ahead, both outputs are empty.
	/// </summary>
	public void showingAchievementInClassic (out string finalStr, out string finalTheme) {

		int totalScore = ScoreManager.instance.getTotalScore ();
		int todayScore = ScoreManager.instance.getTodayScore ();
		int min = int.MaxValue;
		string themeName = string.Empty;

		int caseNum = 0;

		for (int i = 1; i < 8; i++) {

			string theme = ThemeManagerScript.instance.themeNameList [i];
			Dictionary <string , object> dict = ThemeManagerScript.instance.ThemeData [theme];

			if (!PlayerPrefs.HasKey ((string)dict ["AchievementId"])) {
				
				int count = (int)dict ["Count"];
				
				if (i < 6) {
					if (count > totalScore) {
					
						if (count - totalScore < min) {
							caseNum = 1;
							min = count - totalScore;
							themeName = theme;
						}
					}
				} else {

					if (count > todayScore) {

						if (count - todayScore < min) {
							caseNum = 2;
							min = count - todayScore;
							themeName = theme;
						}
					}
				}
			}
		}


		string resultStr = string.Empty;
		if (caseNum == 1) {
			resultStr = "Solve " + min + " more to unlock";
		} else if (caseNum == 2) {
			resultStr = "Solve " + min + " more today to unlock";
		}

		finalStr = resultStr;
		finalTheme = themeName;
	}

	/// <summary>
	/// Walks indices 12 to 16 and stops at the first theme whose count exceeds the stored timer
	/// high score, without checking unlock state. Index 16 yields "Beat the timer mode"; any other
	/// index yields "Score N to unlock" with N = count − high score, e.g. a count of 25 and a high
	/// score of 10 give "Score 15 to unlock".
	/// </summary>
	public void showingAchievementInTimer (out string finalStr, out string finalTheme) {

		int timerHighScore = ScoreManager.instance.getTimerHighScore ();
		int min = int.MaxValue;
		string themeName = string.Empty;
		int caseNum = 0;

		for (int i = 12; i < 17; i++) {

			string theme = ThemeManagerScript.instance.themeNameList [i];
			print (theme);

			Dictionary <string , object> dict = ThemeManagerScript.instance.ThemeData [theme];
			int count = (int)dict ["Count"];
			if (count > timerHighScore) {
				if (i == 16) {
					caseNum = 1;
				} else {
					caseNum = 2;
				}
				min = count - timerHighScore;
				themeName = theme;
				break;
			}
		}

		string resultStr = string.Empty;
		if (caseNum == 1) {
			resultStr = "Beat the timer mode";
		} else if (caseNum == 2) {
			resultStr = "Score " + min + " to unlock";
		}

		finalStr = resultStr;
		finalTheme = themeName;

	}

}
