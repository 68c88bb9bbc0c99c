/*
 * Plays a tutorial puzzle on the game panel. howToPlayStart saves the panel it was called from and
 * puts GameManagerScript in tutorial mode with the timer off. It hides the corner buttons, hint
 * box and timer, writes the target and sample numbers onto the four number tiles, and leaves the
 * screen change to TweenTransitions. fullScreenButtonClicked records HTP_Done, fades the game
 * panel out after a one-second pause and then reopens the saved panel, so it relies on
 * howToPlayStart having set fromPanel.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//how to play: a sample puzzle on the game screen; solving it with all four numbers ends it
//and returns to the screen it came from
public class HowToPlayManager : MonoBehaviour
{
    public static HowToPlayManager instance;

    public int currentQuestionAnswer = 10;
    public int[] sampleNumbers = { 1, 2, 3, 4 };

    private Transform fromPanel;

    void Awake()
    {
        // Only the first instance becomes the shared one; later ones leave it as it is.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void howToPlayStart(Transform from)
    {
        fromPanel = from;
        GameManagerScript game = GameManagerScript.instance;
        game.howToPlay = true;
        game.timer = false;
        game.gameDone = false;
        game.staticAnswerAnimationDone = false;
        game.hintButton.SetActive(false);
        game.solutionButton.SetActive(false);
        game.moreButton.SetActive(false);
        game.quitButton.SetActive(false);
        game.skipButton.SetActive(false);
        game.hintBox.gameObject.SetActive(false);
        game.timerText.transform.parent.gameObject.SetActive(false);
        game.staticExpactedAnswer.localPosition = new Vector3(0, -350, 0);
        game.staticExpactedAnswer.GetComponent<Text>().text = currentQuestionAnswer.ToString();
        for (int i = 0; i < 4; i++)
        {
            // GetChild(0) is the Numbers row; each tile is renamed after its value, so with the
            // default sample the names read Number_1 to Number_4.
            Transform button = game.numbersHolder.GetChild(0).GetChild(i);
            button.name = "Number_" + sampleNumbers[i];
            button.GetComponentInChildren<Text>().text = sampleNumbers[i].ToString();
        }
        TweenTransitions.instance.OverLayGameSequence(from);
    }

    public void fullScreenButtonClicked()
    {
        GameManagerScript game = GameManagerScript.instance;
        PlayerPrefs.SetInt("HTP_Done", 1);
        PlayerPrefs.Save();
        CanvasGroup gameGroup = game.gamePanel.GetComponent<CanvasGroup>();
        gameGroup.blocksRaycasts = false;
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(1f);
        seq.Append(gameGroup.DOFade(0, 0.2f));
        seq.AppendCallback(() =>
        {
            game.hideButtonWhenGiveUp();
            game.gamePanel.SetActive(false);
            // Alpha and blocksRaycasts are put back only after the panel is hidden, so the next
            // time it opens it is visible and tappable.
            gameGroup.alpha = 1;
            gameGroup.blocksRaycasts = true;
            fromPanel.gameObject.SetActive(true);
            fromPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            game.howToPlay = false;
        });
    }

    //the text in that colour, as rich text; a colour it had before is replaced
    public string changeTextColor(Color color, string text)
    {
        // Colour tags are stripped first; for example, pure red and "<color=#00FF00>7</color>"
        // give "<color=#FF0000>7</color>", since 1 times 255 is 255, written FF.
        string plain = Regex.Replace(text, "</?color[^>]*>", string.Empty);
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (int)Mathf.Round(color.r * 255), (int)Mathf.Round(color.g * 255), (int)Mathf.Round(color.b * 255), plain);
    }
}
