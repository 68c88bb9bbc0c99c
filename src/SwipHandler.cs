/*
 * Turns a one-finger swipe longer than 100 screen pixels into a theme change, unless a button is
 * being dragged or the info panel is open.
 */
using UnityEngine;

public class SwipHandler : MonoBehaviour
{
	/// <summary>
	/// fp at zero means no swipe is in progress. It is cleared once a swipe fires, so one gesture
	/// changes the theme only once.
	/// </summary>
	Vector3 fp   = Vector3.zero;
	Vector3 lp = Vector3.zero;

	// Update is called once per frame
	void Update ()
	{
		if (Input.touches.Length > 0) {
			Touch t = Input.GetTouch (0);
			if (t.phase == TouchPhase.Began) {
				fp =  t.position;
			} else if(fp != Vector3.zero){
				lp =  t.position;
				// The distance includes vertical movement, but only x picks the direction. For
				// example, a swipe from (200,500) to (320,510) covers about 120.4 pixels and x
				// grew, so the theme index goes down by one.
				float distance = Vector2.Distance(fp, lp);
				if(distance > 100f)
				{
					if(lp.x > fp.x)
					{
						if (TitleAnimationManagerScript.instance.draggingButtonHolder.childCount == 0 && !GameManagerScript.instance.infoPanel.activeSelf)
						{
							ThemeScreenManagerScript.instance.changeThemeWithIndex(ThemeScreenManagerScript.instance.currentIndex-1);
						}

					}else if(lp.x < fp.x){
						if (TitleAnimationManagerScript.instance.draggingButtonHolder.childCount == 0 && !GameManagerScript.instance.infoPanel.activeSelf)
						{
							ThemeScreenManagerScript.instance.changeThemeWithIndex(ThemeScreenManagerScript.instance.currentIndex+1);
						}
					}
					fp = Vector3.zero;
					lp = Vector3.zero;
				}

			}
		}
	}
}
