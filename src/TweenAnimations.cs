/*
 * Builds the DOTween sequences behind the game's UI motion: the home-screen intro, number swaps,
 * theme title transitions, bounces and bumps, hint and solution button entry and exit, and the
 * banner that alternates with the more button. A single component registers itself as a static
 * instance, and each method creates a Sequence and returns it to the caller to chain, join or wait
 * on. Several methods read or write shared fields on GameManagerScript.instance, such as
 * lastAnswer, staticExpactedAnswer, Banner and bannerThemeName. Many methods also set a starting
 * scale, position or raycast flag at once, before the returned sequence plays, and From() tweens
 * take the object's value at build time as their end point.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using UnityEngine.UI;

public class TweenAnimations : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the first component that wakes; calls on other singletons inside these
    /// methods need those to have awoken too.
    /// </summary>
    public static TweenAnimations instance;

    void Awake()
    {
        // Only the first instance registers, so a second TweenAnimations component leaves instance
        // pointing at the first.
        if (instance==null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Two phases. First, every child of child 2 rises into place one after another from below the
    /// panel, with a sound per step, and the tutorial is optionally started. Second, child 2
    /// returns to its saved spot while children 0, 1, 3, 4 and 5 pop, fade or slide in at once.
    /// Input on the panel stays blocked until the whole sequence completes.
    /// </summary>
    public Sequence HomeScreenIntroAnimation(GameObject homePanel)
    {
        Sequence m_Sequence = DOTween.Sequence();

        Transform bubbleParent = homePanel.transform.GetChild(2);
        // The position is saved before the parent is centred, so moveBubble can tween it back to
        // where the layout put it.
        Vector2 originalPos = bubbleParent.GetComponent<RectTransform>().localPosition;

        bubbleParent.GetComponent<RectTransform>().localPosition = Vector2.zero;
        float totalHeight = homePanel.GetComponent<RectTransform>().rect.height;

        // Raycasts are re-enabled only in the OnComplete at the end, so taps during the intro are
        // ignored.
        homePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;

        Sequence moveAndRotateAll = DOTween.Sequence();
        Sequence interVal = DOTween.Sequence();


        // Sound steps and move delays share the 0.15 s stride. With three children, moves start at
        // 0, 0.15 and 0.30 and land at 0.2, 0.35 and 0.5, while sounds fire at 0.15, 0.30 and
        // 0.45.
        for (int i = 0; i < bubbleParent.childCount; i++)
        {
            Sequence btnAnim = DOTween.Sequence();
            Transform single = bubbleParent.GetChild(i);
            
            interVal.AppendInterval(0.15f);
            interVal.AppendCallback(() =>
            {
                SoundManagerScript.instance.playDragSound();
            });

            // From() makes the child start at (0, -totalHeight/2 - 100) and travel to its current
            // local position; for a panel 1920 tall it starts at y = -1060. When this child's
            // sequence completes, its grandchild 1 is hidden.
            btnAnim.Join(single.DOLocalMove(new Vector2(0f, -totalHeight/2 - 100), 0.2f).From().SetDelay(i*0.15f)).OnComplete(()=> {
                single.GetChild(1).gameObject.SetActive(false);
            });

            // All button sequences are joined at time zero; the stagger comes only from each
            // move's SetDelay.
            moveAndRotateAll.Join(btnAnim);
        }

        m_Sequence.Append(moveAndRotateAll);
        // Joining runs the sound callbacks alongside the moves rather than after them.
        m_Sequence.Join(interVal);

        // Runs only until the HTP_Done key exists. The 0.4 s pause and the tutorial start are
        // appended, so they push the whole second phase later. The tutorial is given
        // GameManagerScript's homePanel, not the homePanel argument.
        if (!PlayerPrefs.HasKey("HTP_Done"))
        {
            m_Sequence.AppendInterval(0.4f);
            m_Sequence.AppendCallback(()=> {
                HowToPlayManager.instance.howToPlayStart(GameManagerScript.instance.homePanel.transform);
            });
        }

        Sequence moveBubble = DOTween.Sequence();
        Sequence interiorText = DOTween.Sequence();
        Sequence gameClose = DOTween.Sequence();
        Sequence interiorNumber = DOTween.Sequence();
        Sequence interiorSecondNumber = DOTween.Sequence();

        // OutBack overshoots slightly past the saved position before settling, giving the bubble
        // group a spring.
        moveBubble.Append(bubbleParent.DOLocalMove(originalPos, 0.4f).SetEase(Ease.OutBack));

        //home
        interiorText.Join(homePanel.transform.GetChild(0).GetChild(0).DOScale(Vector2.zero, 0.2f).From().SetEase(Ease.OutBack));
        interiorText.Join(homePanel.transform.GetChild(0).GetChild(1).GetComponent<Text>().DOFade(0,0.2f).From().SetEase(Ease.Linear));

        //classic
        interiorText.Join(homePanel.transform.GetChild(1).GetChild(0).DOScale(Vector2.zero, 0.2f).From().SetEase(Ease.OutBack));
        interiorText.Join(homePanel.transform.GetChild(1).GetChild(1).GetComponent<Text>().DOFade(0, 0.2f).From().SetEase(Ease.Linear));
        // Children 0 and 1 each have an icon at child 0, which grows from zero, and a Text at
        // child 1, which fades in from transparent. The delay holds them back until the 0.4 s
        // bubble move is done.
        interiorText.SetDelay(0.4f);

        interiorNumber.Join(DefaultBounceEffectForNumbers(homePanel.transform.GetChild(3)));
        interiorNumber.SetDelay(0.1f);
        interiorNumber.SetEase(Ease.OutQuad);

        interiorSecondNumber.Join(DefaultBounceEffectForNumbers(homePanel.transform.GetChild(4)));
        interiorSecondNumber.SetDelay(0.3f);
        interiorSecondNumber.SetEase(Ease.OutQuad);

        // Child 5 starts one of its own heights below its current position and slides up to it
        // over 0.3 s.
        gameClose.Join(homePanel.transform.GetChild(5).DOLocalMove(new Vector2(homePanel.transform.GetChild(5).localPosition.x, homePanel.transform.GetChild(5).localPosition.y - homePanel.transform.GetChild(5).GetComponent<RectTransform>().rect.height), 0.3f).From());


        // A 0.2 s gap separates the two phases; everything below is joined to start together with
        // moveBubble.
        m_Sequence.AppendInterval(0.2f);
        m_Sequence.Append(moveBubble);
        m_Sequence.Join(gameClose);
        m_Sequence.Join(interiorNumber);
        m_Sequence.Join(interiorSecondNumber);
        m_Sequence.Join(interiorText);
        m_Sequence.OnComplete(() => {
            homePanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        });

        return m_Sequence;
    }

    /// <summary>
    /// Fades and shrinks the Text at child 0, swaps in the new string at the midpoint, then fades
    /// and scales it back, 0.2 s in all. If number equals lastAnswer an empty sequence is returned
    /// and nothing changes. lastAnswer is updated when the sequence is built, not when the text
    /// actually changes.
    /// </summary>
    public Sequence numberChangeAnimation(Transform parent, string number)
    {
        Transform fromobj = parent.GetChild(0);
        
        Sequence mSequence = DOTween.Sequence();
        if (number!= GameManagerScript.instance.lastAnswer)
        {
           GameManagerScript.instance.lastAnswer = number;
            mSequence.Append(fromobj.GetComponent<Text>().DOFade(0, 0.1f));
            mSequence.Join(fromobj.DOScale(0.9f, 0.1f));
            mSequence.AppendCallback(() => {
                fromobj.GetComponent<Text>().text = number;
            });
            mSequence.Append(fromobj.GetComponent<Text>().DOFade(1, 0.1f));
            mSequence.Join(fromobj.DOScale(1f, 0.1f));
        }
        
        return mSequence;
    }

    /// <summary>
    /// Moves the centred answer to the left edge, shrinking it to 0.4 and tilting it. Target x is
    /// -(parent width)/2 + len*25 + 25; with width 1080 and text "12" that is -540 + 50 + 25 =
    /// -465, and y is fixed at -83. Longer text lands further right.
    /// </summary>
    public Sequence staticAnswerCenterToLeft()
    {
        Sequence mSequence = DOTween.Sequence();

        int len = GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text.Length;

        mSequence.Append(GameManagerScript.instance.staticExpactedAnswer.DOLocalMove(new Vector3(-(GameManagerScript.instance.gamePanel.transform.parent.GetComponent<RectTransform>().sizeDelta.x)/2 + len*25+25, -83, 0), 0.5f).SetEase(Ease.InOutSine));
        mSequence.Join(GameManagerScript.instance.staticExpactedAnswer.DOScale(new Vector3(0.4f, 0.4f, 1), 0.5f));
        // The two rotations are both joined at time zero; the second is delayed 0.25 s, so the
        // tilt to -20 degrees fills the first half and the return to 0 fills the second.
        mSequence.Join(GameManagerScript.instance.staticExpactedAnswer.DORotate(new Vector3(1f, 1f, -20f), 0.25f, RotateMode.Fast));
        mSequence.Join(GameManagerScript.instance.staticExpactedAnswer.DORotate(new Vector3(1f, 1f, 0f), 0.25f, RotateMode.Fast).SetDelay(0.25f));

        return mSequence;
    }

    public Sequence hideDropZoneButtons()
    {
        Sequence mSequence = DOTween.Sequence();

        // Only the CanvasGroup alpha changes here; the group's other flags are left as they are.
        mSequence.Append(DropZoneScript.instance.GetComponent<CanvasGroup>().DOFade(0, 0.2f));

        return mSequence;
    }

    /// <summary>
    /// Slides the title and description 100 units sideways while fading them out, then puts both
    /// back at their start positions, still invisible. Moving to a higher index gives dir -1, so
    /// the content leaves to the left; a lower or equal index leaves to the right.
    /// </summary>
    public Sequence ThemeChangeStartAnimation(Transform title, Transform description, int currIndex, int prevIndex)
    {
        Sequence mSequence = DOTween.Sequence();

        Vector2 posOrginalTitle = title.localPosition;
        Vector2 posOrginalDesc = description.localPosition;


        int dir = currIndex > prevIndex ? -1 : 1;

        mSequence.Join(title.DOLocalMoveX(title.localPosition.x + (dir*100), 0.2f));
        mSequence.Join(title.GetComponent<CanvasGroup>().DOFade(0, 0.2f));


        // The description starts 0.05 s after the title, so it ends at 0.25 s, and the position
        // reset waits for that.
        mSequence.Join(description.DOLocalMoveX(description.localPosition.x + (dir * 100), 0.2f).SetDelay(0.05f));
        mSequence.Join(description.GetComponent<CanvasGroup>().DOFade(0, 0.2f));

        mSequence.AppendCallback(() =>
        {
            title.localPosition = posOrginalTitle;
            description.localPosition = posOrginalDesc;

        });
        return mSequence;
    }

    /// <summary>
    /// Counterpart of ThemeChangeStartAnimation: dir is inverted, so when index rises the new
    /// content enters from the right (x + 100 back to x) while the old left to the left. Positions
    /// are read when this is built, so build it after the start sequence has reset the positions,
    /// or the slide begins from a mid-exit spot.
    /// </summary>
    public Sequence ThemeChangeEndAnimation(Transform title, Transform description, int currIndex, int prevIndex)
    {
        Sequence mSequence = DOTween.Sequence();

        int dir = currIndex > prevIndex ? 1 : -1; 

        mSequence.Join(title.DOLocalMoveX(title.localPosition.x + (dir * 100), 0.3f).From());
        mSequence.Join(title.GetComponent<CanvasGroup>().DOFade(1, 0.2f));

        mSequence.Join(description.DOLocalMoveX(description.localPosition.x + (dir * 100), 0.3f).From().SetDelay(0.05f));
        mSequence.Join(description.GetComponent<CanvasGroup>().DOFade(1, 0.2f));

        return mSequence;
    }

    /// <summary>
    /// Scale is set to 1.1 first, so the From() tween grows from zero to 1.1 over 0.3 s. It then
    /// settles through 0.95 and 1.03 to 1, taking 0.8 s in all.
    /// </summary>
    public Sequence DefaultBounceEffectForNumbers(Transform objToBounce)
    {
        objToBounce.localScale = new Vector2(1.1f, 1.1f);
        Sequence btnAnim = DOTween.Sequence();
        btnAnim.Join(objToBounce.DOScale(Vector2.zero, 0.3f).From());
        btnAnim.Append(objToBounce.DOScale(new Vector2(0.95f, 0.95f), 0.15f));
        btnAnim.Append(objToBounce.DOScale(new Vector2(1.03f, 1.03f), 0.15f));
        btnAnim.Append(objToBounce.DOScale(new Vector2(1f, 1f), 0.2f));

        return btnAnim;
    }

    /// <summary>
    /// Needs a CanvasGroup on the object. Alpha fades in from 0 over 0.1 s while scale goes from
    /// 0.95 up to the preset 1.1 over 0.2 s; then 0.98, 1.01 and 1 follow, 0.7 s in all.
    /// </summary>
    public Sequence DefaultBounceEffect(Transform objToBounce)
    {
        objToBounce.localScale = new Vector2(1.1f, 1.1f);
        Sequence btnAnim = DOTween.Sequence();
        btnAnim.Join(objToBounce.GetComponent<CanvasGroup>().DOFade(0, 0.1f).From());
        btnAnim.Join(objToBounce.DOScale(new Vector3(0.95f, 0.95f, 0.95f), 0.2f).From());
        btnAnim.Append(objToBounce.DOScale(new Vector2(0.98f, 0.98f), 0.15f));
        btnAnim.Append(objToBounce.DOScale(new Vector2(1.01f, 1.01f), 0.15f));
        btnAnim.Append(objToBounce.DOScale(new Vector2(1f, 1f), 0.2f));

        return btnAnim;
    }

    /// <summary>
    /// A 0.4 s press: down to 0.9, then back to 1.
    /// </summary>
    public Sequence ThemeButtonAnim(Transform action)
    {
        Sequence btnAnim = DOTween.Sequence();
        btnAnim.Append(action.DOScale(0.9f, 0.2f));
        btnAnim.Append(action.DOScale(1f, 0.2f));
        return btnAnim;
    }

    public Sequence DefaultBump(GameObject objToBump)
    {
        Sequence btnAnim = DOTween.Sequence();
        // Quick 0.2 s pulse to 1.05 and back to 1.
        btnAnim.Append(objToBump.transform.DOScale(new Vector2(1.05f, 1.05f), 0.1f));
        btnAnim.Append(objToBump.transform.DOScale(new Vector2(1f, 1f), 0.1f));

        return btnAnim;
    }

    /// <summary>
    /// Grows to 1.2 and settles at 1.1, not 1, so the object stays enlarged after 0.6 s.
    /// </summary>
    public Sequence gameFinishBump(GameObject objToBump)
    {
        Sequence btnAnim = DOTween.Sequence();
        btnAnim.Append(objToBump.transform.DOScale(new Vector2(1.2f, 1.2f), 0.3f));
        btnAnim.Append(objToBump.transform.DOScale(new Vector2(1.1f, 1.1f), 0.3f));

        return btnAnim;
    }

    /// <summary>
    /// Animates only child 0, leaving the object's own scale untouched.
    /// </summary>
    public Sequence ChildBump(GameObject objWithChildToBump)
    {
        Sequence btnAnim = DOTween.Sequence();
        btnAnim.Append(objWithChildToBump.transform.GetChild(0).DOScale(new Vector2(1.05f, 1.05f), 0.1f));
        btnAnim.Append(objWithChildToBump.transform.GetChild(0).DOScale(new Vector2(1f, 1f), 0.1f));

        return btnAnim;
    }

    public Sequence numberShowAnimaiton(Transform objToBump)
    {
        Sequence showAnim = DOTween.Sequence();
        // The Text fades in from transparent over 0.2 s before the 0.2 s scale bump.
        showAnim.Append(objToBump.GetComponent<Text>().DOFade(0, 0.2f).From());
        showAnim.Append(objToBump.DOScale(new Vector2(1.05f, 1.05f), 0.1f));
        showAnim.Append(objToBump.DOScale(new Vector2(1f, 1f), 0.1f));

        return showAnim;
    }

    /// <summary>
    /// The text is replaced only after the 0.1 s fade-out, so the swap is hidden. The new value
    /// then fades in while growing to 1.1 and settles to 1, 0.5 s in all.
    /// </summary>
    public Sequence numberChangeOnSet(Text textObj, int number)
    {
        Sequence mSequence = DOTween.Sequence();
        mSequence.Append(textObj.DOFade(0,0.1f));
        mSequence.AppendCallback(() =>
        {
            textObj.text = number+"";
        });
        mSequence.Append(textObj.GetComponent<Text>().DOFade(1, 0.2f));
        mSequence.Join(textObj.transform.DOScale(new Vector2(1.1f, 1.1f), 0.2f));
        mSequence.Append(textObj.transform.DOScale(new Vector2(1f, 1f), 0.2f));

        return mSequence;
    }
    
    /// <summary>
    /// Activates the button and drops it from 1.5 of its heights above its rest position; a
    /// 100-unit-tall button starts 150 higher. Raycasts stay off until it lands, so it can't be
    /// tapped mid-flight.
    /// </summary>
    public Sequence entryFromTopButtonAnimation(Transform hintOrSolution)
    {
        hintOrSolution.GetComponent<Image>().raycastTarget = false;
        Sequence animSeqence = DOTween.Sequence();

        hintOrSolution.gameObject.SetActive(true);
        animSeqence.Append(hintOrSolution.DOLocalMoveY(hintOrSolution.localPosition.y + hintOrSolution.GetComponent<RectTransform>().rect.height*1.5f,0.3f).From().SetEase(Ease.OutBack));
        animSeqence.AppendCallback(() =>
        {
            hintOrSolution.GetComponent<Image>().raycastTarget = true;
        });
        return animSeqence;
    }

    /// <summary>
    /// Rises 1.5 heights with an InBack wind-up. It is then deactivated and put back at its saved
    /// position, so the next entry animation measures from the right place.
    /// </summary>
    public Sequence exitToTopButtonAnimation(Transform solution)
    {
        solution.GetComponent<Image>().raycastTarget = false;
        Sequence animSeqence = DOTween.Sequence();


        Vector2 pos = solution.localPosition;
        animSeqence.Append(solution.DOLocalMoveY(solution.localPosition.y + solution.GetComponent<RectTransform>().rect.height * 1.5f,0.3f).SetEase(Ease.InBack));
        animSeqence.AppendCallback(() =>
        {
            solution.gameObject.SetActive(false);
            solution.localPosition = pos;
            solution.GetComponent<Image>().raycastTarget = true;
        });

        return animSeqence;
    }

    /// <summary>
    /// The hint exits upward, then a 1 s pause follows. The hint is then reset and hidden, and the
    /// solution is activated with raycasts off before dropping in.
    /// </summary>
    public Sequence HintToSolutionAnimation(Transform hint, Transform solution)
    {
        Sequence hintExit = DOTween.Sequence();

        Vector2 pos = hint.localPosition;
        hintExit.Append(hint.DOLocalMoveY(hint.localPosition.y + hint.GetComponent<RectTransform>().rect.height * 1.5f, 0.3f).SetEase(Ease.InBack));
        hintExit.AppendInterval(1f);
        hintExit.AppendCallback(() =>
        {
            hint.gameObject.SetActive(false);
            hint.localPosition = pos;
            hint.GetComponent<Image>().raycastTarget = true;

            solution.gameObject.SetActive(true);
            solution.GetComponent<Image>().raycastTarget = false;
        });

        // This target is computed when the sequence is built, so the solution must already sit at
        // its rest position then, not mid-animation.
        hintExit.Append(solution.DOLocalMoveY(solution.localPosition.y + solution.GetComponent<RectTransform>().rect.height * 1.5f, 0.3f).From().SetEase(Ease.OutBack));

        hintExit.AppendCallback(() => {
            solution.GetComponent<Image>().raycastTarget = true;
        });

        return hintExit;
    }

    /// <summary>
    /// Fades each hintBox child in from transparent over 0.7 s while scaling it to one over 0.3 s.
    /// Delays grow with the child index, 0.005 s per step; with ten children the last starts at
    /// 0.045 s. The loop's reverse order has no effect on timing because every tween is joined.
    /// </summary>
    public Sequence HintShowAnim()
    {
        Sequence hintMenuExit = DOTween.Sequence();

        Transform parent = GameManagerScript.instance.hintBox;

        for (int i = parent.childCount-1; i >=0; i--)
        {
            hintMenuExit.Join(parent.GetChild(i).GetComponent<CanvasGroup>().DOFade(0, 0.7f).From().SetDelay(0.005f*i));
            hintMenuExit.Join(parent.GetChild(i).DOScale(Vector2.one, 0.3f).SetDelay(0.005f*i));
        }
        return hintMenuExit;
    }

    /// <summary>
    /// Only scale is tweened to zero; alpha is left unchanged. The stagger is 0.01 s per child
    /// index.
    /// </summary>
    public Sequence HintHideAnim()
    {
        Sequence hintMenuExit = DOTween.Sequence();

        Transform parent = GameManagerScript.instance.hintBox;

        print(parent.childCount);

        for (int i = parent.childCount-1; i >=0; i--)
        {
            hintMenuExit.Join(parent.GetChild(i).DOScale(Vector2.zero, 0.3f).SetDelay(0.01f * i));
        }

        return hintMenuExit;
    }

    /// <summary>
    /// Run as a coroutine. Waiting until end of frame lets preferredWidth reflect text set this
    /// frame. The Text is then placed with its near edge margin from the parent's x origin, taking
    /// localPosition as the horizontal centre; with margin 20 and width 100, x becomes 70 on the
    /// left or -70 on the right.
    /// </summary>
    public IEnumerator UpdateWidth(Text text, bool left, float margin)
    {
        yield return new WaitForEndOfFrame();
        if (left)
        {
            text.GetComponent<RectTransform>().localPosition = new Vector2(margin + text.preferredWidth / 2, text.GetComponent<RectTransform>().localPosition.y);
        }
        else
        {
            text.GetComponent<RectTransform>().localPosition = new Vector2(-margin - text.preferredWidth / 2, text.GetComponent<RectTransform>().localPosition.y);
        }
    }

    public Sequence shake(Transform Obj)
    {
        Sequence mSequence = DOTween.Sequence();
        mSequence.Append(Obj.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.1f));
        mSequence.Append(Obj.DOScale(new Vector3(.9f, .9f, 1f), 0.1f));
        mSequence.Append(Obj.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.1f));
        mSequence.Append(Obj.DOScale(new Vector3(1f, 1f, 1f), 0.1f));
        // The ease applies across the whole 0.4 s sequence, so the swings 1.2, 0.9, 1.1 and 1
        // begin slowly and speed up.
        mSequence.SetEase(Ease.InSine);

        return mSequence;
    }

    /// <summary>
    /// The two halves run together and both last 1.8 s. Scale swells to 1.05 and back over 0.9 s
    /// each, while rotation wobbles through 5, -4, 3, -2, 1 and 0 degrees at 0.3 s per step, so
    /// both end together.
    /// </summary>
    public Sequence buttonShake(Transform Obj)
    {
        Sequence s = DOTween.Sequence();

        Sequence scale = DOTween.Sequence();
        scale.Join(Obj.DOScale(new Vector3(1.05f, 1.05f, 1.05f), .9f));
        scale.Append(Obj.DOScale(new Vector3(1f, 1f, 1f), .9f));
        scale.SetEase(Ease.OutCubic);

        Sequence rotate = DOTween.Sequence();
        rotate.Append(Obj.DORotate(new Vector3(0f, 0f, 5f),.3f));
        rotate.Append(Obj.DORotate(new Vector3(0f, 0f, -4f), .3f));
        rotate.Append(Obj.DORotate(new Vector3(0f, 0f, 3f), .3f));
        rotate.Append(Obj.DORotate(new Vector3(0f, 0f, -2f), .3f));
        rotate.Append(Obj.DORotate(new Vector3(0f, 0f, 1f), .3f));
        rotate.Append(Obj.DORotate(new Vector3(0f, 0f, 0f), .3f));
        rotate.SetEase(Ease.OutCubic);

        s.Join(scale);
        s.Join(rotate);

        return s;
    }

    /// <summary>
    /// A 0.4 s pulse to 1.25 and back to 1.
    /// </summary>
    public Sequence hartBitBump(Transform Obj)
    {
        Sequence mSequence = DOTween.Sequence();
        mSequence.Append(Obj.DOScale(new Vector3(1.25f, 1.25f, 1f), 0.2f));
        mSequence.Append(Obj.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
        return mSequence;
    }

    public Sequence hartBitBumpForBg(Transform Obj)
    {
        Sequence mSequence = DOTween.Sequence();
        // A slight shrink that is uneven per axis, x to 0.965 and y to 0.976, then back to 1 over
        // 0.4 s in all.
        mSequence.Append(Obj.DOScale(new Vector3(0.965f, 0.976f, 1f), 0.2f));
        mSequence.Append(Obj.DOScale(new Vector3(1f, 1f, 1f), 0.2f));
        return mSequence;
    }

    /// <summary>
    /// Scale is preset to 0.45, so the object grows from zero to 0.45 still showing its old text.
    /// The new number appears only after that 0.3 s, and the scale then settles through 0.35 and
    /// 0.43 to a final 0.4.
    /// </summary>
    public Sequence numberChangeForAnswer(Transform objToBump, int number) {

        objToBump.localScale = new Vector2(0.45f, 0.45f);
        Sequence mSequence = DOTween.Sequence();
        mSequence.Append(objToBump.DOScale(Vector2.zero, 0.3f).From());
        mSequence.AppendCallback(() =>
        {
            objToBump.GetComponent<Text>().text = number+"";
        });
        mSequence.Append(objToBump.DOScale(new Vector2(0.35f, 0.35f), 0.15f));
        mSequence.Append(objToBump.DOScale(new Vector2(0.43f, 0.43f), 0.15f));
        mSequence.Append(objToBump.DOScale(new Vector2(0.4f, 0.4f), 0.2f));

        return mSequence;
    }

    /// <summary>
    /// Clears staticAnswerAnimationDone and hides the answer at (0, -350) with zero scale
    /// immediately, before anything plays. The callback at time zero sets the text; the joined
    /// scale then pops it to 1.1 and settles it to 1. staticAnswerCenterToLeft can then carry it to
    /// the left.
    /// </summary>
    public Sequence moveToCenter(int number)
    {
        GameManagerScript.instance.staticAnswerAnimationDone = false;
        GameManagerScript.instance.staticExpactedAnswer.localScale = Vector3.zero;
        GameManagerScript.instance.staticExpactedAnswer.localPosition = new Vector3(0, -350, 0);

        Sequence mSequence = DOTween.Sequence();
        mSequence.AppendCallback(()=> {
            GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text>().text = number+"";
        });
        mSequence.Join(GameManagerScript.instance.staticExpactedAnswer.DOScale(1.1f, 0.3f));
        mSequence.Append(GameManagerScript.instance.staticExpactedAnswer.DOScale(new Vector2(0.95f, 0.95f), 0.15f));
        mSequence.Append(GameManagerScript.instance.staticExpactedAnswer.DOScale(new Vector2(1.03f, 1.03f), 0.15f));
        mSequence.Append(GameManagerScript.instance.staticExpactedAnswer.DOScale(new Vector2(1f, 1f), 0.2f));
        return mSequence;
    }

    public Sequence hideBanner()
    {
        // The world position is saved even though the slide below is in local Y; restoring it
        // afterwards puts the banner back exactly where it was.
        Vector3 oldPosition = GameManagerScript.instance.Banner.position;
        GameManagerScript.instance.moreButton.GetComponent<CanvasGroup>().alpha = 0f;

        Sequence mSequence = DOTween.Sequence();

        // Slides up by the banner's own height over 0.3 s. The callback then shows the more button
        // and hides the banner, and the button fades in over 0.5 s, having been made transparent
        // at build time.
        mSequence.Append(GameManagerScript.instance.Banner.DOLocalMoveY(GameManagerScript.instance.Banner.localPosition.y + GameManagerScript.instance.Banner.GetComponent<RectTransform>().rect.height, 0.3f).SetEase(Ease.OutQuad));
        mSequence.AppendCallback(() => {
            GameManagerScript.instance.moreButton.SetActive(true);
            GameManagerScript.instance.Banner.gameObject.SetActive(false);
            GameManagerScript.instance.Banner.position = oldPosition;
        });
        mSequence.Append(GameManagerScript.instance.moreButton.GetComponent<CanvasGroup>().DOFade(1, 0.5f));

        return mSequence;

    }

    /// <summary>
    /// Shows the banner only when the achievement call returns a non-empty name and bannerThemeName
    /// is empty; otherwise the more button fades in.
    /// </summary>
    public Sequence ShowBanner()
    {
        Sequence mSequence = DOTween.Sequence();

        string achievementName = string.Empty;
        string achievementCountAndItemName = string.Empty;

        AchievementManagerScript.instance.showingAchievementInClassic(out achievementName, out achievementCountAndItemName);
        print(achievementName);
        print(GameManagerScript.instance.bannerThemeName);


        if (achievementName != string.Empty && GameManagerScript.instance.bannerThemeName == string.Empty)
        {
            // Storing the item text marks a banner as showing; while bannerThemeName stays
            // non-empty, later calls take the more-button path.
            GameManagerScript.instance.bannerThemeName = achievementCountAndItemName;
            GameManagerScript.instance.Banner.position = GameManagerScript.instance.bannerPosition;

            // The first two Text components under the banner, in hierarchy order, get the name and
            // then the count and item text.
            GameManagerScript.instance.Banner.GetComponentsInChildren<Text>()[0].text = achievementName;
            GameManagerScript.instance.Banner.GetComponentsInChildren<Text>()[1].text = achievementCountAndItemName;
            GameManagerScript.instance.Banner.gameObject.SetActive(true);

             // The banner timer starts as the slide begins, not after it ends.
             mSequence.AppendCallback(()=> {
                TimerManagerScript.instance.startBannerTimer();
            });
            // Starting from bannerPosition, the banner slides down by its own height over 0.3 s.
            mSequence.Append(GameManagerScript.instance.Banner.DOLocalMoveY(GameManagerScript.instance.Banner.localPosition.y - GameManagerScript.instance.Banner.GetComponent<RectTransform>().rect.height, 0.3f).SetEase(Ease.InQuad));
            
        }
        else
        {
            print("coming here");
            // Alpha is zeroed before activation so the button doesn't flash at full opacity before
            // the fade starts.
            GameManagerScript.instance.moreButton.GetComponent<CanvasGroup>().alpha = 0f;
            GameManagerScript.instance.moreButton.SetActive(true);

            mSequence.Append(GameManagerScript.instance.moreButton.GetComponent<CanvasGroup>().DOFade(1, 0.5f));
        }
        


        
        return mSequence;
    }
}
