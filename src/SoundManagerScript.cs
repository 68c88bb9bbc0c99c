/*
 * Plays the sound effects and background music and stores the sound and music switches in
 * PlayerPrefs under "Sound" and "Music". A value of 1 means on; a missing key counts as on and is
 * written as 1. The toggle methods read the stored state, restyle their button with a theme colour
 * and a tag of the same key name, then store the flipped value and log it to Answers. Each play
 * method checks the sound switch first. Colours come from
 * ThemeManagerScript.instance.currentTheme, so that manager must be ready before any button is
 * restyled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Fabric.Answers;

public class SoundManagerScript : MonoBehaviour {

	public RectTransform musicButton;
	public RectTransform soundButton;

	public AudioSource tapSound;
	public AudioSource dragSound;
	public AudioSource dingSound;
	public AudioSource wrongSound;
	public AudioSource timerSound;
	public AudioSource crackedSound;
	public AudioSource achievSound;
	public static SoundManagerScript instance;

	void Awake ()
	{
		if (instance == null)
			instance = this;
	}

	/// <summary>
	/// Only restyles buttons to their off look; a button whose switch is on keeps whatever look it
	/// already has. It also fades the background music to match the music switch.
	/// </summary>
	public void checkSoundButton()
	{
		if (!soundIsOn()) 
		{
			soundButton.GetComponentInChildren<Text> ().text = "Sound Off";
			soundButton.GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme ["NumbersDisable"];
			soundButton.tag = "NumbersDisable";
		}
		if (!musicIsOn())
		{
			musicButton.GetComponentInChildren<Text> ().text = "Music Off";
			musicButton.GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme ["NumbersDisable"];
			musicButton.tag = "NumbersDisable";
			backgroundMusic (false);
		} 
		else {
			backgroundMusic (true);
		}
	}

	public void changeMusicState()
	{
	
		// The stored value before the flip decides the new state: music that was on is shown and
		// saved as off.
		bool musicOn = musicIsOn ();
		if (musicOn) {
			musicButton.GetComponentInChildren<Text> ().text = "Music Off";
			musicButton.GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme ["NumbersDisable"];
			musicButton.tag = "NumbersDisable";
		} else {
			musicButton.GetComponentInChildren<Text> ().text = "Music On";
			musicButton.GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme ["ButtonNumber"];
			musicButton.tag = "ButtonNumber";			
		}
		updateMusic (!musicOn);
		backgroundMusic (!musicOn);
	}

	public void changeSoundState()
	{
		bool soundisOn = soundIsOn ();
		if (soundisOn) {
			soundButton.GetComponentInChildren<Text> ().text = "Sound Off";
			soundButton.GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme ["NumbersDisable"];
			soundButton.tag = "NumbersDisable";
		} else {
			soundButton.GetComponentInChildren<Text> ().text = "Sound On";
			soundButton.GetComponent<Image> ().color = ThemeManagerScript.instance.currentTheme ["ButtonOprator"];
			soundButton.tag = "ButtonOprator";
		}
		updateSound (!soundisOn);
	}
	public void backgroundMusic(bool On)
	{
		// Looks up the child named "Background" on every call. A silent source is started at
		// volume 0 so the fade rises from silence. Turning music off keeps the source playing and
		// only fades it to 0 over 0.3 seconds.
		AudioSource aud = transform.FindChild ("Background").GetComponent<AudioSource> ();

		if (!aud.isPlaying)
		{
			aud.Play ();
			aud.volume = 0f;
		}
		if (On) {

			transform.FindChild ("Background").GetComponent<AudioSource> ().DOFade (1f, 0.3f);
		}else
		{
			transform.FindChild ("Background").GetComponent<AudioSource> ().DOFade (0f, 0.3f);
		}
	}

	public void playDragSound()
	{
		if(soundIsOn()){
			dragSound.Play ();
		}
	}

	public void playTapSound()
	{
		if(soundIsOn()){
			tapSound.Play ();
		}
	}

	public void playWrongSound()
	{
		if(soundIsOn()){
			wrongSound.Play ();
		}
	}

	public void playSplashScreenSound()
	{
		if(soundIsOn()){
			dingSound.Play ();
		}
	}

	public void playTimerSound()
	{
		if (soundIsOn()) {
			timerSound.Play ();
		}
	}

	public void playCrackSound()
	{
		if(soundIsOn()){
			crackedSound.Play ();

		}
	}

	public void playAchievSound()
	{
		if(soundIsOn()){
			achievSound.Play ();
		}
	}

	/// <summary>
	/// Logs the switch as the string "1" or "0", and Save writes PlayerPrefs straight away.
	/// </summary>
	public void updateSound(bool SoundOn)
	{
		Dictionary<string, object> parms = new Dictionary<string, object>();

		if (SoundOn)
		{
			parms.Add("SoundStatus", "1");
			PlayerPrefs.SetInt ("Sound", 1);
		}
		else
		{
			parms.Add("SoundStatus", "0");
			PlayerPrefs.SetInt ("Sound", 0);
		}
		Answers.LogCustom("SoundInfo",parms);
		PlayerPrefs.Save ();
	}


	public bool soundIsOn()
	{
		// Any stored value other than 1 reads as off.
		if (PlayerPrefs.HasKey ("Sound")) {
			if (PlayerPrefs.GetInt ("Sound") == 1) {
				return true;
			} else {
				return false;
			}
		} else {

			PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.Save ();
			return true;
		}
	}

	public void updateMusic(bool MusicOn)
	{
		Dictionary<string, object> parms = new Dictionary<string, object>();

		if (MusicOn)
		{
			parms.Add("MusicStatus", "1");
			PlayerPrefs.SetInt ("Music", 1);
		}
		else
		{
			parms.Add("MusicStatus", "0");
			PlayerPrefs.SetInt ("Music", 0);
		}
		Answers.LogCustom("MusicInfo",parms);
		PlayerPrefs.Save ();
	}

	public bool musicIsOn()
	{
		if (PlayerPrefs.HasKey ("Music")) {
			if (PlayerPrefs.GetInt ("Music") == 1) {
				return true;
			} else {
				return false;
			}
		} else {

			PlayerPrefs.SetInt ("Music", 1);
			PlayerPrefs.Save ();
			return true;
		}
	}



}
