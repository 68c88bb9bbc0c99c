/*
 * Shows a popup for a newly available theme, previewing it with its unlock text and letting the
 * player apply it or close it. SetThemePopUp blocks input on the popup, and on any active finish
 * or game-over panel, during the opening transition. The close path takes the next name from
 * AchievementManagerScript's waiting list and reopens the popup for it. Once that list is empty,
 * it restores input to those panels and clears themeAlreadyOpen.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ThemePopUpController : MonoBehaviour {

	public static ThemePopUpController instance;

	/// <summary>
	/// Set by SetThemePopUp and read by applyButtonClicked, so Apply targets the theme last shown.
	/// </summary>
	string currentThemeName = string.Empty;

	public Transform desc;
	public Transform title;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
	}

	public void SetThemePopUp(string themeName)
	{
		GameManagerScript.instance.themePopUpPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		if (GameManagerScript.instance.gameFinishPanel.activeSelf) {
			GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		}
		if (GameManagerScript.instance.gameOverPanel.activeSelf) {
			GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		}

		currentThemeName = themeName;
		// themeName must be a key of ThemeData, or the dictionary indexer throws.
		Dictionary<string,object> themeDetail = ThemeManagerScript.instance.ThemeData [currentThemeName];

		title.GetComponent<Text> ().text = themeName;
		desc.GetComponent<Text> ().text = "" + (string)themeDetail ["Unlock Text"];

		ThemeManagerScript.instance.applyTheme (themeName, GameManagerScript.instance.themePopUpPanel.transform.GetChild(0).gameObject,false);

		Sequence s = TweenTransitions.instance.themePopUpTransition ();

		GameManagerScript.instance.themePopUpPanel.GetComponent<Image> ().color = new Color (0,0,0,0);

		// Popup input comes back only after the opening tween finishes, so taps during the
		// animation are ignored.
		s.OnComplete (() => {
			GameManagerScript.instance.themePopUpPanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		});
	}

	public void applyButtonClicked()
	{
		// The theme is set before the close sequence starts, so it takes effect even when another
		// queued popup follows.
		ThemeManagerScript.instance.setTheme (currentThemeName,true);

		themePopUpCloseButtonClicked ();
	}

	public void themePopUpCloseButtonClicked()
	{
		Sequence s = TweenTransitions.instance.themePopUpCloseTransition ();

		s.OnComplete (() => {
			// Each close reopens the popup for the oldest queued theme and removes that entry, so
			// queued themes show in arrival order.
			if(AchievementManagerScript.instance.waitingThemesListToOpen.Count != 0){
				SetThemePopUp(AchievementManagerScript.instance.waitingThemesListToOpen[0]);
				AchievementManagerScript.instance.waitingThemesListToOpen.RemoveAt(0);
			}
			else{
				if(GameManagerScript.instance.gameFinishPanel.activeSelf){
					GameManagerScript.instance.gameFinishPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
				if(GameManagerScript.instance.gameOverPanel.activeSelf){
					GameManagerScript.instance.gameOverPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
				AchievementManagerScript.instance.themeAlreadyOpen = false;
			}
		});
	}
}
