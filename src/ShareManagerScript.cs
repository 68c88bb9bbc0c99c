/*
 * Builds share messages and pictures and opens the native share sheet. Each share coroutine first
 * switches between the count panel and the question panel and applies the current theme to this
 * object. It then fills its texts from the score, question or game managers and waits for the end
 * of the frame, so that getScreenShot captures the updated UI before share opens the sheet. The
 * other managers are reached through their static instance fields, so they must exist before any
 * coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using System.IO;
using Fabric.Answers;

public class ShareManagerScript : MonoBehaviour {

	public Text leftCount;
	public Text rightCount;
	public Text leftText;
	public Text rightText;
	public Text expactedAnswer;
	public Transform numberHolder;
	public Text usingAll;
	public Camera TextureCamea;
	public Transform countObject;
	public Transform questionDetailObject;

	public static ShareManagerScript instance;

	/// <summary>
	/// Keeps the first instance; a later copy leaves instance unchanged but is not destroyed.
	/// </summary>
	void Awake(){
		if (instance == null)
			instance = this;
		
	}

	public void ShareAppShareSheet()
	{
		ShareSheet _shareSheet = new ShareSheet();
		_shareSheet.Text       = "Hey! Now I am playing Fourte by @puzzlestudio Check it out! \n http://studio.example/";
		// Anchors the sheet's popover at the last touch position before the sheet is shown.
		NPBinding.UI.SetPopoverPointAtLastTouchPosition();

		NPBinding.Sharing.ShowView(_shareSheet, OnFinishedSharing);
	}

	/// <summary>
	/// Runs after the sheet closes, whatever the result; it prints the result and logs the same
	/// event each time.
	/// </summary>
	void OnFinishedSharing(eShareResult _result)
	{
		print(_result);
		Answers.LogCustom("Share Finished");
	}

	public IEnumerator askYourfriends()
	{
		countObject.gameObject.SetActive (false);
		questionDetailObject.gameObject.SetActive (true);

		Answers.LogCustom ("Ask Your Friends");

		ThemeManagerScript.instance.applyTheme (ThemeManagerScript.instance.getCurrentThemeName (), this.gameObject, false);

		string question = string.Empty;
		// Writes each number into the matching child of numberHolder, so numberHolder needs at
		// least as many children as the list has numbers. The numbers are also joined with commas
		// and no trailing comma, so {1, 2, 3, 4} becomes "1,2,3,4".
		for (int i = 0; i < QuestionManager.instance.question.questionList.Length; i++) {
			numberHolder.GetChild (i).GetComponentInChildren<Text> ().text = QuestionManager.instance.question.questionList [i].ToString ();
			question += QuestionManager.instance.question.questionList [i].ToString ();
			if (i != QuestionManager.instance.question.questionList.Length - 1) {
				question += ",";
			}
		}

		usingAll.text = HowToPlayManager.instance.changeTextColor (ThemeManagerScript.instance.currentTheme ["ButtonOprator"], usingAll.text);

		expactedAnswer.text = GameManagerScript.instance.staticExpactedAnswer.GetComponent<Text> ().text;

		string shareText = "Hey, can you help me with this Fourte puzzle: Make " + expactedAnswer.text + " Using " + question + "? @puzzlestudio \n http://studio.example/";
		// Waits until the frame has rendered, so the texts set above are drawn before the camera
		// is captured.
		yield return new WaitForEndOfFrame ();
		share(shareText, getScreenShot ());
	}
		
	/// <summary>
	/// Returns null when no file exists at filePath.
	/// </summary>
	public Texture2D LoadPNG(string filePath) {

		Texture2D tex = null;
		if (File.Exists (filePath)) {
			byte[] fileData = File.ReadAllBytes (filePath);
			tex = new Texture2D (2, 2);
			tex.LoadImage (fileData); //..this will auto-resize the texture dimensions.
		}
		return tex;
	}
	public IEnumerator shareCrackedCounts()
	{
		countObject.gameObject.SetActive (true);
		questionDetailObject.gameObject.SetActive (false);

		Answers.LogCustom ("Share Cracked Count");

		ThemeManagerScript.instance.applyTheme (ThemeManagerScript.instance.getCurrentThemeName (), this.gameObject, false);

		leftCount.text = ScoreManager.instance.getTodayScore ().ToString();
		leftText.text = "Today";
		rightText.text = "Total";
		rightCount.text = ScoreManager.instance.getTotalScore ().ToString();
		yield return new WaitForEndOfFrame ();
		// The total is compared as text: "0" and "1" take the singular "puzzle" and every other
		// string takes the plural.
		if (rightCount.text != "1" && rightCount.text != "0") {
			share ("Hey, I just finished " + rightCount.text + " puzzles from Fourte. Can you beat me? @puzzlestudio \n http://studio.example/", getScreenShot());
		} else {
			share ("Hey, I just finished " + rightCount.text + " puzzle from Fourte. Can you beat me? @puzzlestudio \n http://studio.example/", getScreenShot());
		}

	}

	public IEnumerator shareTimerScoreCounts()
	{
		countObject.gameObject.SetActive (true);
		questionDetailObject.gameObject.SetActive (false);

		Answers.LogCustom ("Share Timer Count");

		ThemeManagerScript.instance.applyTheme (ThemeManagerScript.instance.getCurrentThemeName (), this.gameObject, false);

		leftCount.text = GameManagerScript.instance.gameOverScoreText.GetComponent<Text> ().text;
		leftText.text = "Score";
		rightText.text = "Average";
		rightCount.text = GameManagerScript.instance.averageScoreText.GetComponent<Text> ().text;
		yield return new WaitForEndOfFrame ();
		// Uses the same singular rule as shareCrackedCounts, applied to the score text.
		if (leftCount.text != "1" && leftCount.text != "0") {
			share ("Hey, I just scored " + leftCount.text + " points from Fourte. Can you beat me? @puzzlestudio \n http://studio.example/", getScreenShot());
		} else {
			share ("Hey, I just scored " + leftCount.text + " point from Fourte. Can you beat me? @puzzlestudio \n http://studio.example/", getScreenShot());
		}

	}

	/// <summary>
	/// Renders TextureCamea into its target texture and copies the 1024x512 block at the lower left
	/// of that texture into a new texture. It then resets RenderTexture.active, so later reads go
	/// back to the screen. A fresh texture is created on every call.
	/// </summary>
	public Texture2D getScreenShot() {
		RenderTexture.active = TextureCamea.targetTexture;
		TextureCamea.Render();
		Texture2D texture = new Texture2D(1024, 512, TextureFormat.RGBA32, false);
		texture.ReadPixels(new Rect(0, 0, 1024, 512), 0, 0, false);
		texture.Apply();
		RenderTexture.active = null;
		return texture;
	}

	public void share(string text ,Texture2D texture = null)
	{
		ShareSheet _shareSheet = new ShareSheet();

		// Without a texture, only the text is shared.
		if (texture != null)
		{
			_shareSheet.AttachImage(texture);
		}
		_shareSheet.Text       = text;

		NPBinding.UI.SetPopoverPointAtLastTouchPosition ();

		NPBinding.Sharing.ShowView(_shareSheet, OnFinishedSharing);
	}
}
