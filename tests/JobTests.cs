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
        Play play = new Play(firstLaunch: true);
        Assert.Equal("--", GameManagerScript.instance.todayCountAtHome.GetComponent<Text>().text);
        Assert.Equal("5", GameManagerScript.instance.hintText.text);
        Assert.Contains("score BEST = 0", play.Output);
        Assert.Contains("score TOTAL = 0", play.Output);
        Assert.Contains("[ads] load", play.Output);
        play.Do("wait 3");
        Assert.Equal("10", Play.Text("Target"));
    }

    [Fact]
    public void HowToPlayEndsWhenSolvedWithAllFourNumbers()
    {
        Play play = new Play(firstLaunch: true);
        play.Do("wait 3", "key escape", "tap Number_1", "tap Operator_+", "tap Number_2", "tap Operator_+", "tap Number_3", "wait 1");
        Assert.True(Play.Shown("GamePanel"));
        play.Do("tap Operator_+", "tap Number_4", "wait 3");
        Assert.True(Play.Shown("HomePanel"));
        Assert.False(Play.Shown("GamePanel"));
        Assert.True(PlayerPrefs.HasKey("HTP_Done"));
        play.Do("tap SettingsButton", "wait 2", "tap HowToPlayButton", "wait 3");
        Assert.Equal("10", Play.Text("Target"));
        play.Do("tap Number_4", "tap Operator_*", "tap Number_2", "tap Operator_+", "tap Number_3", "tap Operator_-", "tap Number_1", "wait 3");
        Assert.True(Play.Shown("SettingsPanel"));
    }

    [Fact]
    public void ClassicPuzzleSolvedCountsAndComesBackAfterARestart()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 3");
        string target = Play.Text("Target");
        string equation = QuestionManager.instance.question.equation;
        Play again = new Play(play);
        again.Do("tap ClassicButton", "wait 3");
        Assert.Equal(equation, QuestionManager.instance.question.equation);
        Assert.Equal(target, Play.Text("Target"));
        again.Solve();
        Assert.Equal("You got it!", Play.Text("FinishText"));
        Assert.Equal("1", Play.Text("FinishToday"));
        Assert.Equal("1", Play.Text("FinishTotal"));
        again.Do("tap NextButton", "wait 3");
        Assert.NotEqual(equation, QuestionManager.instance.question.equation);
        Assert.False(Play.Shown("GameFinishPanel"));
        Assert.Equal("01", GameManagerScript.instance.totalCountAtHome.GetComponent<Text>().text);
    }

    [Fact]
    public void EquationIsEditedByTapsClearAndDrags()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 3");
        int[] n = QuestionManager.instance.question.questionList;
        play.Do($"tap Number_{n[0]}", "tap Operator_(", $"tap Number_{n[1]}", "tap Operator_+", $"tap Number_{n[2]}", "tap Operator_)", "wait 1");
        Assert.Equal((n[0] * (n[1] + n[2])).ToString(), Play.Text("Result"));
        play.Do($"tap Number_{n[0]} in DropZone", "wait 1");
        Assert.Equal((n[1] + n[2]).ToString(), Play.Text("Result"));
        play.Do("tap ClearButton", "wait 1");
        Assert.Equal("?", Play.Text("Result"));
        play.Do("hold ClearButton 1", "wait 2");
        Assert.Equal(0, DropZoneScript.instance.transform.childCount);
        play.Do($"drag Number_{n[3]} 0 200", "wait 1", $"drag Number_{n[0]} 400 200", "wait 1");
        Assert.Equal($"{n[3]}{n[0]}", Play.Text("Result"));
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
        Assert.False(Play.Shown("HintButton"));
        play.Do("wait 11", "tap HintButton", "wait 3");
        string answer = QuestionManager.instance.refindTheString();
        Transform box = GameManagerScript.instance.hintBox;
        Assert.Equal(answer.Length, box.childCount);
        for (int i = 0; i < answer.Length; i++)
            Assert.Equal(!char.IsDigit(answer[i]), box.GetChild(i).GetChild(0).gameObject.activeSelf);
        Assert.Equal("4", GameManagerScript.instance.hintText.text);
        Assert.True(Play.Shown("SolutionButton"));
        Play again = new Play(play);
        again.Do("tap ClassicButton", "wait 4");
        Assert.Equal(answer.Length, GameManagerScript.instance.hintBox.childCount);
    }

    [Fact]
    public void GivingUpPlaysTheAnswerWithoutScoring()
    {
        Play play = new Play();
        play.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 3", "tap SolutionButton", "wait 5");
        Assert.Equal("Better luck next time!", Play.Text("FinishText"));
        Assert.Equal(QuestionManager.instance.question.expResult.ToString(), Play.Text("Result"));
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
        Play play = new Play(false, ("Hint", 0));
        play.Do("tap ClassicButton", "wait 14", "tap HintButton", "wait 2");
        Assert.True(Play.Shown("BuyHintPanel"));
        play.Do("tap Buy10Button", "wait 1", "tap Buy50Button", "wait 1", "tap BuyUnlimitedButton", "wait 1", "tap RestoreButton", "wait 1");
        Assert.Contains("[store] buy hints_10: FAILED", play.Output);
        Assert.Contains("[store] buy hints_unlimited: FAILED", play.Output);
        Assert.Contains("[store] restore: nothing to restore", play.Output);
        Assert.Equal(0, PlayerPrefs.GetInt("Hint"));
        Assert.False(PlayerPrefs.HasKey("INFINITY"));
        play.Do("tap WatchVideoButton", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
        Assert.False(Play.Shown("BuyHintPanel"));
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
}
