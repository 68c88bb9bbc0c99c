using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, played from the player's input through example/'s scene.
public class JobTests
{
    [Fact]
    public void LaunchShowsHomeCountsHintsAndOpensTheTutorial()
    {
        Play play = new Play(true, ("Theme", "Euler's Old Movie"));
        // Reads the Background colour for the seeded theme out of the theme table; only its green
        // channel is compared with the home panel's colour.
        Color background = ((System.Collections.Generic.Dictionary<string, Color>)ThemeManagerScript.instance.ThemeData["Euler's Old Movie"]["ThemeColors"])["Background"];
        Assert.Equal(background.g, GameManagerScript.instance.homePanel.GetComponent<Image>().color.g);
        // A fresh launch is expected to show -- as today's count and 5 hints.
        Assert.Equal("--", GameManagerScript.instance.todayCountAtHome.GetComponent<Text>().text);
        Assert.Equal("5", GameManagerScript.instance.hintText.text);
        // The game services stub prints every reported score, so these lines show BEST and TOTAL
        // were reported as 0 during launch.
        Assert.Contains("score BEST = 0", play.Output);
        Assert.Contains("score TOTAL = 0", play.Output);
        Assert.Contains("[ads] load", play.Output);
        // Three seconds after a first launch, the tutorial puzzle with target 10 is expected on
        // screen.
        play.Do("wait 3");
        Assert.Equal("10", Play.Text("Target"));
    }

    [Fact]
    public void HowToPlayEndsWhenSolvedWithAllFourNumbers()
    {
        Play play = new Play(firstLaunch: true);
        // Escape must not leave the tutorial. 1+2+3 makes only 6 and uses three numbers, so the
        // game panel stays until +4 reaches 10 with all four.
        play.Do("wait 3", "key escape", "tap Number_1", "tap Operator_+", "tap Number_2", "tap Operator_+", "tap Number_3", "wait 1");
        Assert.True(Play.Shown("GamePanel"));
        play.Do("tap Operator_+", "tap Number_4", "wait 3");
        Assert.True(Play.Shown("HomePanel"));
        Assert.False(Play.Shown("GamePanel"));
        Assert.True(PlayerPrefs.HasKey("HTP_Done"));
        // Replaying the tutorial from settings ends back at the settings panel rather than home.
        play.Do("tap SettingsButton", "wait 2", "tap HowToPlayButton", "wait 3");
        Assert.Equal("10", Play.Text("Target"));
        // 4*2+3-1 = 8+3-1 = 10, so this solves the replayed tutorial.
        play.Do("tap Number_4", "tap Operator_*", "tap Number_2", "tap Operator_+", "tap Number_3", "tap Operator_-", "tap Number_1", "wait 3");
        Assert.True(Play.Shown("SettingsPanel"));
    }

    [Fact]
    public void ClassicPuzzleSolvedCountsAndComesBackAfterARestart()
    {
        Play play = new Play();
        // The question file is written before Classic is tapped, so this puzzle is expected to
        // open: 7+3*8-6 = 7+24-6 = 25, matching the target.
        MySerializer.Save(Constants.questionFilePath, new Question("7.0+3.0*8.0-6.0", 25, new[] { 6, 8, 7, 3 }, new[] { 7, 3, 8, 6 }));
        play.Do("tap ClassicButton", "wait 3");
        Assert.Equal("25", Play.Text("Target"));
        // After a solve, the finish panel shows the win text and a count of 1 for both today and
        // total.
        play.Solve();
        Assert.Equal("You got it!", Play.Text("FinishText"));
        Assert.Equal("1", Play.Text("FinishToday"));
        Assert.Equal("1", Play.Text("FinishTotal"));
        play.Do("tap NextButton", "wait 3");
        Question next = QuestionManager.instance.question;
        Assert.NotEqual("7.0+3.0*8.0-6.0", next.equation);
        Assert.False(Play.Shown("GameFinishPanel"));
        // Next must bring a different equation. The first row of numbersHolder must hold its four
        // digits, in any order and all at alpha 1.
        Text[] digits = GameManagerScript.instance.numbersHolder.GetChild(0).GetComponentsInChildren<Text>();
        Assert.Equal(next.questionList.OrderBy(d => d), digits.Select(t => int.Parse(t.text)).OrderBy(d => d));
        Assert.All(digits, t => Assert.Equal(1f, t.color.a));
        // The home total is shown with two digits, so one solved puzzle reads 01.
        Assert.Equal("01", GameManagerScript.instance.totalCountAtHome.GetComponent<Text>().text);
        // A second Play built from the first must reopen the unsolved next puzzle and its target,
        // not the one already solved.
        Play again = new Play(play);
        again.Do("tap ClassicButton", "wait 3");
        Assert.Equal(next.equation, QuestionManager.instance.question.equation);
        Assert.Equal(next.expResult.ToString(), Play.Text("Target"));
    }

