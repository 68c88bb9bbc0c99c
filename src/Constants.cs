/*
 * Holds shared compile-time tuning values: hint count, animation speed, drop zone item limit and
 * size bounds, timer lengths and ad unit IDs.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public const int PROVIDING_HINT_COUNT = 5;
    public const float moveAnimationSpeed = 15f;
    public const string REWARD_VIDEO_ID_ANDROID = "YOUR_REWARD_VIDEO_AD_UNIT_ID";

    public const string INTERSTITIAL_AD_ID_ANDROID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public const int dropzoneChildLimit = 15;

    public const int maxChildWidth = 90;
    public const int maxChildHeight = 130;

    public const float totalTime = 90f;
    public const float titleResetTime = 0.5f;
    public const float addingTime = 7f;
    public const float HintTimerSec=10f;
    public const float bumpTimerSec = 2f;
    public const float bannerTimerSec = 3f;

    /// <summary>
    /// Unlike the constants, this is a static field, built once when the class is initialised by
    /// joining the persistent data folder with the file name.
    /// </summary>
    public static string questionFilePath = Application.persistentDataPath + "/Question.dat";


}
