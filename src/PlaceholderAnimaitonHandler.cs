using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//the gap that opens in the equation row where a button is going: it grows to currentSize, or shrinks away
public class PlaceholderAnimaitonHandler : MonoBehaviour
{
    public float currentSize = 0f;
    public Drag drag;

    public void initializeResizeAnimationOne()
    {
        GetComponent<LayoutElement>().DOPreferredSize(new Vector2(currentSize, Constants.maxChildHeight), currentSize * .003f, false).OnComplete(() =>
        {
            GetComponent<LayoutElement>().preferredWidth = currentSize;
        });
    }

    public void initializeResizeAnimationThree()
    {
        GetComponent<LayoutElement>().DOPreferredSize(new Vector2(0, Constants.maxChildHeight), GetComponent<LayoutElement>().preferredWidth * .003f, false).OnComplete(() =>
        {
            GetComponent<LayoutElement>().preferredWidth = 0f;
            Destroy(gameObject);
        });
    }
}