    [Fact]
    public void EquationIsEditedByTapsClearAndDrags()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 3");
        // n[0] to n[3] are the puzzle's four digits. They are used below as one-digit numbers, so
        // two tiles side by side read as a two-digit number.
        int[] n = QuestionManager.instance.question.questionList;
        // The player leaves for home after one tap and comes back. After a fresh tap, the result
        // must be just n[0], with no leftover tile.
        play.Do($"tap Number_{n[0]}", "wait 1", "tap MoreButton", "wait 1", "tap MoreHomeButton", "wait 2", "tap ClassicButton", "wait 3", $"tap Number_{n[0]}", "wait 1");
        Assert.Equal(n[0].ToString(), Play.Text("Result"));
        play.Do("tap Operator_(", $"tap Number_{n[1]}", "tap Operator_+", $"tap Number_{n[2]}", "tap Operator_)", "wait 1");
        // No operator is tapped between n[0] and the bracket, yet the expected result multiplies
        // them. With 2, 3, 4 that gives 2*(3+4) = 14.
        Assert.Equal((n[0] * (n[1] + n[2])).ToString(), Play.Text("Result"));
        // Tapping n[0] inside the drop zone takes it out, leaving n[1]+n[2].
        play.Do($"tap Number_{n[0]} in DropZone", "wait 1");
        Assert.Equal((n[1] + n[2]).ToString(), Play.Text("Result"));
        play.Do("tap ClearButton", "wait 1");
        // A short tap on Clear empties the equation, whose result then reads ?.
        Assert.Equal("?", Play.Text("Result"));
        // Holding Clear resets the zone. After three digits in a row, dragging + to x -45 is
        // expected to land between n[1] and n[2], giving n[1] plus the two-digit n[2]n[3]. With 3,
        // 5, 2 that is 3+52 = 55 = 3+10*5+2.
        play.Do("hold ClearButton 1", "wait 2", $"tap Number_{n[1]}", $"tap Number_{n[2]}", $"tap Number_{n[3]}", "wait 1", "drag Operator_+ -45 200", "wait 1");
        Assert.Equal((n[1] + 10 * n[2] + n[3]).ToString(), Play.Text("Result"));
        play.Do("hold ClearButton 1", "wait 2");
        Assert.Equal(0, DropZoneScript.instance.transform.childCount);
        // Tiles dragged into the zone are expected in x order: n[3] at 0 comes before n[0] at 400,
        // read as one number.
        play.Do($"drag Number_{n[3]} 0 200", "wait 1", $"drag Number_{n[0]} 400 200", "wait 1");
        Assert.Equal($"{n[3]}{n[0]}", Play.Text("Result"));
        // Moving n[3] to x 400 puts it after n[0]. Dragging n[0] down to y -800 takes it out of
        // the zone, leaving one tile.
        play.Do($"drag Number_{n[3]} in DropZone 400 200", "wait 1");
        Assert.Equal($"{n[0]}{n[3]}", Play.Text("Result"));
        play.Do($"drag Number_{n[0]} in DropZone 0 -800", "wait 1");
        Assert.Equal($"{n[3]}", Play.Text("Result"));
        Assert.Equal(1, DropZoneScript.instance.transform.childCount);
    }

    [Fact]
    public void HintShowsTheAnswerShapeAndIsKeptForThePuzzle()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 3");
        // The hint button is hidden when a puzzle opens and is tapped only after 11 seconds.
        Assert.False(Play.Shown("HintButton"));
        play.Do("wait 11", "tap HintButton", "wait 3");
        // The hint box gets one cell per character of the answer text. Each cell's first child is
        // active only for non-digits, so operators and brackets show while digits stay hidden.
        string answer = QuestionManager.instance.refindTheString();
        Transform box = GameManagerScript.instance.hintBox;
        Assert.Equal(answer.Length, box.childCount);
        for (int i = 0; i < answer.Length; i++)
            Assert.Equal(!char.IsDigit(answer[i]), box.GetChild(i).GetChild(0).gameObject.activeSelf);
        // Using the hint takes the count from the launch value 5 to 4 and brings up the solution
        // button.
        Assert.Equal("4", GameManagerScript.instance.hintText.text);
        Assert.True(Play.Shown("SolutionButton"));
        // In a Play built from this one, the puzzle's hint cells are back without another hint
        // tap.
        Play again = new Play(play);
        again.Do("tap ClassicButton", "wait 4");
        Assert.Equal(answer.Length, GameManagerScript.instance.hintBox.childCount);
    }

    [Fact]
    public void GivingUpPlaysTheAnswerWithoutScoring()
    {
        Play play = new Play();
        // The 14-second wait lets the hint button appear. The solution button plays the answer, so
        // Result equals the target, yet the losing text is shown.
        play.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 3", "tap SolutionButton", "wait 5");
        Assert.Equal("Better luck next time!", Play.Text("FinishText"));
        Assert.Equal(QuestionManager.instance.question.expResult.ToString(), Play.Text("Result"));
        // Give Up from the More menu also ends without scoring: after two puzzles the total stays
        // 0.
        play.Do("tap NextButton", "wait 3", "tap MoreButton", "wait 1", "tap GiveUpButton", "wait 5");
        Assert.Equal("Better luck next time!", Play.Text("FinishText"));
        Assert.Equal(0, ScoreManager.instance.getTotalScore());
        play.Do("tap NextButton", "wait 3", "tap MoreButton", "wait 1", "tap MoreHomeButton", "wait 2");
        Assert.True(Play.Shown("HomePanel"));
        Assert.False(Play.Shown("GamePanel"));
    }

    [Fact]
    public void BuyingHintsIsUnpaidButAVideoEarnsOne()
    {
        // Seeding Hint as 0 makes the hint tap open the buy panel.
        Play play = new Play(false, ("Hint", 0));
        play.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 2");
        Assert.True(Play.Shown("BuyHintPanel"));
        // The Billing stub fails every purchase and restores nothing, so the hint count stays 0
        // and no INFINITY key is written.
        play.Do("tap Buy10Button", "wait 1", "tap Buy50Button", "wait 1", "tap BuyUnlimitedButton", "wait 1", "tap RestoreButton", "wait 1");
        Assert.Contains("[store] buy hints_10: FAILED", play.Output);
        Assert.Contains("[store] buy hints_unlimited: FAILED", play.Output);
        Assert.Contains("[store] restore: nothing to restore", play.Output);
        Assert.Equal(0, PlayerPrefs.GetInt("Hint"));
        Assert.False(PlayerPrefs.HasKey("INFINITY"));
        // A watched video adds one hint and closes the panel.
        play.Do("tap WatchVideoButton", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
        Assert.False(Play.Shown("BuyHintPanel"));
        // With ADS_NO_FILL set to 1 the video is expected to be refused. finally clears the
        // variable even when an assert fails, so later facts don't see it.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        try
        {
            Play noFill = new Play(false, ("Hint", 0));
            noFill.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 2", "tap WatchVideoButton", "wait 1");
            Assert.Contains("Video is not available", noFill.Output);
            noFill.Do("tap BuyHintCloseButton", "wait 2");
            Assert.False(Play.Shown("BuyHintPanel"));
            Assert.True(Play.Shown("GamePanel"));
        }
        finally { Environment.SetEnvironmentVariable("ADS_NO_FILL", null); }
    }

    [Fact]
    public void TimerModeCountsTargetsUpAndEndsInGameOver()
    {
        Play play = new Play();
        // Timer mode starts at target 1, and each solve raises the target by one.
        play.Do("tap TimerButton", "wait 3");
        Assert.Equal("1", Play.Text("Target"));
        float before = TimerManagerScript.instance.totalTime;
        play.Solve();
        Assert.Equal("2", Play.Text("Target"));
        // The bounds accept a gain of 2 to 7 seconds: up to 7 added for the solve, less up to 5
        // seconds spent while solving.
        Assert.InRange(TimerManagerScript.instance.totalTime, before + 7 - 5, before + 7);
        Question first = QuestionManager.instance.question;
        // Skip is tapped after 10 seconds. It must swap the question object but keep target 2.
        play.Do("wait 10", "tap SkipButton", "wait 2");
        Assert.Equal("2", Play.Text("Target"));
        Assert.NotSame(first, QuestionManager.instance.question);
        float focus = TimerManagerScript.instance.totalTime;
        // The test sleeps 1.1 s of real time, so at least one whole second passes away from focus.
        // The cast truncates, so 1.1 s counts as 1, and the timer must drop by that many seconds,
        // within one.
        DateTime off = DateTime.Now;
        play.Do("focus off");
        System.Threading.Thread.Sleep(1100);
        play.Do("focus on");
        int away = (int)(DateTime.Now - off).TotalSeconds;
        Assert.InRange(TimerManagerScript.instance.totalTime, focus - away - 1, focus - away + 1);
        // 95 more seconds run the clock out. With one target solved, Answer, Best and Average all
        // read 1, and the timer sound is printed.
        play.Do("wait 95");
        Assert.Contains("[sound] Timer", play.Output);
        Assert.Equal("Game Over", Play.Text("GameOverText"));
        Assert.Equal("1", Play.Text("Answer"));
        Assert.Equal("1", Play.Text("Best"));
        Assert.Equal("1.00", Play.Text("Average"));
        play.Do("tap Retry", "wait 3");
        Assert.Equal("1", Play.Text("Target"));
        // Two solves in the retried game beat the earlier best of 1, so Best is expected as 2 with
        // an asterisk.
        play.Solve();
        play.Solve();
        play.Do("wait 100");
        Assert.Equal("2*", Play.Text("Best"));
        // Quitting a timer game from its panel must leave skipShow false.
        play.Do("tap GameOverHomeButton", "wait 2", "tap TimerButton", "wait 3", "tap QuitButton", "wait 2");
        Assert.True(Play.Shown("HomePanel"));
        Assert.False(TimerManagerScript.instance.skipShow);
    }

    [Fact]
    public void TimerModeEndsWithCongratulationAtTarget100()
    {
        // Seeds five earlier timer games with 50 points in total before a run of 100 solves.
        Play play = new Play(false, ("Average", 0), ("TimerGameCount", 5), ("TimerTotalScore", 50));
        play.Do("tap TimerButton", "wait 3");
        // Each target from 1 to 100 must show in turn. Solving 100 ends the game with
        // Congratulation and reports SCORE_100 and the average.
        for (int target = 1; target <= 100; target++)
        {
            Assert.Equal(target.ToString(), Play.Text("Target"));
            play.Solve();
        }
        Assert.Equal("Congratulation", Play.Text("GameOverText"));
        Assert.Equal("100", Play.Text("Answer"));
        Assert.Contains("achievement SCORE_100 = 100%", play.Output);
        Assert.Contains("score AVERAGE = 250", play.Output);
        // A theme pop-up is queued. Retry must not start a game while pop-ups are open, but after
        // four closes it starts again at target 1.
        Assert.Equal("Noether's Caramel Candy", Play.Text("PopUpTitle"));
        play.Do("tap Retry", "wait 3");
        Assert.True(Play.Shown("GameOverPanel"));
        play.Do("tap PopUpCloseButton", "wait 2", "tap PopUpCloseButton", "wait 2", "tap PopUpCloseButton", "wait 2", "tap PopUpCloseButton", "wait 2", "tap Retry", "wait 3");
        Assert.Equal("1", Play.Text("Target"));
    }

    [Fact]
    public void InterstitialAfterEveryThirdClassicGameUnlessAdsAreRemoved()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 4");
        // No interstitial may be printed before the third Next, and one must be printed after it.
        for (int game = 1; game <= 3; game++)
        {
            Assert.DoesNotContain("[ads] interstitial shown", play.Output);
            play.Solve();
            play.Do("tap NextButton", "wait 3");
        }
        Assert.Contains("[ads] interstitial shown", play.Output);
        // Remove Ads goes through the store stub and fails. A Play seeded with AdRemoved 1 instead
        // reports it as bought and never prints the load of that ad unit.
        play.Do("tap MoreButton", "wait 1", "tap MoreHomeButton", "wait 2", "tap SettingsButton", "wait 2", "tap RemoveAdsButton", "wait 1");
        Assert.Contains("[store] buy remove_ads: FAILED", play.Output);
        Play removed = new Play(false, ("AdRemoved", 1));
        removed.Do("tap SettingsButton", "wait 2", "tap RemoveAdsButton", "wait 1");
        Assert.Contains("You've already purchased this.", removed.Output);
        Assert.DoesNotContain("[ads] load ca-app-pub-0000000000000000/0000000000", removed.Output);
    }

    [Fact]
    public void ThemesAreBrowsedLockedBoughtAndApplied()
    {
        // Reaching 25 solves unlocks Thales of Maroon, as the achievements fact shows, so Score 10
        // leaves the 15 in its description.
        Play play = new Play(false, ("Score", 10), ("CRACK_75", 0));
        play.Do("tap ThemeButton", "wait 2");
        Assert.Equal("Classic", Play.Text("ThemeTitle"));
        play.Do("tap Dot1", "wait 1");
        Assert.Equal("Thales of Maroon", Play.Text("ThemeTitle"));
        Assert.Equal("Just 15 more puzzles to solve!", Play.Text("ThemeDescription"));
        // The $0.99 comes from the store stub's product request.
        Assert.Equal("Buy $0.99", Play.Text("ActionText"));
        play.Do("tap Action", "wait 1");
        Assert.Contains("[store] buy theme_1: FAILED", play.Output);
        // The theme after a left swipe is expected to offer Apply instead of a price when CRACK_75
        // is seeded.
        play.Do("swipe left", "wait 1");
        Assert.Equal("Riemann's Pumpkin Salad", Play.Text("ThemeTitle"));
        Assert.Equal("Apply", Play.Text("ActionText"));
        play.Do("tap InfoButton", "wait 1");
        Assert.Equal("Bernhard Riemann", Play.Text("InfoName"));
        play.Do("tap LearnMoreButton", "tap InfoCloseButton", "wait 1");
        // Learn More prints an open-url line for the theme's person, with the space encoded as
        // %20.
        Assert.Contains("[open url] https://en.wikipedia.org/wiki/Bernhard%20Riemann", play.Output);
        play.Do("tap Action", "wait 1");
        Assert.Equal("Riemann's Pumpkin Salad", PlayerPrefs.GetString("Theme"));
        // Closing the theme screen must show the applied theme's Background red channel on the
        // home panel.
        play.Do("tap CloseButton", "wait 2");
        Assert.True(Play.Shown("HomePanel"));
        Color background = ((System.Collections.Generic.Dictionary<string, Color>)ThemeManagerScript.instance.ThemeData["Riemann's Pumpkin Salad"]["ThemeColors"])["Background"];
        Assert.Equal(background.r, Play.Find("HomePanel").GetComponent<Image>().color.r);
    }

    [Fact]
    public void AchievementsUnlockThemesWithQueuedPopUps()
    {
        string today = DateTime.Now.ToString("MM/dd/yyyy");
        // Seeds 24 total solves and 49 for today, dated today in MM/dd/yyyy form. One solve
        // reaches 25 and 50, so the banner asks for 1 more, and then CRACK_25 and TODAY_50 are
        // both reported complete.
        Play play = new Play(false, ("Score", 24), ("TodayScore", 49), ("Date", today));
        play.Do("tap ClassicButton", "wait 3");
        Assert.Equal("Solve 1 more to unlock", Play.Text("BannerText"));
        play.Solve();
        Assert.Contains("achievement CRACK_25 = 100%", play.Output);
        Assert.Contains("achievement TODAY_50 = 100%", play.Output);
        // The two unlocks queue two pop-ups in order. Closing Thales of Maroon shows Lambert's
        // Turquoise Coat, whose Apply sets the theme and closes the pop-up.
        Assert.Equal("Thales of Maroon", Play.Text("PopUpTitle"));
        play.Do("tap PopUpCloseButton", "wait 2");
        Assert.Equal("Lambert's Turquoise Coat", Play.Text("PopUpTitle"));
        play.Do("tap PopUpApplyButton", "wait 2");
        Assert.Equal("Lambert's Turquoise Coat", PlayerPrefs.GetString("Theme"));
        Assert.False(Play.Shown("ThemePopUpPanel"));
        Assert.True(PlayerPrefs.HasKey("CRACK_25"));
    }

    [Fact]
    public void SettingsTurnSoundAndMusicOffAndKeepThem()
    {
        Play play = new Play();
        play.Do("tap SettingsButton", "wait 2", "tap SoundButton", "wait 1", "tap MusicButton", "wait 1");
        Assert.Equal("Sound Off", Play.Text("SoundButtonLabel"));
        Assert.Equal("Music Off", Play.Text("MusicButtonLabel"));
        // Music off is checked as volume 0 on the Background audio source under the sound manager.
        Assert.Equal(0f, SoundManagerScript.instance.transform.FindChild("Background").GetComponent<AudioSource>().volume);
        play.Do("tap ShareAppButton", "tap SettingsCloseButton", "wait 2");
        Assert.Contains("[share] Hey! Now I am playing", play.Output);
        Assert.True(Play.Shown("HomePanel"));
        // A Play built from this one must keep Sound Off, and no tap sound may be printed.
        Play again = new Play(play);
        again.Do("tap SettingsButton", "wait 2");
        Assert.Equal("Sound Off", Play.Text("SoundButtonLabel"));
        Assert.DoesNotContain("[sound] Tap", again.Output);
    }

    [Fact]
    public void LeaderboardAndAchievementsNeedSignIn()
    {
        Play play = new Play(false, ("TimerHighScore", 1000));
        play.Do("tap TimerButton", "wait 100", "tap GameOverHomeButton", "wait 2");
        Assert.Contains("score BEST = 0", play.Output);
        play.Do("tap LeaderboardButton", "wait 1", "tap AchievementsButton", "wait 1");
        // The stub keeps the larger score for each leaderboard, so BEST still shows the seeded
        // 1000 although this game reported 0.
        Assert.Contains("[game services] leaderboards: BEST 1000", play.Output);
        Assert.Contains("[game services] achievements:", play.Output);
        // With GAME_SERVICES_OFFLINE set to 1, every stub sign-in fails. Exactly two failed
        // sign-ins are expected, counted as the Split pieces less one, plus a not-signed-in
        // message.
        Environment.SetEnvironmentVariable("GAME_SERVICES_OFFLINE", "1");
        try
        {
            Play offline = new Play();
            offline.Do("tap LeaderboardButton", "wait 1");
            Assert.Contains("Player is not signed in!", offline.Output);
            Assert.Equal(2, offline.Output.Split("sign-in failed").Length - 1);
        }
        finally { Environment.SetEnvironmentVariable("GAME_SERVICES_OFFLINE", null); }
    }

    [Fact]
    public void SharingSendsCountsScoresAndThePuzzle()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 8", "tap MoreButton", "wait 1", "tap AskYourFriendsButton", "wait 1");
        int[] n = QuestionManager.instance.question.questionList;
        // Ask Your Friends must print the target and the four digits joined with commas.
        Assert.Contains($"Make {QuestionManager.instance.question.expResult} Using {string.Join(",", n)}?", play.Output);
        play.Do("tap MoreCloseButton", "wait 1");
        play.Solve();
        play.Do("tap FinishShareButton", "wait 1");
        Assert.Contains("Hey, I just finished 1 puzzle from", play.Output);
        // The finish share attaches a 1024 by 512 image, whose size the share stub prints.
        Assert.Contains("[image 1024x512]", play.Output);
        play.Do("tap FinishHomeButton", "wait 2", "tap TimerButton", "wait 100", "tap GameOverShareButton", "wait 1");
        // A timer game left to run out shares a score of 0.
        Assert.Contains("Hey, I just scored 0 point from", play.Output);
    }

    [Fact]
    public void TitleLetterDraggedAwayGoesBack()
    {
        Play play = new Play();
        Transform letters = TitleAnimationManagerScript.instance.dropZone;
        // Word joins the letter texts in child order and skips children without
        // TitleButtonDragScript.
        string Word() => string.Concat(letters.Cast<Transform>().Where(t => t.GetComponent<TitleButtonDragScript>()).Select(t => t.GetComponentInChildren<Text>().text));
        // 0.7 s after the drag, N sits at the end of the word; two seconds later it is back in
        // front.
        play.Do("drag Letter_N 400 600", "wait 0.7");
        Assert.Equal("UMBERN", Word());
        play.Do("wait 2");
        Assert.Equal("NUMBER", Word());
    }

    [Fact]
    public void BackKeyClosesTheScreenOnTop()
    {
        Play play = new Play();
        // Escape must close whatever is on top: settings, themes, a classic game and a finished
        // timer game.
        play.Do("tap SettingsButton", "wait 2", "key escape", "wait 2");
        Assert.True(Play.Shown("HomePanel"));
        play.Do("tap ThemeButton", "wait 2", "key escape", "wait 2");
        Assert.False(Play.Shown("ThemePanel"));
        play.Do("tap ClassicButton", "wait 4", "key escape", "wait 2");
        Assert.True(Play.Shown("HomePanel"));
        play.Do("tap TimerButton", "wait 100", "key escape", "wait 2");
        Assert.False(Play.Shown("GameOverPanel"));
        Assert.True(Play.Shown("HomePanel"));
        // On the home screen, escape prints moveTaskToBack instead.
        play.Do("key escape");
        Assert.Contains("moveTaskToBack", play.Output);
    }

    [Fact]
    public void HintCellsFillTheBoxColumns()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 2");
        // The hint box layout and its first cell are both expected at 90 by 90.
        Assert.Equal(new Vector2(90, 90), GameManagerScript.instance.hintBox.GetComponent<AutoGridLayout>().cellSize);
        Assert.Equal(new Vector2(90, 90), ((RectTransform)GameManagerScript.instance.hintBox.GetChild(0)).sizeDelta);
    }

    [Fact]
    public void PngBecomesATextureOfItsSize()
    {
        Play play = new Play();
        string path = Path.Combine(Application.persistentDataPath, "shot.png");
        // A short PNG header written byte by byte. LoadPNG must read a 300 by 200 texture from it,
        // and give null for a file that doesn't exist.
        File.WriteAllBytes(path, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 1, 44, 0, 0, 0, 200, 8, 6, 0, 0, 0 });
        Texture2D texture = ShareManagerScript.instance.LoadPNG(path);
        Assert.Equal((300, 200), (texture.width, texture.height));
        Assert.Null(ShareManagerScript.instance.LoadPNG(path + ".missing"));
    }

    [Fact]
    public void AchievementListIsLoggedAndNextTimerUnlockIsTold()
    {
        Play play = new Play();
        // openAchievement reports TODAY_100 at 100%. The stub then lists it, and the log line ends
        // with the Achievement text TODAY_100 100%.
        AchievementManagerScript.instance.openAchievement("Euler's Old Movie", "TODAY_100");
        AchievementManagerScript.instance.getAchievements();
        Assert.Contains("Successfully loaded achievement list.", play.Output);
        Assert.Contains("]: TODAY_100 100%", play.Output);
        // With a timer best of 30, the next timer unlock is expected as Euclid's Leaf, with its
        // score text.
        PlayerPrefs.SetInt("TimerHighScore", 30);
        AchievementManagerScript.instance.showingAchievementInTimer(out string text, out string theme);
        Assert.Equal(("Score 30 to unlock", "Euclid's Leaf"), (text, theme));
    }
}
