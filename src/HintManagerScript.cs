/*
 * Tracks the player's hint count in PlayerPrefs under "Hint", where the presence of an "INFINITY"
 * key turns off counting, and shows that count on the game manager's hint button. Spending a hint
 * lowers the count, sets a stored per-question "HintUsed" flag, lays out tiles built from the
 * question manager's refined string, and animates from the hint button to the solution button.
 * hintCheck rebuilds the tiles when the flag is already set. clearHint destroys them, resets both
 * flags and hides the solution button.
 */
using UnityEngine;
using UnityEngine.UI;
using Fabric.Answers;

//hint button is used by the player to give him a hint so that he can solve the puzzel.
//in order to enable the solution button in the game he has to use the hint.
//if he doesnt use the hint he cannot view solution

public class HintManagerScript : MonoBehaviour
{
    /// <summary>
    /// Awake sets this only when it is still null, so the first instance to wake is the one kept.
    /// </summary>
    public static HintManagerScript instants;

    private void Awake()
    {
        if (instants == null)
        {
            instants = this;
        }
    }

    void Start()
    {
        UpdateHintCountText();
    }

    public void hintCheck()
    {
        // The flag is kept in PlayerPrefs, so a hint spent earlier is shown again here without
        // taking another from the count.
        if (getHintUsedCurrentQuestion())
        {
            setHint();
        }
    }

    public void HintUsed()
    {
        Answers.LogCustom("HintUsed", null);
        // When the INFINITY key exists the count is never touched, and only the flag, tiles and
        // animation follow.
        if (!PlayerPrefs.HasKey("INFINITY"))
        {
            // This is not gated by isHintAvailable, and at zero the count simply stays at zero.
            UpdateHintCount(false);
            UpdateHintCountText();
        }
        setHintUsedCurrentQuestion(true);
        setHint();
        TweenAnimations.instance.HintToSolutionAnimation(GameManagerScript.instance.hintButton.transform,GameManagerScript.instance.solutionButton.transform);

    }

    public void UpdateHintCountText()
    {
        if (PlayerPrefs.HasKey("INFINITY"))
        {
            // These are the same two child toggles that purchaseInfitity applies.
            GameManagerScript.instance.hintButton.transform.GetChild(0).gameObject.SetActive(true);
            GameManagerScript.instance.hintButton.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            // On the first run this call also seeds the stored count with 5.
            var tempHintCount = GetHintCount();
            if (tempHintCount > 0)
            {
                GameManagerScript.instance.hintText.text = tempHintCount.ToString();
            }
            else
            {
                // A count of zero or less shows "+" in place of a number.
                GameManagerScript.instance.hintText.text = "+";
            }
        }
    }
    public bool isHintAvailable()
    {
        // A missing "Hint" key reads as unavailable, even though GetHintCount would seed it with
        // 5.
        return (PlayerPrefs.HasKey("INFINITY") || (PlayerPrefs.HasKey("Hint") && PlayerPrefs.GetInt("Hint") > 0));
    }

    public void setHintUsedCurrentQuestion(bool isUsed)
    {
        if (isUsed)
        {
            PlayerPrefs.SetInt("HintUsed",1);
        }
        else
        {
            PlayerPrefs.SetInt("HintUsed",0);
        }
        PlayerPrefs.Save();
    }

    public bool getHintUsedCurrentQuestion()
    {
        //0 will be false
        if (PlayerPrefs.HasKey("HintUsed"))
        {
            // Any stored value other than 1 reads as not used.
            return (PlayerPrefs.GetInt("HintUsed")==1?true:false);
        }
        return false;
    }

    public void purchaseInfitity()
    {
        GameManagerScript.instance.hintButton.transform.GetChild(0).gameObject.SetActive(true);
        GameManagerScript.instance.hintButton.transform.GetChild(1).gameObject.SetActive(false);
        // Only the key's presence is ever checked, so the stored 0 carries no meaning.
        PlayerPrefs.SetInt("INFINITY",0);
        PlayerPrefs.Save();
    }

