/*
 * Turns one button into both a single-item remover and a long-press reset for the drop zone.
 * OnPointerDown records the press time and arms the flags, and Update watches them. If the button
 * is held past half a second while the drop zone has children, Update blocks input on the game
 * panel and starts the game manager's reset coroutine once. A plain click instead picks the newest
 * item that is not already heading down, first in the dragging holder and then in the drop zone,
 * and starts its return animation. The three fields are shared by all four handlers, so the order
 * down, update, up, click matters.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Clear : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    private bool isPointerDown = false;
    private bool longPressTriggered = false;
    private float timePressStarted;

    void Update()
    {
        // Example: pressing at 3.0 s makes this true from the first frame after 3.5 s, and
        // longPressTriggered stops it from firing again while still held.
        if (isPointerDown && !longPressTriggered && Time.time - timePressStarted > 0.5f)
        {
            if (DropZoneScript.instance.transform.childCount != 0)
            {
                GameManagerScript.instance.gamePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;

                StartCoroutine(GameManagerScript.instance.resetButtonsOnGameStart(true));

                // Set longPressTriggered to true to indicate that the long press event has been handled
                // This prevents repeatedly resetting the buttons in Update()
                longPressTriggered = true;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (DropZoneScript.instance.transform.childCount != 0)
        {
            // The click that follows releasing a long press still sees longPressTriggered as true,
            // because only OnPointerDown clears it, so a reset is never followed by a single
            // removal.
            if (!longPressTriggered)
            {
                int directChildCount = GameManagerScript.instance.draggingButtonHolder.childCount;
                // Walking from the last child picks the most recently placed item, and skipping
                // items already marked isGoingToDown lets quick repeated taps each take a
                // different item.
                for (int i = directChildCount - 1; i >= 0; i--)
                {
                    Transform child = GameManagerScript.instance.draggingButtonHolder.GetChild(i);
                    Drag childDragScript = child.GetComponent<Drag>();

                    if (childDragScript != null && !childDragScript.isGoingToDown)
                    {
                        deleteGameObject(child.gameObject);
                        isPointerDown = false;
                        longPressTriggered = false;
                        return;
                    }
                }

                // Only reached when no item in the dragging holder qualified.
                directChildCount = DropZoneScript.instance.transform.childCount;
                for (int i = directChildCount - 1; i >= 0; i--)
                {
                    Transform child = DropZoneScript.instance.transform.GetChild(i);
                    Drag childDragScript = child.GetComponent<Drag>();

                    if (childDragScript != null && !childDragScript.isGoingToDown)
                    {
                        deleteGameObject(child.gameObject);
                        isPointerDown = false;
                        longPressTriggered = false;
                        return;
                    }
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
    }

    private void deleteGameObject(GameObject child)
    {
        Drag childDragScript = child.GetComponent<Drag>();

        if (childDragScript != null)
        {
            // Setting this first means later clicks skip this item while its animation runs.
            childDragScript.isGoingToDown = true;

            childDragScript.isDragging = true;

            SoundManagerScript.instance.playDragSound();

            childDragScript.initializeClickOnDropZoneAnimation();
        }
    }

}
