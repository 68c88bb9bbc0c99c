/*
 * Connects the game to the platform game service through the VoxelBusters native plugin, signing
 * the local user in at Start. Once sign-in succeeds, it pushes best, total and average scores from
 * ScoreManager to their leaderboards. The achievement and leaderboard buttons check sign-in first.
 * When the user is not signed in, they show an alert and start sign-in again instead of opening
 * the UI. Score reports are fire-and-forget, and their results are only logged.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class GameCenterManagerScript : MonoBehaviour
{

    #region NonProjectScripts

    /// <summary>
    /// Holds the first instance that wakes; later ones do not replace it.
    /// </summary>
    public static GameCenterManagerScript instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        Debug.Log("start called");
        authenticateUser();

    }
    // Authenticates local user
    public void authenticateUser()
    {
        Debug.Log("Sign-In Started");
        // The callback runs when sign-in finishes, and scores are reported only on success, so no
        // report is sent for a signed-out user.
        NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
        {
            if (_success)
            {
                updateScoreToLeaderboard(ScoreManager.instance.getTimerHighScore(), "BEST");
                updateScoreToLeaderboard(ScoreManager.instance.getTotalScore(), "TOTAL");
                // The average is reported only when an Average key already exists in PlayerPrefs.
                if(PlayerPrefs.HasKey("Average"))
                {
                    print("Average is Updated");
                    // Float division keeps the fraction before it is scaled by ten and truncated:
                    // a timer total of 95 over 4 games gives 23.75, which becomes 237.
                    long score = (long)(((float)ScoreManager.instance.getTimerTotalScore() / ScoreManager.instance.getTimerGameCount()) * 10);
                    updateScoreToLeaderboard(score, "AVERAGE");
                }

                Debug.Log("Sign-In Successfully");
                Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser.ToString());
            }
            else
            {
                Debug.Log("Sign-In Failed with error " + _error);
            }
        });
    }

    #endregion



    #region GCButtons

    public void showAchievemnetUI()
    {        
        if (isAuthenticated())
        {
            NPBinding.GameServices.ShowAchievementsUI((string error) =>
            {
                print(error);
            });
        }
        else
        {
            // Along with the alert, sign-in is retried right away, so a later tap can open the UI
            // once that succeeds.
            NPBinding.UI.ShowAlertDialogWithSingleButton("Games Services Unavailable", "Player is not signed in!", "Done", (string _buttonPressed) =>
            {
                Debug.Log("Alert dialog closed");
            });
            authenticateUser();
        }
    }

    public void showGameCenter()
    {
        if (isAuthenticated())
        {
            // The result callback ignores any error and only prints done.
            NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(null, eLeaderboardTimeScope.ALL_TIME, (string error) =>
            {
                print("done");
            });
        }
        else
        {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Games Services Unavailable", "Player is not signed in!", "Done", (string _buttonPressed) =>
            {
                Debug.Log("Alert dialog closed");
            });
            authenticateUser();
        }
    }

    public bool isAuthenticated()
    {
            return NPBinding.GameServices.LocalUser.IsAuthenticated;
    }

    #endregion

    #region updateValueToLeaderBoard

    /// <summary>
    /// Both overloads report the same way and differ only in the score's type; the outcome is only
    /// printed, and a failed report is not retried.
    /// </summary>
    public void updateScoreToLeaderboard(int score, string leaderBoardId)
    {
        NPBinding.GameServices.ReportScoreWithGlobalID(leaderBoardId, score, (bool success, string error) => 
        {
            if (success)
            {
                print(string.Format("Request to report score to leaderboard with GID= {0} finished successfully.", leaderBoardId));
                print(string.Format("New score= {0}.", score));
            }
            else
            {
                print(string.Format("Request to report score to leaderboard with GID= {0} failed.", leaderBoardId));                
            }
        });
    }

    /// <summary>
    /// Takes the scaled average, which is computed as a long.
    /// </summary>
    public void updateScoreToLeaderboard(long score, string leaderBoardId)
    {
        NPBinding.GameServices.ReportScoreWithGlobalID(leaderBoardId, score, (bool success, string error) =>
        {
            if (success)
            {
                print(string.Format("Request to report score to leaderboard with GID= {0} finished successfully.", leaderBoardId));
                print(string.Format("New score= {0}.", score));
            }
            else
            {
                print(string.Format("Request to report score to leaderboard with GID= {0} failed.", leaderBoardId));
            }
        });
    }
    #endregion

}
