/*
 * Fades the parent CanvasGroup out over 0.1 seconds and then deactivates it, plays the splash
 * sound, and hides the game panel before running StartAnim as a coroutine on this component.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SplashScreenController : MonoBehaviour {

	public void animationDone()
	{
		transform.parent.GetComponent<CanvasGroup> ().DOFade (0.0f, 0.1f).OnComplete(()=>{
			transform.parent.gameObject.SetActive(false);
			});
	}

	public void startSound()
	{
		SoundManagerScript.instance.playSplashScreenSound ();
	}

	public void beforeEnd()
	{
		GameManagerScript.instance.gamePanel.SetActive (false);
		StartCoroutine (GameManagerScript.instance.StartAnim());
	}
}
