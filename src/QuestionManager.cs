/*
 * Runs one puzzle round. It picks or loads a question, puts its four numbers on the buttons,
 * builds an arithmetic string from the tiles in the drop zone, evaluates it with NCalc and checks
 * it against the target. In timer mode it keeps one question generated ahead in nextQuestion, and
 * each solve swaps that question in and starts generating the next. In classic mode one question
 * is saved to a file and loaded back from it. UpdateEquationText resets usednumbersCount and the
 * generate methods raise it, so a win needs both the target value and all four numbers. A win
 * hands off to ResultFound, which sets gameDone.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System;
using DG.Tweening;

public class QuestionManager : MonoBehaviour
{
    public Question question;
    public QuestionGenerator questionGenerator;
  
    /// <summary>
    /// Holds the last expression built from the drop zone, with underscores removed, so the same
    /// text is evaluated and passed to ResultFound.
    /// </summary>
    private string equationString;
    

    private string finalAnswer;

    /// <summary>
    /// Counts the number tiles seen while building the current equation. It is reset at the start
    /// of UpdateEquationText and compared with 4 to tell a full solution from a partial one.
    /// </summary>
    int usednumbersCount;
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static QuestionManager instance;

    /// <summary>
    /// Holds the prefetched timer-mode question, which CreateNewQuestion reads and then clears.
    /// </summary>
    public Question nextQuestion;
    /// <summary>
    /// In timer mode this runs one ahead of the question on screen. It is 1 while question 1 is
    /// being prefetched, and after the first CreateNewQuestion it is 2 while question 1 is shown.
    /// </summary>
    public int timerQuestioncount;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // A QuestionGenerator is expected on the same GameObject, because Start uses it straight
        // away.
        questionGenerator = GetComponent<QuestionGenerator>();
    }


    private void Start()
    {
       // Starts prefetching the first timer question at launch, whatever the mode.
       resetTimerQuestion();
    }

    public void CreateNewQuestion()
    {
        // Timer mode reads nextQuestion's fields without a null check, so the prefetch must have
        // filled it before this call.
        if (GameManagerScript.instance.timer)
        {
            // A fresh Question is built from nextQuestion's fields, so clearing nextQuestion on
            // the next line does not lose the current question.
            question = new Question(nextQuestion.equation, nextQuestion.expResult, nextQuestion.questionList,nextQuestion.orderedQuestionList);
            nextQuestion = null;


            // The count goes up before generating, so the coroutine builds question number count
            // while count - 1 is on screen. createNewQuestionForSkip and ResultFound depend on
            // this offset.
            timerQuestioncount++;
            print(timerQuestioncount);
            resetAllInTimerMode();
            StartCoroutine(instance.questionGenerator.createTimerQuestion(timerQuestioncount));
            GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            // Classic mode reuses the saved question while the file exists. A question is
            // generated and written only when there is no file.
            if (File.Exists(Constants.questionFilePath))
            {
                question = MySerializer.Load<Question>(Constants.questionFilePath);
               
            }
            else
            {
                question = questionGenerator.CreateQuestion();
                MySerializer.Save<Question>(Constants.questionFilePath, question);
            }

            ResetAllValues();
        }
    }

    public void createNewQuestionForSkip()
    {      
        // Regenerates at the level of the question currently shown, which is timerQuestioncount -
        // 1. Passing true makes every button animate.
        question = questionGenerator.createTimerQuestionForSkip(timerQuestioncount-1);
        resetAllInTimerMode(true);
     
    }

    public void UpdateEquationText(bool animation , string equation="")
    {
        
        // Cancels any pending missing-number bump before the new equation is checked.
        if (TimerManagerScript.instance.missingNumberbump)
        {
            TimerManagerScript.instance.missingNumberbump = false;
        }
        
        // Once the round is finished, the display is frozen and no more results are checked.
        if(GameManagerScript.instance.gameDone)
        {
            return;
        }



        equationString = string.Empty;

        usednumbersCount = 0;

        float result = 0.0f;


        // An explicit equation takes priority over the drop zone. In that case usednumbersCount
        // stays 0, so that input can only start the bump timer and never win.
        if (equation!=string.Empty)
        {
            
            equationString = equation;
        }
        else if(animation)
        {

            // The animation variant also reads a tile that is being dragged over a placeholder.
            equationString = generateEquationWhileAnimation();
        }
        else{
      
             equationString = generateEquation();

        }

        // When nothing is placed, the answer display is cleared and no evaluation runs.
        if (equationString.Length == 0)
        {

            TweenAnimations.instance.numberChangeAnimation(GameManagerScript.instance.equationAnswer.parent, string.Empty);
            return;
        }
        print(equationString);
        equationString = equationString.Replace("_", string.Empty);
        
        NCalc.Expression e = new NCalc.Expression(equationString);
        // A syntactically incomplete string such as "3+" shows "?" instead of a value.
        if (e.HasErrors())
        {
            finalAnswer = "?";
        }
        else {

            result = (float)Convert.ToDouble(e.Evaluate());
            // Rounds to two decimals before comparing. For example, 2.456 becomes 245.6, rounds to
            // 246, then becomes 2.46. The equality tests below use this rounded float.
            result = Mathf.Round(result * 100.0f) / 100.0f;
            finalAnswer = result.ToString();


            // Tutorial mode compares against the tutorial's answer instead of the question.
            // Reaching it with all four numbers ends the tutorial step; reaching it with fewer
            // numbers starts the bump timer.
            if (GameManagerScript.instance.howToPlay)
            {

                if (result == HowToPlayManager.instance.currentQuestionAnswer && usednumbersCount== 4)
                {
                    GameManagerScript.instance.gameDone = true;
                    HowToPlayManager.instance.fullScreenButtonClicked();
                }
                else if (result == HowToPlayManager.instance.currentQuestionAnswer)
                {

                    TimerManagerScript.instance.startBumpTimer();

                }

            }
            else
            {


                // The target value with all four numbers used counts as a solve. The right value
                // with fewer numbers only starts the bump timer.
                if (result == question.expResult && usednumbersCount == 4)
                {
                    print("Load Next question");
                    StartCoroutine(ResultFound(equationString));
                }
                else if (result == question.expResult)
                {

                    TimerManagerScript.instance.startBumpTimer();

                }

            }
        }
        

        
        // Runs for both a numeric result and "?".
        TweenAnimations.instance.numberChangeAnimation(GameManagerScript.instance.equationAnswer.parent, finalAnswer);

    }

    /// <summary>
    /// Blocks panel input, plays the wrong sound and shakes every button tagged ButtonNumber under
    /// the first child of numbersHolder, then unblocks input.
    /// </summary>
    public void numberBumpChek()
    {
        GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        SoundManagerScript.instance.playWrongSound();
        Transform numberHolder = GameManagerScript.instance.numbersHolder.GetChild(0);
        for (int i = 0; i < numberHolder.childCount; i++)
        {
            Transform target = numberHolder.GetChild(i);
            if (target.tag == "ButtonNumber")
            {
                TweenAnimations.instance.shake(target);
            }
        }
        GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    /// <summary>
    /// Sets the counter to 1 and starts generating question 1 into nextQuestion; CreateNewQuestion
    /// later moves it to the screen.
    /// </summary>
    public void resetTimerQuestion()
    {
        timerQuestioncount = 0;
        timerQuestioncount++;
        StartCoroutine(questionGenerator.createTimerQuestion(timerQuestioncount));

    }


    /// <summary>
    /// Puts the current timer question on screen. An expected result of 1 is treated as the first
    /// question: the target text is set directly and the buttons change without animation unless
    /// skip is true. Any other target animates to the center, shakes each button and plays the
    /// wrong sound. The loop assumes four buttons and at least four entries in questionList.
    /// </summary>
    void resetAllInTimerMode(bool skip=false)
    {
        
        bool notFirstQuestion = question.expResult != 1;

        if (notFirstQuestion)
        {
            TweenAnimations.instance.moveToCenter((int)question.expResult);
        }
        else
        {

            GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text= question.expResult.ToString();
        }
        TimerManagerScript.instance.questionTimeUpdate();
        for (int i = 0; i < 4; i++)
        {
            Transform activeButton = GameManagerScript.instance.numbersHolder.GetChild(0).GetChild(i);
            activeButton.name = "Number_" + question.questionList[i];
            Text activeText = activeButton.GetComponentInChildren<Text>();
            
            if(notFirstQuestion || skip)
            {
                TweenAnimations.instance.shake(activeButton.transform);
                TweenAnimations.instance.numberChangeOnSet(activeText, question.questionList[i]);
            }
            else
            {
                activeText.text = question.questionList[i].ToString();

            }
            
        }
        
       if(question.expResult!=1)
        {
            SoundManagerScript.instance.playWrongSound();
        }

    }

    //called when new question is created.. coming from create New Question
    private void ResetAllValues()
    {
        // Classic-mode display: sets the target text and the shuffled numbers, and hides the skip
        // button.
        GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text = question.expResult.ToString();

        SetNumbers(question.questionList);

        GameManagerScript.instance.skipButton.SetActive(false);

    }


    private void SetNumbers(int[] list)
    {

        // The shuffle works in place, so question.questionList itself is reordered, not just the
        // buttons.
        list = ShuffleArray<int>(list);
        for (int i = 0; i < 4; i++)
        {

            Transform activeButton = GameManagerScript.instance.numbersHolder.GetChild(0).GetChild(i);
            // Button names are "Number_" plus the value; generateEquationWhileAnimation strips
            // those seven characters with Substring(7).
            activeButton.name = "Number_" + list[i];
            Text activeText = activeButton.GetComponentInChildren<Text>();
            activeText.text = list[i].ToString();
        }
    }

    /// <summary>
    /// Strips ".0", then drops any parentheses that enclose no operator and keeps those that do.
    /// For example, "(3.0+4.0)*(2.0)" becomes "(3+4)*(2)" after the replace, then "(3+4)*2".
    /// </summary>
    public string refindTheString()
    {
        string s = question.equation.Replace(".0", string.Empty);
        string operatorsList = "*/+-";
        string final = string.Empty;
        string temp = string.Empty;
        bool collecting = false;
        bool haveOperator = false;
        for (int i = 0; i < s.Length; i++)
        {
            // The closing check runs before the collecting branch, so the ")" never enters temp.
            // The group is written with parentheses only if temp held an operator.
            if (s[i] + string.Empty == ")" && collecting)
            {

                collecting = false;
                if (haveOperator)
                {

                    final = final + "(" + temp + ")";
                }
                else
                {

                    final += temp;
                }

                haveOperator = false;
                temp = string.Empty;
            }
            if (collecting)
            {

                if (operatorsList.Contains(s[i] + string.Empty)) {
                    haveOperator = true;
                }
                temp += s[i];

            }


            // An opening parenthesis starts collecting and is not copied. Other characters outside
            // a group are copied as they are, except ")".
            if (s[i] + string.Empty == "(" && !collecting)
            {

                collecting = true;

            }
            else if (s[i] + string.Empty != ")" && !collecting)
            {
                final += s[i];


            }

        }

        return final;

    }

    /// <summary>
    /// Builds the expression while a tile may be in motion. A placeholder tagged
    /// "currentPlaceholder" whose drag is active stands in for the dragged tile, and that tile
    /// becomes previousTransform for the multiplication checks. Empty placeholders get the resize
    /// animation.
    /// </summary>
    private string generateEquationWhileAnimation()
    {
        string equationToString = string.Empty;
        Transform previousTransform = null;

        for (int i = 0; i < DropZoneScript.instance.transform.childCount; i++)
        {
            Transform currentTransform = DropZoneScript.instance.transform.GetChild(i);

            PlaceholderAnimaitonHandler placeholderHandler = null;

            if (currentTransform.tag == "currentPlaceholder")
            {
                placeholderHandler = currentTransform.GetComponent<PlaceholderAnimaitonHandler>();
            }

            if (currentTransform.GetComponent<Drag>() || (placeholderHandler && placeholderHandler.drag && placeholderHandler.drag.isDragging))
            {

                if (currentTransform.name.Contains("Number"))
                {
                    usednumbersCount++;

                    // Implicit multiplication: a number right after ")" gets a "*" in front, so
                    // ")2" reads as ")*2".
                    if (i != 0 && previousTransform && previousTransform.GetComponent<Drag>() && !previousTransform.name.Contains("Number") && previousTransform.name.Substring(9) == ")")
                    {

                        equationToString += "*";
                    }

                    equationToString += currentTransform.name.Substring(7);
                }
                else
                {


                    // In the same way, "(" after a number or ")" inserts "*", so "2(" becomes
                    // "2*(".
                    if (i != 0 && currentTransform.transform.name.Substring(9) == "(" && previousTransform && previousTransform.GetComponent<Drag>())
                    {

                        if (previousTransform.name.Contains("Number") || previousTransform.transform.name.Substring(9) == ")")
                        {

                            equationToString += "*";
                        }


                    }


                    equationToString += currentTransform.transform.name.Substring(9);
                }




                if (placeholderHandler && placeholderHandler.drag && placeholderHandler.drag.isDragging)
                {

                    previousTransform = placeholderHandler.drag.transform;

                }
                else
                {
                    previousTransform = currentTransform;
                }
            }
            else
            {
                if (placeholderHandler && !placeholderHandler.drag.isDragging)
                {
                    placeholderHandler.initializeResizeAnimationThree();
                }
                else if (placeholderHandler)
                { 
                    placeholderHandler.initializeResizeAnimationThree();
                }

            }

        }


        return equationToString;

    }

    //Generate Equation form Respective Slot
    private string generateEquation()
    {
        string equationToString = string.Empty;

        Transform previousTransform = null;

        // Reads only tiles that have a Drag component. Number tiles give their displayed text;
        // operators give their name suffix. The "(" check looks at the sibling at i - 1 directly,
        // not at previousTransform.
        for (int i = 0; i < DropZoneScript.instance.transform.childCount; i++)
       {
            Transform currentTransform = DropZoneScript.instance.transform.GetChild(i);


            if (currentTransform.GetComponent<Drag>() )
            {
                
                if (currentTransform.GetComponent<Drag>().isNumber)
                {
                    usednumbersCount++;

                    if (i != 0 && previousTransform && previousTransform.GetComponent<Drag>() && !previousTransform.GetComponent<Drag>().isNumber && previousTransform.name.Substring(9) == ")")
                    {
                        
                        equationToString += "*";
                    }
                    
                        equationToString += currentTransform.GetComponentInChildren<Text>().text;
                }
                else
                {


                    if (i != 0 && previousTransform && currentTransform.transform.name.Substring(9) == "(" && DropZoneScript.instance.transform.GetChild(i - 1).GetComponent<Drag>() && (DropZoneScript.instance.transform.GetChild(i - 1).GetComponent<Drag>().isNumber || DropZoneScript.instance.transform.GetChild(i - 1).name.Substring(9) == ")"))
                    {

                        equationToString += "*";
                    }



                    equationToString += currentTransform.transform.name.Substring(8);
                }


                previousTransform = currentTransform;
            }

        }


        return equationToString;

    }

    //coroutine called when result is found
    IEnumerator ResultFound(string equationString)
    {
        // The gameDone guard makes the body run only once per round, even if a match is reported
        // again before the coroutine finishes.
        if (GameManagerScript.instance.gameDone==false)
        {
            GameManagerScript.instance.gameDone = true;
            if (GameManagerScript.instance.timer)
            {
                GameManagerScript.instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonNumber"];

                // Gives the answer half a second in the number colour before moving on.
                yield return new WaitForSeconds(0.5f);

                iOSHapticController.instance.TriggerImpactMedium();
                // timerQuestioncount - 1 is the question just solved, so solving the 100th ends
                // the timer run.
                if (timerQuestioncount-1==100)
                {
                    GameManagerScript.instance.timerOver((timerQuestioncount - 1));
                }
                else
                {
                    // Each solve adds Constants.addingTime to the clock. Input is then blocked and
                    // the answer display reset while the drop-zone tiles hide.
                    TimerManagerScript.instance.totalTime+=Constants.addingTime;

                    GameManagerScript.instance.equationAnswer.GetComponent<Text>().text = string.Empty;
                    GameManagerScript.instance.lastAnswer = string.Empty;
                    GameManagerScript.instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonOprator"];
                    GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
                    GameManagerScript.instance.skipButton.SetActive(false);

                    Sequence hide = TweenAnimations.instance.hideDropZoneButtons();

                    // The next question is created and gameDone cleared only after the hide
                    // sequence completes, so input stays locked during the tween.
                    hide.OnComplete(() =>
                    {
                        GameManagerScript.instance.hideButtonWhenGiveUp();
                        DropZoneScript.instance.GetComponent<CanvasGroup>().alpha = 1;
                        CreateNewQuestion();
                        GameManagerScript.instance.gameDone = false;
                    });

                }
                
            }
            else
            {
                // Classic mode ends the round here. The score counts only when the player did not
                // give up. Achievements get the hint flag, the give-up flag and the solving
                // equation.
                StartCoroutine(AdManagerScript.instance.checkInterstitialInClassic());
                GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
                GameManagerScript.instance.equationAnswer.GetComponent<Text>().color = ThemeManagerScript.instance.currentTheme["ButtonNumber"];
                if (GameManagerScript.instance.isGiveUp==false)
                {
                    ScoreManager.instance.updateScore();
                    GameManagerScript.instance.gameOverText.text = "You got it!";
                    SoundManagerScript.instance.playCrackSound();
                    iOSHapticController.instance.TriggerImpactMedium();
                }
                else
                {


                    GameManagerScript.instance.gameOverText.text = "Better luck next time!";
                }
                AchievementManagerScript.instance.gameFinishedAchievementCheck(GameManagerScript.instance.hintUsed, GameManagerScript.instance.isGiveUp, equationString);
                GameManagerScript.instance.gameFinished();

            }

        }
        
    }


    /// <summary>
    /// Shuffles in place with Fisher–Yates. Random.Range with int bounds excludes its maximum, so i
    /// + 1 gives r from 0 to i. Returns the same array it was given.
    /// </summary>
    public T[] ShuffleArray<T>(T[] arr)    {
           
        for (int i = arr.Length-1; i > 0; i--)
        {
            
            int r = UnityEngine.Random.Range(0, i + 1);
            T tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
            return arr;
    }

}
