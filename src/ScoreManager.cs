/*
 * Keeps player statistics in PlayerPrefs keys and shows them on the home and finish-panel labels.
 * Daily figures are keyed by the "MM/dd/yyyy" text of currentDate, which is read once when the
 * component is created, so a session that runs past midnight still counts against its start day. A
 * classic solve goes through updateScore, which raises the total, today and session counts, sends
 * them to the leaderboard manager and refreshes the labels. The timer-mode and streak methods are
 * separate entry points with their own keys.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Manages the incrementing of players score and updating the scoreboard
/// </summary>
public class ScoreManager : MonoBehaviour {
    public static ScoreManager instance;
    public string previousDay;
    /// <summary>
    /// Captured once at field initialisation; every date comparison below uses this value, not the
    /// live clock.
    /// </summary>
    public DateTime currentDate = DateTime.Now;
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {

        // Must run before setScore. On a new day getTodayScore rewrites the "Date" key, which
        // would hide the earlier date that setPrivousDay reads.
        setPrivousDay();

        setScore();

        GameManagerScript.instance.finishPanelTodayCount.GetComponent<Text>().text = getTodayScore().ToString();
        GameManagerScript.instance.finishPanelTotalCount.GetComponent<Text>().text = getTotalScore().ToString();
        
        
    }

    /// <summary>
    /// Called when player guess the right answer
    /// Makes score go up and display it
    /// </summary>
    public void updateScore()
    {

        updateTotalScore();
        // Sent after updateTotalScore has saved the increment, so the leaderboard gets the new
        // total; updateTotalScore also reports the same number under "CRACKED".
        GameCenterManagerScript.instance.updateScoreToLeaderboard(instance.getTotalScore(), "TOTAL");
        updateTodayScore();
        updateSessionCount();
        setScore();
        
    }

    
    /// <summary>
    /// Home labels show "--" for zero and pad single digits, so 7 shows "07" and 12 shows "12". The
    /// finish panel shows plain numbers.
    /// </summary>
    private void setScore()
    {

        int today = getTodayScore();
        int total = getTotalScore();

        string todayText;
        string totalText;
        

        if (total == 0)
        {

            totalText = "--";
        }
        else if (total < 10)
        {

            totalText = "0" + total;
        }
        else
        {

            totalText = total.ToString();
        }





            if (today == 0)
        {

            todayText = "--";
        }
        else if (today < 10)
        {

            todayText = "0" + today;
        }
        else
        {

            todayText = "" + today;
        }


        GameManagerScript.instance.todayCountAtHome.GetComponent<Text>().text = todayText;

        GameManagerScript.instance.totalCountAtHome.GetComponent<Text>().text = totalText;

        GameManagerScript.instance.finishPanelTodayCount.GetComponent<Text>().text = today + "";
        GameManagerScript.instance.finishPanelTotalCount.GetComponent<Text>().text =  total + "";

    }

    public int getTotalScore() {

        int totalScore = 0;

        if (PlayerPrefs.HasKey("Score"))
        {
            return PlayerPrefs.GetInt("Score");
        }

        return totalScore;
    } 

    /// <summary>
    /// Adds one to "Score", starting from 1 when the key is absent, then saves and reports the new
    /// total.
    /// </summary>
    int updateTotalScore()
    {
        int totalScore = 0;

        if (PlayerPrefs.HasKey("Score"))
        {
           
            totalScore = PlayerPrefs.GetInt("Score") + 1;
            PlayerPrefs.SetInt("Score", totalScore);
            PlayerPrefs.Save();          

        }

        else {
            totalScore = 1;
            PlayerPrefs.SetInt("Score", totalScore);
            PlayerPrefs.Save();

        }
        GameCenterManagerScript.instance.updateScoreToLeaderboard(totalScore, "CRACKED");

        return totalScore;
    }



    /// <summary>
    /// Compares the stored date with today and yesterday. An older date restarts ActiveDayCount at
    /// 1 and sets TodayActiveSet to 1. Yesterday sets TodayActiveSet to 0. A missing key sets it to
    /// 0 and leaves previousDay null. This method never writes the stored date itself.
    /// </summary>
    private void setPrivousDay()
    {
        if(PlayerPrefs.HasKey("Date"))
        {

            previousDay = PlayerPrefs.GetString("Date");

           

            if (previousDay != currentDate.ToString("MM/dd/yyyy"))
            {

                if(previousDay!= currentDate.AddDays(-1).ToString("MM/dd/yyyy"))
                {
                    PlayerPrefs.SetInt("ActiveDayCount", 1);
                    PlayerPrefs.SetInt("TodayActiveSet", 1);
                    PlayerPrefs.Save();
                    previousDay = currentDate.ToString("MM/dd/yyyy");
                }else
                {
                    PlayerPrefs.SetInt("TodayActiveSet", 0);
                    PlayerPrefs.Save();
                }

            }
            else if(previousDay == currentDate.AddDays(-1).ToString("MM/dd/yyyy"))
            {
                PlayerPrefs.SetInt("TodayActiveSet", 0);
                PlayerPrefs.Save();
            
            }


        }
        else {
            PlayerPrefs.SetInt("TodayActiveSet", 0);
            PlayerPrefs.Save();
            previousDay = null;
        }
    }

    


    int updateTodayScore() {

        // The count continues only while the stored date is today. A missing key or another date
        // restarts it at 1 and stores today's date. OneDayHighScore is raised when the day's count
        // passes it; a missing OneDayHighScore reads as 0.
        int todaysScore = 0;

        if (PlayerPrefs.HasKey("Date")  && PlayerPrefs.HasKey("TodayScore")  )
        {

            if (PlayerPrefs.GetString("Date") == currentDate.ToString("MM/dd/yyyy")){
                
                 todaysScore = PlayerPrefs.GetInt("TodayScore") + 1;

                PlayerPrefs.SetInt("TodayScore", todaysScore);

                if(PlayerPrefs.GetInt("OneDayHighScore")< todaysScore)
                {
                    PlayerPrefs.SetInt("OneDayHighScore", todaysScore);
                }
                

                PlayerPrefs.Save();

            }
            else
            {
                PlayerPrefs.SetString("Date", currentDate.ToString("MM/dd/yyyy"));
                todaysScore = 1;
                PlayerPrefs.SetInt("TodayScore", todaysScore);
                PlayerPrefs.Save();
            }

        }
        else
        {
            PlayerPrefs.SetString("Date", currentDate.ToString("MM/dd/yyyy"));
            todaysScore = 1;
            PlayerPrefs.SetInt("TodayScore", todaysScore);
            PlayerPrefs.SetInt("OneDayHighScore", todaysScore);
            PlayerPrefs.Save();
        }
        GameCenterManagerScript.instance.updateScoreToLeaderboard(todaysScore, "TODAY_CRACKED");


        return todaysScore;
    }


    public int getTodayScore()
    {
        // This getter also writes. On a missing key or a past date it stores today's date and a
        // zero count, which is how a new day's score starts from 0.
        int todaysScore = 0;
        if (PlayerPrefs.HasKey("Date") && PlayerPrefs.HasKey("TodayScore") && PlayerPrefs.GetString("Date") == currentDate.ToString("MM/dd/yyyy"))
        {
            todaysScore = PlayerPrefs.GetInt("TodayScore");
        }
        else
        {
            PlayerPrefs.SetString("Date", currentDate.ToString("MM/dd/yyyy"));
            todaysScore = 0;
            PlayerPrefs.SetInt("TodayScore", todaysScore);
            PlayerPrefs.Save();
        }

        return todaysScore;
    }


    //Fabric
    private void fabricTimerScoreUpdate(int score)
    {

        // Scores below 5 are not logged, and 5 to 9 use a fixed label. Higher scores fall into
        // buckets of ten, so 23 gives tempCount 2 and "Score 20 to 30".
        if(score<5)
        {
            return;
        }
        int tempCount = score / 10;
        print("Score " + tempCount * 10 + " to " + (tempCount * 10 + 10));
        if (score < 10)
        {
            Fabric.Answers.Answers.LogCustom("Score 5 to 10", null);
        }
        else
        {
            Fabric.Answers.Answers.LogCustom("Score " + tempCount * 10 + " to " + (tempCount * 10 + 10), null);
        }
    }

    public void fabricSessionScoreUpdate(int score)
    {

        if (score < 5)
        {
            return;
        }
        // Uses the same bucketing with a session label, so 47 is logged as "Session Crack 40 to
        // 50".
        int tempCount = score / 10;
        
        if (score < 10)
        {
            
            Fabric.Answers.Answers.LogCustom("Session Crack 5 to 10", null);
        }
        else
        {
            
            Fabric.Answers.Answers.LogCustom("Session Crack " + tempCount * 10 + " to " + (tempCount * 10 + 10), null);
        }
    }

    public void updateSessionCount()
    {
        // Counts updateScore calls across launches, starting at 1 when the key is absent.
        if (PlayerPrefs.HasKey("sessionCount"))
        {
            PlayerPrefs.SetInt("sessionCount", PlayerPrefs.GetInt("sessionCount") + 1);
        
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("sessionCount", 1);

            PlayerPrefs.Save();
        }


    }

    //Time Mode Score
    public int updateTimerGameCount()
    {
        int gameCount = 0;
        if (PlayerPrefs.HasKey("TimerGameCount"))
        {
            gameCount = PlayerPrefs.GetInt("TimerGameCount") + 1;
            PlayerPrefs.SetInt("TimerGameCount", gameCount);

            PlayerPrefs.Save();
        }
        else
        {
            gameCount = 1;
            PlayerPrefs.SetInt("TimerGameCount", gameCount);

            PlayerPrefs.Save();
        }

        return gameCount;

    }


    public int updateTimerTotalScore(int score)
    {
       
        // Adds this run's score to the stored running total and returns the new total. On first
        // use the score itself becomes the total.
        if (PlayerPrefs.HasKey("TimerTotalScore"))
        {
            score = PlayerPrefs.GetInt("TimerTotalScore")+score;
            PlayerPrefs.SetInt("TimerTotalScore", score);

            PlayerPrefs.Save();
        }
        else
        {
            
            PlayerPrefs.SetInt("TimerTotalScore", score);

            PlayerPrefs.Save();
        }

        return score;

    }

    public int getTimerTotalScore()
    {
        return PlayerPrefs.GetInt("TimerTotalScore");
    }

    public bool updateTimerHighScore(int score)
    {
        // Logs the score bucket, then stores the score if it beats the best. Returns true only
        // when an existing record is beaten, so the very first stored score returns false.
        fabricTimerScoreUpdate(score);
        bool isNewHighScore=false;
        if (PlayerPrefs.HasKey("TimerHighScore"))
        {
            if (PlayerPrefs.GetInt("TimerHighScore")<score)
            {
                isNewHighScore = true;
                PlayerPrefs.SetInt("TimerHighScore", score);
                PlayerPrefs.Save();
               
            }

        }
        else
        {
            PlayerPrefs.SetInt("TimerHighScore", score);
            PlayerPrefs.Save();

        }

        return isNewHighScore;
    }

    public int getTimerHighScore()
    {
        return PlayerPrefs.GetInt("TimerHighScore");
    }

    public int getTimerGameCount()
    {
        return PlayerPrefs.GetInt("TimerGameCount");
    }

    //Streak Count
    public int updateStreakCountWithWin()
    {
        // Adds one to the current streak and raises Streak_highScore when the streak passes it.
        // With no streak key, both start at 1.
        int gameCount = 0;
        if (PlayerPrefs.HasKey("Streak"))
        {
            gameCount = PlayerPrefs.GetInt("Streak") + 1;
            PlayerPrefs.SetInt("Streak", gameCount);
            if (PlayerPrefs.GetInt("Streak_highScore")< gameCount)
            {
                PlayerPrefs.SetInt("Streak_highScore", gameCount);
            }
           
        }
        else
        {
            gameCount = 1;
            PlayerPrefs.SetInt("Streak", gameCount);
            PlayerPrefs.SetInt("Streak_highScore", gameCount);
            PlayerPrefs.Save();
        }

        return gameCount;
    }
    public void updateStreakCountWithLoss()
    {
        // A loss zeroes the current streak but keeps the best one, creating it as 0 if it is
        // absent.
        PlayerPrefs.SetInt("Streak", 0);
        if(!PlayerPrefs.HasKey("Streak_highScore"))
        {
            PlayerPrefs.SetInt("Streak_highScore", 0);
        }
        PlayerPrefs.Save();
    }

    public int getStreakCount()
    {
        // Returns the best streak from Streak_highScore, not the current one, and 0 when it was
        // never set.
        int streakCount = 0;
        if (PlayerPrefs.HasKey("Streak_highScore"))
        {
            streakCount = PlayerPrefs.GetInt("Streak_highScore");
        }

        return streakCount;
    }

    public int getActiveDayCount()
    {
        // setPrivousDay sets this to 1 when the stored date is older than yesterday; it reads 0 if
        // it was never written.
        if(PlayerPrefs.HasKey("ActiveDayCount"))
        {
            return PlayerPrefs.GetInt("ActiveDayCount");
        }

        return 0;
    }

}
