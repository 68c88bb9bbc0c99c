/*
 * Tests the score, streak, achievement, theme, hint, ad, grid layout and purchase rules through
 * the Play harness. Each test starts from a fresh install with chosen prefs. Results are read from
 * what the game printed to Output, from PlayerPrefs and from UI texts. Classic saves a known
 * puzzle to the unsolved-question path and then starts a classic game, so the answer on screen is
 * fixed. Day builds dates in the same MM/dd/yyyy form that the game writes to its "Date" pref.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests
{
    /// <summary>
    /// An offset of -1 gives yesterday and -3 gives three days back, which is how these tests
    /// simulate a missed day or a day streak.
    /// </summary>
    static string Day(int offset) => DateTime.Now.AddDays(offset).ToString("MM/dd/yyyy");
    static string Shown(RectTransform t) => t.GetComponent<Text>().text;
    /// <summary>
    /// Splitting on the part and subtracting one counts its occurrences: "a-b-c" split on "-" gives
    /// three pieces, so the count is 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    // A known puzzle, saved where the game keeps the unsolved one, then a classic game started on it.
    static Play Classic(string equation, float target, int[] numbers, params (string, object)[] prefs)
    {
        // The puzzle is saved after new Play, whose constructor deletes the data directory, and
        // before the classic button is tapped.
        Play play = new Play(false, prefs);
        MySerializer.Save(Constants.questionFilePath, new Question(equation, target, numbers, numbers));
        play.Do("tap ClassicButton", "wait 4");
        return play;
    }

    [Fact]
    public void TodayAndTotalCountsStartOverOnAnotherDayAndArePadded()
    {
        // Because the last date is three days back, today's count reads 0 and shows "--", while
        // the total of 9 is padded to "09". After two updates the total is 11, today shows "02",
        // the Date pref is today and sessionCount is 2.
        Play play = new Play(false, ("Score", 9), ("TodayScore", 30), ("Date", Day(-3)));
        ScoreManager score = ScoreManager.instance;
        Assert.Equal(0, score.getTodayScore());
        Assert.Equal(("--", "09"), (Shown(GameManagerScript.instance.todayCountAtHome), Shown(GameManagerScript.instance.totalCountAtHome)));
        score.updateScore();
        score.updateScore();
        Assert.Contains("score TOTAL = 11", play.Output);
        Assert.Equal(("02", "11"), (Shown(GameManagerScript.instance.todayCountAtHome), Shown(GameManagerScript.instance.totalCountAtHome)));
        Assert.Equal(Day(0), PlayerPrefs.GetString("Date"));
        Assert.Equal(2, PlayerPrefs.GetInt("sessionCount"));
    }

    [Fact]
    public void StreakAndTimerScoresKeepTheirBests()
    {
        new Play();
        ScoreManager score = ScoreManager.instance;
        // Each win adds one to the streak and a loss starts it over. After win, win, loss, win,
        // getStreakCount still returns 2, the best streak, rather than the current 1.
        Assert.Equal(1, score.updateStreakCountWithWin());
        Assert.Equal(2, score.updateStreakCountWithWin());
        score.updateStreakCountWithLoss();
        Assert.Equal(1, score.updateStreakCountWithWin());
        Assert.Equal(2, score.getStreakCount());

        // updateTimerHighScore returns true only when 8 follows 5. Both the first 5 and a
        // repeated, equal 8 return false.
        Assert.False(score.updateTimerHighScore(5));
        Assert.True(score.updateTimerHighScore(8));
        Assert.False(score.updateTimerHighScore(8));
        Assert.Equal(8, score.getTimerHighScore());
        // The timer total accumulates as 5 + 7 = 12, and the game count goes up by one on each
        // call.
        Assert.Equal(5, score.updateTimerTotalScore(5));
        Assert.Equal(12, score.updateTimerTotalScore(7));
        Assert.Equal(1, score.updateTimerGameCount());
        Assert.Equal(2, score.updateTimerGameCount());
    }

    [Fact]
    public void ActiveDaysGrowOnConsecutiveDaysOnlyOnce()
    {
        // With yesterday as the last date and a count of 2, the first check raises the count to 3
        // and unlocks ACTIVE_3. The second check on the same day changes nothing, so the
        // achievement is printed once.
        Play play = new Play(false, ("ActiveDayCount", 2), ("Date", Day(-1)), ("ActiveDayCount_HighScore", 2));
        AchievementManagerScript.instance.checkActiveAchievement();
        AchievementManagerScript.instance.checkActiveAchievement();
        Assert.Equal(3, ScoreManager.instance.getActiveDayCount());
        Assert.Equal(1, Count(play.Output, "achievement ACTIVE_3 = 100%"));

        // A three-day gap starts the count over at 1, while the stored high score of 5 is kept.
        new Play(false, ("ActiveDayCount", 5), ("Date", Day(-3)), ("ActiveDayCount_HighScore", 5));
        AchievementManagerScript.instance.checkActiveAchievement();
        Assert.Equal(1, ScoreManager.instance.getActiveDayCount());
        Assert.Equal(5, PlayerPrefs.GetInt("ActiveDayCount_HighScore"));
    }

    [Fact]
    public void CountThresholdsUnlockOnExactCountsAndTimerScoresAtOrAbove()
    {
        // The crack thresholds match only an exact count: 26 unlocks no CRACK_25, while 75 unlocks
        // CRACK_75. A timer score of 34 unlocks SCORE_15 and SCORE_30 but not SCORE_60, and it
        // writes the Average pref.
        Play play = new Play(false, ("Score", 26), ("TimerGameCount", 5));
        AchievementManagerScript achievements = AchievementManagerScript.instance;
        achievements.checkCreackedAchievement();
        Assert.DoesNotContain("CRACK_25", play.Output);
        PlayerPrefs.SetInt("Score", 75);
        achievements.checkCreackedAchievement();
        Assert.Contains("achievement CRACK_75 = 100%", play.Output);
        achievements.timerModeAchievementCheck(34);
        Assert.Contains("achievement SCORE_15 = 100%", play.Output);
        Assert.Contains("achievement SCORE_30 = 100%", play.Output);
        Assert.DoesNotContain("SCORE_60", play.Output);
        Assert.True(PlayerPrefs.HasKey("Average"));
        // With true as the second argument no LUCKY is printed. With false, the same call prints
        // both LUCKY and STREAK_50 for a streak of 49, whereas checkStreakAchievment(true) on 49
        // prints no STREAK_50.
        achievements.gameFinishedAchievementCheck(false, true, "1234");
        Assert.DoesNotContain("LUCKY", play.Output);
        PlayerPrefs.SetInt("Streak", 49);
        achievements.checkStreakAchievment(true);
        Assert.DoesNotContain("STREAK_50", play.Output);
        PlayerPrefs.SetInt("Streak", 49);
        achievements.gameFinishedAchievementCheck(false, false, "1234");
        Assert.Contains("achievement LUCKY = 100%", play.Output);
        Assert.Contains("achievement STREAK_50 = 100%", play.Output);
    }

    [Fact]
    public void UnlocksWhileAPopUpIsOpenWaitInTurn()
    {
        // With a pref for Newton's Green Apple already set, only Euler's Old Movie waits in the
        // queue. Thales of Maroon is the pop-up that appears first.
        Play play = new Play(false, ("Newton's Green Apple", 0));
        AchievementManagerScript achievements = AchievementManagerScript.instance;
        achievements.openAchievement("Thales of Maroon", "CRACK_25");
        achievements.openAchievement("Euler's Old Movie", "TODAY_100");
        achievements.openAchievement("Newton's Green Apple", "STREAK_50");
        Assert.Equal(new List<string> { "Euler's Old Movie" }, achievements.waitingThemesListToOpen);
        // The pop-up appears only after a wait. Closing it opens the next queued theme and empties
        // the queue. Closing the last one hides the panel and clears themeAlreadyOpen.
        play.Do("wait 2");
        Assert.Equal("Thales of Maroon", Play.Text("PopUpTitle"));
        Assert.Equal("Wow! You Solved 25 questions.", Play.Text("PopUpDescription"));
        play.Do("tap PopUpCloseButton", "wait 2");
        Assert.Equal("Euler's Old Movie", Play.Text("PopUpTitle"));
        Assert.Empty(achievements.waitingThemesListToOpen);
        play.Do("tap PopUpCloseButton", "wait 2");
        Assert.False(Play.Shown("ThemePopUpPanel"));
        Assert.False(achievements.themeAlreadyOpen);
    }

    [Fact]
    public void LockTextsCountDown()
    {
        new Play();
        ThemeManagerScript themes = ThemeManagerScript.instance;
        // The remaining count is the target minus the progress: 25 - 10 = 15 puzzles. The active
        // text says "day" for 7 - 6 = 1 and "days" for 7 - 5 = 2.
        Assert.Equal("Solve 25 puzzles", themes.changeText("Thales of Maroon", 25, 0));
        Assert.Equal("Just 15 more puzzles to solve!", themes.changeText("Thales of Maroon", 25, 10));
        Assert.Equal("Be active for 7 days", themes.changeTextForActive("Pythagorean Rose", 7, 0));
        Assert.Equal("Good job! Stay active for 1 more day!", themes.changeTextForActive("Pythagorean Rose", 7, 6));
        Assert.Equal("Good job! Stay active for 2 more days!", themes.changeTextForActive("Pythagorean Rose", 7, 5));
    }

    [Fact]
    public void ApplyingAThemeRecoloursTaggedTextsAndImagesButNotStoppedBranches()
    {
        new Play();
        // Builds a Background-tagged root with an Image, a Text-tagged child holding both an Image
        // and a Text, and a Stop-tagged child with a Text-tagged grandchild under it.
        GameObject root = new GameObject("root") { tag = "Background" };
        root.AddComponent<Image>();
        GameObject both = new GameObject("both") { tag = "Text" };
        both.transform.SetParent(root.transform);
        both.AddComponent<Image>().color = new Color(0, 0, 0, 1);
        both.AddComponent<Text>().color = new Color(0, 0, 0, 0.4f);
        GameObject stop = new GameObject("stop") { tag = "Stop" };
        stop.transform.SetParent(root.transform);
        GameObject hidden = new GameObject("hidden") { tag = "Text" };
        hidden.transform.SetParent(stop.transform);
        hidden.AddComponent<Text>().color = new Color(0, 0, 0, 1);
        ThemeManagerScript.instance.applyTheme("Thales of Maroon", root, false);
        Dictionary<string, Color> colors = (Dictionary<string, Color>)ThemeManagerScript.instance.ThemeData["Thales of Maroon"]["ThemeColors"];
        // The Text takes the theme's text red and green but keeps its own alpha of 0.4. The Image
        // on the same Text-tagged object stays black. The text under the Stop branch is left
        // untouched.
        Color text = both.GetComponent<Text>().color;
        Assert.Equal((colors["Text"].r, colors["Text"].g, 0.4f), (text.r, text.g, text.a));
        Assert.Equal(colors["Background"].b, root.GetComponent<Image>().color.b);
        Assert.Equal(0f, both.GetComponent<Image>().color.r);
        Assert.Equal(0f, hidden.GetComponent<Text>().color.r);
        // Applying a theme to objects does not change the current theme name, which stays Classic.
        Assert.Equal("Classic", ThemeManagerScript.instance.getCurrentThemeName());
        // After Thales of Maroon becomes the current theme, applying Classic to a Badge-tagged
        // image leaves it black.
        ThemeManagerScript.instance.setTheme("Thales of Maroon", false);
        GameObject badge = new GameObject("badge") { tag = "Badge" };
        badge.AddComponent<Image>().color = new Color(0, 0, 0, 1);
        ThemeManagerScript.instance.applyTheme("Classic", badge, false);
        Assert.Equal(0f, badge.GetComponent<Image>().color.r);
    }

    [Fact]
    public void HintsCountDownToPlusUnlessUnlimited()
    {
        // Starting from one hint, using it leaves none, and the hint text shows "+" instead of a
        // count. Earning one and buying 10 brings the count to 11. After purchaseInfitity, using a
        // hint keeps it at 11, and the button shows its first child with the second hidden.
        Classic("(3.0+4.0)*(2.0-1.0)", 7, new[] { 3, 4, 2, 1 }, ("Hint", 1));
        HintManagerScript hints = HintManagerScript.instants;
        Assert.True(hints.isHintAvailable());
        hints.HintUsed();
        Assert.Equal("+", GameManagerScript.instance.hintText.text);
        Assert.False(hints.isHintAvailable());
        hints.HintEarned();
        hints.BuyHint(10);
        Assert.Equal("11", GameManagerScript.instance.hintText.text);
        hints.purchaseInfitity();
        hints.HintUsed();
        Assert.Equal(11, PlayerPrefs.GetInt("Hint"));
        Assert.True(GameManagerScript.instance.hintButton.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(GameManagerScript.instance.hintButton.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void TargetWithoutAllFourNumbersShakesThemAndAClosingParenthesisMultiplies()
    {
        // Tapping (3+4) shows 7 but uses only two of the four numbers. After a further wait the
        // Wrong sound plays again and missingNumberbump is set.
        Play play = Classic("(3.0+4.0)*(2.0-1.0)", 7, new[] { 3, 4, 2, 1 });
        play.Do("tap Operator_(", "tap Number_3", "tap Operator_+", "tap Number_4", "tap Operator_)", "wait 1");
        Assert.Equal("7", Play.Text("Result"));
        int wrong = Count(play.Output, "[sound] Wrong");
        play.Do("wait 2.5");
        Assert.True(Count(play.Output, "[sound] Wrong") > wrong);
        Assert.True(TimerManagerScript.instance.missingNumberbump);
        // A parenthesised 2 tapped right after the closing parenthesis multiplies, giving 7 * 2 =
        // 14, and clears the bump. After that, tapping 1 or Clear leaves 14 showing and opens no
        // finish panel.
        play.Do("tap Operator_(", "tap Number_2", "tap Operator_)", "wait 1");
        Assert.Equal("14", Play.Text("Result"));
        Assert.False(TimerManagerScript.instance.missingNumberbump);
        play.Do("tap Number_1", "wait 3");
        Assert.Equal("14", Play.Text("Result"));
        Assert.False(Play.Shown("GameFinishPanel"));
        play.Do("tap ClearButton", "wait 2");
        Assert.Equal("14", Play.Text("Result"));
    }

    [Fact]
    public void RefinedAnswerDropsParenthesesAroundASingleNumber()
    {
        new Play();
        // The ".0" decimals are dropped and the parentheses around the single number 3 are
        // removed, while those around 2-1 are kept.
        QuestionManager.instance.question = new Question("(3.0)*4.0+(2.0-1.0)", 13, new[] { 3, 4, 2, 1 }, new[] { 3, 4, 2, 1 });
        Assert.Equal("3*4+(2-1)", QuestionManager.instance.refindTheString());
    }

    [Fact]
    public void InterstitialsComeEverySecondTimerAndThirdClassicGameUnlessRemoved()
    {
        Play play = new Play();
        AdManagerScript ads = AdManagerScript.instance;
        // Four timer checks show two interstitials, one every second game. The three classic
        // checks that follow add one, on the third game. After removeAdsDone, six more classic
        // checks show none.
        for (int i = 0; i < 4; i++) { ads.StartCoroutine(ads.checkInterstitialInTimer()); play.Do("wait 1"); }
        Assert.Equal(2, Count(play.Output, "[ads] interstitial shown"));
        for (int i = 0; i < 3; i++) { ads.StartCoroutine(ads.checkInterstitialInClassic()); play.Do("wait 1"); }
        Assert.Equal(3, Count(play.Output, "[ads] interstitial shown"));
        ads.removeAdsDone();
        for (int i = 0; i < 6; i++) { ads.StartCoroutine(ads.checkInterstitialInClassic()); play.Do("wait 1"); }
        Assert.Equal(3, Count(play.Output, "[ads] interstitial shown"));
        Assert.Equal(3, GameManagerScript.instance.gamesCount);
    }

    [Fact]
    public void GridCellsFillTheSetRowsWithSpacingAndPadding()
    {
        GameObject box = new GameObject("box");
        ((RectTransform)box.transform).sizeDelta = new Vector2(300, 200);
        AutoGridLayout grid = box.AddComponent<AutoGridLayout>();
        // m_Row is private and is set through reflection to two rows. Five cells in two rows need
        // three columns. The width is 300 minus 5 + 5 padding minus two 10 spacings, 270 / 3 = 90.
        // The height is 200 minus 10 + 0 padding minus one 10 spacing, 180 / 2 = 90.
        typeof(AutoGridLayout).GetField("m_Row", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid, 2);
        for (int i = 0; i < 5; i++) new GameObject("cell").transform.SetParent(box.transform);
        grid.spacing = new Vector2(10, 10);
        grid.padding = new RectOffset { left = 5, right = 5, top = 10, bottom = 0 };
        grid.CalculateLayoutInputHorizontal();
        Assert.Equal(new Vector2((300 - 20 - 10) / 3f, (200 - 10 - 10) / 2f), grid.cellSize);
    }

    class PaidStore : Billing
    {
        /// <summary>
        /// Every charge reports PURCHASED, so each purchase button completes without a real store.
        /// </summary>
        protected override eBillingTransactionState Charge(BillingProduct product) => eBillingTransactionState.PURCHASED;
    }

    [Fact]
    public void PaidPurchasesGrantHintsThemesAndRemoveAds()
    {
        // NPBinding.Billing is static, so it is swapped for this test and restored in finally.
        // Test parallelization is disabled for the assembly in Play.cs, which keeps other tests
        // from seeing the paid store.
        NPBinding.Billing = new PaidStore();
        try
        {
            Play play = new Play(false, ("Hint", 0));
            play.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 2", "tap Buy10Button", "wait 1");
            Assert.Equal("10", GameManagerScript.instance.hintText.text);
            play.Do("tap BuyUnlimitedButton", "wait 1");
            Assert.True(PlayerPrefs.HasKey("INFINITY"));
            // After buying from the theme screen, the action button reads Apply and a pref named
            // after the theme exists.
            play.Do("tap BuyHintCloseButton", "wait 1", "tap MoreButton", "wait 1", "tap MoreHomeButton", "wait 2",
                "tap ThemeButton", "wait 2", "tap Dot3", "wait 1", "tap Action", "wait 1");
            Assert.Equal("Apply", Play.Text("ActionText"));
            Assert.True(PlayerPrefs.HasKey("Archimedes's Navy"));
            play.Do("tap CloseButton", "wait 2", "tap SettingsButton", "wait 2", "tap RemoveAdsButton", "wait 1");
            Assert.True(PlayerPrefs.HasKey("AdRemoved"));
        }
        finally { NPBinding.Billing = new Billing(); }
    }
}
