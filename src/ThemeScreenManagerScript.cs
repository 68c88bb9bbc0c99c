/*
 * Drives the theme-browsing screen, which shows the applied theme with today and total scores, a
 * badge and a row of dots. Picking a dot animates to another theme, and the action button applies
 * or buys the selected one. A theme counts as owned when PlayerPrefs has a key equal to its name,
 * and as unlocked when it has its AchievementId key. These checks decide the dot markers, the
 * badge and whether the action button reads Apply or Buy. currentIndex ties the shown theme to
 * themeNameList and to the info arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Fabric.Answers;

public class ThemeScreenManagerScript : MonoBehaviour {

	public static ThemeScreenManagerScript instance;

	public Transform dotParent;
	public Transform title;
	public Transform desc;
	public Transform activeButton;
	public Image badge;
	public Text todayCount;
	public Text totalCount;
	public Text purchasedText;

	/// <summary>
	/// Index into themeNameList of the theme on display, which is not necessarily the applied
	/// theme; it moves only after the outgoing half of a change animation completes.
	/// </summary>
	public int currentIndex;
	/// <summary>
	/// True from the start of a theme change until its end sequence completes; while set, further
	/// changes and the info panel are refused.
	/// </summary>
	bool anim;


	/// <summary>
	/// The first instance becomes the shared one; later instances leave it unchanged.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		
	}

	public void setThemeOnOpen()
	{
		setScore ();
		string themeName = ThemeManagerScript.instance.getCurrentThemeName ();

		currentIndex = ThemeManagerScript.instance.getThemeIndexByName (themeName);

		Dictionary<string,object> currectTheme = ThemeManagerScript.instance.ThemeData [themeName];
		title.GetComponent<Text> ().text = themeName;


		badge.color = ThemeManagerScript.instance.currentTheme["Background"];
		purchasedText.color = ThemeManagerScript.instance.currentTheme["Background"];

		// Sets the description and the badge and purchase colours for the applied theme.
		checkBadge (themeName, (string)currectTheme["AchievementId"], currectTheme);

		ThemeManagerScript.instance.applyTheme (ThemeManagerScript.instance.getCurrentThemeName (), GameManagerScript.instance.themePanel.transform.GetChild(0).gameObject,false);

		// Child 1 is the success indicator and child 0 the apply/buy label; the applied theme is
		// already active, so the indicator is shown.
		Transform successButton = activeButton.GetChild (1);
		Transform activeButtonChild = activeButton.GetChild (0);

		successButton.gameObject.SetActive (true);
		activeButtonChild.gameObject.SetActive (false);

		// dotParent needs at least one child per entry in themeNameList, in the same order, or
		// GetChild throws.
		for (int i = 0; i < ThemeManagerScript.instance.themeNameList.Count; i++) {
			Transform dot = dotParent.GetChild (i);
			string dotThemeName = ThemeManagerScript.instance.themeNameList [i];

			if (i == currentIndex) {

				// The current dot takes the Dot colour and has its marker turned on.
				dot.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["Dot"];
				dot.GetChild (1).GetComponent<Image> ().enabled = true;
				dot.GetChild (1).GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme["Background"];
			} 

			else if(PlayerPrefs.HasKey(dotThemeName) || PlayerPrefs.HasKey((string)ThemeManagerScript.instance.ThemeData[dotThemeName]["AchievementId"])){
				// Child 1 of a dot marks a theme as owned or unlocked; dots for other themes keep
				// whatever state they already had.
				dot.GetChild (1).GetComponent<Image> ().enabled = true;

				dot.GetChild (1).GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme["Background"] ;
			}
		}
	}

	/// <summary>
	/// Zero shows as "--" and a single digit is zero-padded, so a total of 7 reads "07", 0 reads
	/// "--" and 42 reads "42".
	/// </summary>
	void setScore()
	{
		int today = ScoreManager.instance.getTodayScore ();
		int total = ScoreManager.instance.getTotalScore ();

		string totalText;
		string todayText;

		if (total == 0) {
			totalText = "--";
		} else if (total < 10) {
			totalText = "0" + total;
		} else {
			totalText = "" + total;
		}

		if (today == 0) {
			todayText = "--";
		} else if (today < 10) {
			todayText = "0" + today;
		} else {
			todayText = "" + today;
		}

		todayCount.text = todayText;
		totalCount.text = totalText;
	}
		
	public void dotClicked(int index)
	{
		changeThemeWithIndex (index);
	}

	public void changeThemeWithIndex(int index)
	{
		// Clicks on the shown dot or outside themeNameList are ignored, and a valid click during a
		// running change is dropped rather than queued.
		if (index != currentIndex && index >= 0 && index < ThemeManagerScript.instance.themeNameList.Count) {

			if (anim) {
				return; 
			}

			TweenAnimations.instance.ThemeButtonAnim (activeButton);

			anim = true;

			// The change runs in two stages: the start sequence hides the old content, and on its
			// completion the new theme is applied and the end sequence reveals it.
			Sequence s1 = TweenAnimations.instance.ThemeChangeStartAnimation (title, desc,index, currentIndex);

			s1.OnComplete (() => {

				string themeName = ThemeManagerScript.instance.themeNameList[index];
				Dictionary<string,object> currentTheme =  ThemeManagerScript.instance.ThemeData[themeName];
				title.GetComponent<Text> ().text = themeName;

				ThemeManagerScript.instance.applyTheme(themeName,GameManagerScript.instance.themePanel.transform.GetChild(0).gameObject,true);
				// Restyles both the theme panel and the dragging-button holder with the new theme.
				ThemeManagerScript.instance.applyTheme(themeName,TitleAnimationManagerScript.instance.draggingButtonHolder.gameObject,true);

				Transform oldDot = dotParent.GetChild (currentIndex);

				// The previous dot keeps its marker only if that theme is owned or unlocked, and
				// the marker is recoloured with the new theme's Background.
				if(PlayerPrefs.HasKey(ThemeManagerScript.instance.themeNameList[currentIndex]) || PlayerPrefs.HasKey((string)ThemeManagerScript.instance.ThemeData[ThemeManagerScript.instance.themeNameList[currentIndex]]["AchievementId"])){
					oldDot.GetChild (1).GetComponent<Image> ().enabled = true;
					oldDot.GetChild (1).GetComponent<Image> ().DOColor (((Dictionary<string,Color>)currentTheme["ThemeColors"])["Background"], 0.2f);
				}

				Transform newDot = dotParent.GetChild (index);
				newDot.GetComponent<Image> ().DOColor (((Dictionary<string,Color>)currentTheme["ThemeColors"])["Dot"], 0.5f);

				Transform activeButtonSuccess = activeButton.GetChild (1);
				Transform activeButtonApply = activeButton.GetChild (0);


				checkBadge(themeName,(string)currentTheme["AchievementId"],currentTheme);

				// Owned or unlocked themes show the success indicator when already applied and
				// Apply otherwise; any other theme shows Buy followed by the price string stored
				// under ThemeRate.
				if (PlayerPrefs.HasKey (themeName) || PlayerPrefs.HasKey((string)currentTheme["AchievementId"]) ) {
					newDot.GetChild (1).GetComponent<Image> ().enabled = true;

					if (themeName == ThemeManagerScript.instance.getCurrentThemeName()) {
						activeButtonSuccess.gameObject.SetActive (true);
						activeButtonApply.gameObject.SetActive (false);
					} else {
						activeButtonSuccess.gameObject.SetActive (false);
						activeButtonApply.gameObject.SetActive (true);
						activeButtonApply.GetComponent<Text> ().text = "Apply";
					}
				} else {
					activeButtonSuccess.gameObject.SetActive (false);
					activeButtonApply.gameObject.SetActive (true);
					activeButtonApply.GetComponent<Text> ().text = "Buy " + PlayerPrefs.GetString("ThemeRate");
				}
					
				// The end animation receives the old index before currentIndex moves to the new
				// one.
				Sequence s3 = TweenAnimations.instance.ThemeChangeEndAnimation (title, desc,index ,currentIndex);
				currentIndex = index;

				s3.OnComplete (() => {
					// Clearing anim only here, after the end sequence, is what re-allows dot
					// clicks and the info button.
					anim = false;
				});
			});
		}
	}

	public void actionButtonClicked()
	{
		SoundManagerScript.instance.playTapSound ();

		// The button stays non-interactive until the bump finishes, so a double tap cannot send a
		// second apply or purchase request.
		activeButton.GetComponent<Button> ().interactable = false;

		Sequence s = TweenAnimations.instance.DefaultBump (activeButton.gameObject);


		s.OnComplete (() => {
			Transform success = activeButton.GetChild (1);

			// A visible success indicator means the theme is already applied, and nothing more
			// happens.
			if (!success.gameObject.activeSelf) {
				Transform buy = activeButton.GetChild (0);
				string themeName = ThemeManagerScript.instance.themeNameList[currentIndex];

				// The theme is switched when its purchase key exists, or when its achievement key
				// exists and it is not the current theme; every other case starts a purchase for
				// currentIndex.
				if(PlayerPrefs.HasKey(themeName) || PlayerPrefs.HasKey((string)ThemeManagerScript.instance.ThemeData[themeName]["AchievementId"]) && themeName != ThemeManagerScript.instance.getCurrentThemeName()){
					success.gameObject.SetActive (true);
					buy.gameObject.SetActive (false);
					ThemeManagerScript.instance.setTheme(themeName,false);
				}
			    else{
					InAppPurchaseManagerScript.instance.BuyTheme(currentIndex);
				}
			}
			activeButton.GetComponent<Button> ().interactable = true;
		});
	
	}

	/// <summary>
	/// Builds the progress text for a locked theme by passing the theme's target Count and a
	/// progress value to ThemeManagerScript. Depending on the theme, that value is the total score,
	/// today's score, the active day count or the timer-game count, while several themes use their
	/// fixed Lock Text. A name with no case returns an empty string.
	/// </summary>
	public string checkText(string themeName,int totalCount)
	{
		string returnText = string.Empty;
		switch(themeName){
		case "Thales of Maroon":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTotalScore());
			break;
		case "Riemann's Pumpkin Salad":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTotalScore());
			break;
		case "Archimedes's Navy":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTotalScore());
			break;
		case "Leibnitz's Sea Plants":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTotalScore());
			break;
		case "Gauss's Dark Side":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTotalScore());
			break;
		case "Lambert's Turquoise Coat":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTodayScore());
			break;
		case "Euler's Old Movie":
			returnText = ThemeManagerScript.instance.changeText(themeName,totalCount,ScoreManager.instance.getTodayScore());
			break;
		case "Aryabhata's Red Scarf":
			returnText = ThemeManagerScript.instance.changeTextForActive(themeName,totalCount,ScoreManager.instance.getActiveDayCount());
			break;
		case "Pythagorean Rose":
			returnText = ThemeManagerScript.instance.changeTextForActive(themeName,totalCount,ScoreManager.instance.getActiveDayCount());
			break;
		case "Hilbert's Choco Coffee":
			returnText = (string)ThemeManagerScript.instance.ThemeData [themeName] ["Lock Text"];
			break;
		case "Newton's Green Apple":
			returnText = (string)ThemeManagerScript.instance.ThemeData [themeName] ["Lock Text"];
			break;
		case "Poincare's Pale Island":
			returnText = ThemeManagerScript.instance.changeText (themeName, totalCount, ScoreManager.instance.getTimerGameCount());
			break;
		case "Noether's Caramel Candy":
			returnText = (string)ThemeManagerScript.instance.ThemeData [themeName] ["Lock Text"];
			break;
		case "Ramanujan's Peach Tree":
			returnText = (string)ThemeManagerScript.instance.ThemeData [themeName] ["Lock Text"];
			break;
		case "Euclid's Leaf":
			returnText = (string)ThemeManagerScript.instance.ThemeData [themeName] ["Lock Text"];
			break;
		case "Fibonacci's Blue Series":
			returnText = (string)ThemeManagerScript.instance.ThemeData [themeName] ["Lock Text"];
			break;
		}
		return returnText;
	}

	/// <summary>
	/// For any theme but Classic, the title's first child is shown. An unlocked achievement gets
	/// the Unlock Text and a fully opaque Badge colour; otherwise the theme gets the progress text
	/// and the TodayText colour at 0.3 alpha. purchasedText fades to TodayText at 0.5 alpha when
	/// the purchase key exists, and to transparent otherwise. Classic hides that child, shows its
	/// Unlock Text and makes both the badge and purchasedText transparent.
	/// </summary>
	public void checkBadge(string themeName,string achievementId,Dictionary<string,object> changeingTheme)
	{
		if (themeName != "Classic") {
			title.GetChild (0).gameObject.SetActive (true);

			if (PlayerPrefs.HasKey (achievementId)) {
				desc.GetComponent<Text> ().text = (string)changeingTheme ["Unlock Text"];

				Color desiredColor = ((Dictionary<string,Color>)changeingTheme["ThemeColors"])["Badge"];
				desiredColor.a = 1.0f;

				badge.DOColor (desiredColor, 0.2f);
			} else {
				desc.GetComponent<Text> ().text = checkText (themeName, (int)changeingTheme ["Count"]);

				Color desiredColor = ((Dictionary<string,Color>)changeingTheme["ThemeColors"])["TodayText"];
				desiredColor.a = 0.3f;

				badge.DOColor (desiredColor, 0.2f);
			}
				
			if (PlayerPrefs.HasKey (themeName)) {
				Color desiredColor = ((Dictionary<string,Color>)changeingTheme["ThemeColors"])["TodayText"];
				desiredColor.a = 0.5f;

				purchasedText.DOColor (desiredColor, 0.5f);
			} else {
				Color desiredColor =((Dictionary<string,Color>)changeingTheme["ThemeColors"])["Background"];
				desiredColor.a = 0.0f;
				purchasedText.DOColor(desiredColor,0.2f);
			}
		} else {
			title.GetChild (0).gameObject.SetActive (false);

			desc.GetComponent<Text> ().text = (string)changeingTheme ["Unlock Text"];

			Color desiredColor =((Dictionary<string,Color>)changeingTheme["ThemeColors"])["Background"];
			desiredColor.a = 0.0f;
			badge.DOColor (desiredColor,0.2f);

			purchasedText.DOColor(desiredColor,0.2f);
		}
	}

	public void infoButtonClicked()
	{
		if (anim) {
			return; 
		}

		string themeName = ThemeManagerScript.instance.themeNameList[currentIndex];

		// The info panel does not open while a title button sits in the dragging holder, or for
		// Classic.
		if (TitleAnimationManagerScript.instance.draggingButtonHolder.childCount != 0 || themeName == "Classic") {
			return;
		}

		// Theme panel input stays off until the close transition in infoCloseButtonClicked
		// completes.
		GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		SoundManagerScript.instance.playTapSound ();
		Transform panel = GameManagerScript.instance.infoPanel.transform.GetChild (0);

		// mathematiciansNames and themeNameInfo are read with currentIndex, so both must follow
		// the order of themeNameList.
		panel.GetChild(0).GetChild(0).GetComponent<Text>().text = ThemeManagerScript.instance.mathematiciansNames[currentIndex];
		panel.GetChild(0).GetChild(1).GetComponent<Text>().text = ThemeManagerScript.instance.themeNameInfo[currentIndex];

		ThemeManagerScript.instance.applyTheme (themeName, panel.gameObject, false);

		Sequence s = TweenTransitions.instance.infoOpenTrasition ();

		s.OnComplete (() => {

		});
			
	}

	public void infoCloseButtonClicked()
	{
		GameManagerScript.instance.infoPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		SoundManagerScript.instance.playTapSound ();

		// The bump plays on whatever object the EventSystem currently has selected.
		Sequence s1 = TweenAnimations.instance.ChildBump (EventSystem.current.currentSelectedGameObject);

		s1.OnComplete (()=>{
			// The close transition starts only after the bump, and theme panel input returns only
			// after the close finishes.
			Sequence s = TweenTransitions.instance.infoCloseTrasition ();

			s.OnComplete(()=>{
				GameManagerScript.instance.themePanel.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			});
		});
	}

	public void learnMoreButtonClicked()
	{
		// Builds an article address from the name at currentIndex; EscapeUriString percent-encodes
		// characters such as spaces before Application.OpenURL opens it.
		string url = "https://en.wikipedia.org/wiki/" + ThemeManagerScript.instance.mathematiciansNames [currentIndex];

		url = System.Uri.EscapeUriString (url);

		print (url);

		Application.OpenURL (url);
	}
}