    //its a simple hack where we create buttons to display
    private void setHint()
    {
        GameManagerScript.instance.hintUsed = true;
        // Each character found in this set becomes an operator tile, and every other character
        // becomes a number tile.
        var operator_str = "*+-/)(";
        var sanitised_string = QuestionManager.instance.refindTheString();
        for (int i = 0; i < sanitised_string.Length; i++)
        {
            var myChar = sanitised_string[i].ToString(); 
            GameObject temp = Instantiate(GameManagerScript.instance.hintPrefab);
            if (operator_str.Contains(myChar))
            {
                temp.GetComponentInChildren<Text>().text = myChar;
                temp.GetComponentInChildren<Text>().color=ThemeManagerScript.instance.currentTheme["Text"];
                temp.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
                temp.tag = "ButtonOprator";
            }
            else
            {
                var newColor = ThemeManagerScript.instance.currentTheme["ButtonNumber"];
                // Takes the theme's RGB but keeps the prefab's own alpha.
                newColor.a = temp.GetComponent<Image>().color.a;
                temp.GetComponent<Image>().color = newColor;
                // Number tiles hide their first child, while operator tiles show their character
                // in text.
                temp.transform.GetChild(0).gameObject.SetActive(false);
                temp.tag = "ButtonNumber";
            }
            temp.transform.SetParent(GameManagerScript.instance.hintBox);
        }
        TweenAnimations.instance.HintShowAnim();
    }

    public void clearHint()
    {
        // If no hint is showing, nothing changes, including the solution button.
        if (GameManagerScript.instance.hintUsed)
        {
            GameManagerScript.instance.solutionButton.gameObject.SetActive(false);
            GameManagerScript.instance.hintUsed = false;
            setHintUsedCurrentQuestion(false);
            foreach (Transform child in GameManagerScript.instance.hintBox.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    public void HintEarned()
    {
        UpdateHintCount(true);
    }

    public void BuyHint(int count)
    {
        HintPurchaseUpdate(count);
        UpdateHintCountText();
    }

    //mainly used to increment or decrement the hint count
    private int UpdateHintCount(bool isEarned)
    {
        //true depicts if the hint is earned
        if (PlayerPrefs.HasKey("Hint"))
        {
            var tempHintCount = PlayerPrefs.GetInt("Hint");
            //increment if the hint is earned
            if (isEarned)
            {
                // For example, 3 becomes 4 when earned and 2 when spent, while a spent hint at 0
                // stays 0.
                tempHintCount += 1;
            }
            //decrement if the hint is used
            else if (tempHintCount != 0)
            {
                tempHintCount -= 1;
            }
            PlayerPrefs.SetInt("Hint", tempHintCount);
            PlayerPrefs.Save();
            UpdateHintCountText();
            return tempHintCount;
        }
        // Without the key nothing is stored, so earned hints are lost until GetHintCount creates
        // it.
        return 0;
    }

    private int HintPurchaseUpdate(int count)
    {
        // Purchases are likewise dropped if the key does not exist yet, and the "Purchase" marker
        // is set only on this path.
        if (PlayerPrefs.HasKey("Hint"))
        {
            var tempHintCount = PlayerPrefs.GetInt("Hint");
            tempHintCount += count;
            PlayerPrefs.SetInt("Hint", tempHintCount);
            PlayerPrefs.SetInt("Purchase", 1);
            PlayerPrefs.Save();
            return tempHintCount;
        }
        return 0;
    }

    //responisble for present the hints for the user creates the hint.
    private int GetHintCount()
    {
        if (PlayerPrefs.HasKey("Hint"))
        {
            return PlayerPrefs.GetInt("Hint");
        }
        else
        {
            // Five is the starting allowance written on first access.
            var startValue = 5;
            PlayerPrefs.SetInt("Hint", startValue);
            PlayerPrefs.Save();
            return startValue;
        }
    }

    private bool AlreadyPurchased()
    {
        // True once HintPurchaseUpdate has written the "Purchase" key.
        return PlayerPrefs.HasKey("Purchase");
    }
}
