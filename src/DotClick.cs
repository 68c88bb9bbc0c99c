/*
 * Clicking a dot passes its parent's sibling index to the theme screen manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DotClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        ThemeScreenManagerScript.instance.dotClicked(transform.parent.GetSiblingIndex());
    }
}
