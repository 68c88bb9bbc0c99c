/*
 * Reacts to a dragged item's pointer entering or leaving the drop zone; a Drag calls both methods
 * and passes itself in. On entry, the zone makes a placeholder as its own child and sizes it to
 * share the zone's width with the other children. It then puts the placeholder in order by pointer
 * position and starts its resize animations. On exit, it retags the placeholder, starts its
 * animation three and resizes the drag for the width without it. The Drag's isEnteredInDropZone
 * flag pairs the two calls, so each entry is handled once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropZoneScript : MonoBehaviour
{
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Set by the first instance to wake; later copies leave it unchanged, and pointerExit reads
    /// the zone's size through it.
    /// </summary>
    public static DropZoneScript instance;
    public void pointerEnter(PointerEventData eventData, Drag d)
    {
        // Entry goes ahead only if the zone is below its child limit and the dragged object is not
        // tagged NumbersDisable. The drag must also be live, not yet dropped and not already
        // inside; repeated enter events do nothing until pointerExit clears isEnteredInDropZone.
        if (eventData.pointerDrag != null && eventData.pointerDrag.tag != "NumbersDisable" && transform.childCount < Constants.dropzoneChildLimit && d.isDragging && d.drop == false && d.isEnteredInDropZone == false)
        {
            d.isEnteredInDropZone = true;
            print(d.name + "   onPointerEnter.....");
            // A placeholder left over from an earlier entry gets its animation three before the
            // reference is replaced by a new one.
            if (d.placeholder)
            {
                d.placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
            }
            d.placeholder = null;

            d.placeholder = Instantiate(GameManagerScript.instance.placeholderPrefab);
            d.placeholder.tag = "currentPlaceholder";
            d.placeholder.GetComponent<PlaceholderAnimaitonHandler>().drag = d;
            d.placeholder.name = eventData.pointerDrag.name;
            d.placeholder.transform.SetParent(this.transform);

            // childCount now includes the new placeholder, so the width is split among all
            // children: a 600-wide zone with 3 children gives 200, which is then capped at
            // maxChildWidth.
            float finalPlaceholderSize = GetComponent<RectTransform>().rect.width / transform.childCount;
          
            if (finalPlaceholderSize > Constants.maxChildWidth)
                finalPlaceholderSize = Constants.maxChildWidth;

            d.resizeOnPut(finalPlaceholderSize, true);
            d.placeholderSizeDelta = new Vector2(finalPlaceholderSize,Constants.maxChildHeight);

            // The placeholder goes before the first Button-tagged child whose x is right of the
            // pointer; if there is none, it stays last, where SetParent put it.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).tag.Contains("Button"))
                {
                    if (eventData.position.x < transform.GetChild(i).position.x)
                    {
                        d.placeholder.transform.SetSiblingIndex(i);
                        break;
                    }
                }
            }
            d.placeholder.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            d.initializeResizePlaceholderSize();
            d.placeholder.GetComponent<PlaceholderAnimaitonHandler>().currentSize = Constants.maxChildWidth;
            d.placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationOne();
        }  
    }

    public void pointerExit(PointerEventData eventData, Drag d)
    {
        if (eventData.pointerDrag != null && d.tag != "NumbersDisable" && d.isDragging && d.drop == false && d.isEnteredInDropZone == true)
        {  
            print(d.name + "   onPointerExit.....");
            d.dropedOnDropZone = false;
            d.isEnteredInDropZone = false;
            if (d.placeholder)
            {
                d.placeholder.tag = "placeholder";
                d.placeholder.name = "placeholder";
                d.placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
            }
            // Divides by one fewer than the child count, so the width is shared as if one child
            // were gone: 600 wide with 4 children gives 200.
            d.resizeOnOut(instance.GetComponent<RectTransform>().rect.width / (instance.transform.childCount -1), true);
            d.initializeResizeNativeSize();  
        }
    }
}
