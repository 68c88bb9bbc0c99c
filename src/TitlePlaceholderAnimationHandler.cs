/*
 * Tweens a placeholder's LayoutElement preferred size with a fixed height of 114. One path grows
 * the width to currentSize; the other shrinks it to zero and destroys the object. Durations scale
 * at 0.003 s per width unit, so 300 takes 0.9 s. Completion callbacks set the exact final width.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TitlePlaceholderAnimationHandler : MonoBehaviour
{
    private delegate void AnimationOn();
    public bool animationStart = false;
    public float currentSize = 0f;
    /// <summary>
    /// Back-reference to the button; the drag script sets it when creating the placeholder.
    /// </summary>
    public TitleButtonDragScript drag;
    private AnimationOn runAnimation;
    void Update()
    {
        if (animationStart) { runAnimation?.Invoke(); }
    }
    public void initializeResizeAnimationOne()
    {
        GetComponent<LayoutElement>().DOPreferredSize(new Vector2(currentSize, 114), currentSize * .003f, false).OnComplete(() =>
        {
            GetComponent<LayoutElement>().preferredWidth = currentSize;
            animationStart = false;
        });
    }
    private void resizeAnimationOne()
    {

    }

    public void initializeResizeAnimationThree()
    {
        GetComponent<LayoutElement>().DOPreferredSize(new Vector2(0, 114), GetComponent<LayoutElement>().preferredWidth * .003f, false).OnComplete(() =>
        {
            GetComponent<LayoutElement>().preferredWidth = 0f;
            animationStart = false;
            Destroy(gameObject);
        });
    }

    private void resizeAnimationThree()
    {

    }
}
