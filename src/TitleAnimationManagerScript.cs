using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleAnimationManagerScript : MonoBehaviour {

	public float size = 114.0f;

	public Transform dropZone;
	public Transform draggingButtonHolder;

	public GameObject placeholderPrefab;

	bool timerStart;
	float totalTime;

	public static TitleAnimationManagerScript instance;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
	}

	void Update()
	{
		if (timerStart) {
			totalTime -= Time.deltaTime;

			if (totalTime < 0) {
				print ("coming to timer");
				stopTimer ();

				StartCoroutine (resetAllPosition());
			}
		}
	}


	// start timer if the word is shown properly
	public void startTimer()
	{
		timerStart = true;
		totalTime = Constants.titleResetTime;
	}

	// stop timer if it is reset
	public void stopTimer()
	{
		timerStart = false;
		totalTime = Constants.titleResetTime;
	} 

	// check if all the placed button are of same id or not
	public void checkStartTimer()
	{
		int buttonNo = dropZone.childCount;

		if (buttonNo <= 6) {
			for(int i = 0; i < buttonNo; i++)
			{
				TitleButtonDragScript tbds = dropZone.GetChild(i).GetComponent<TitleButtonDragScript>();

				if (tbds == null) {
					stopTimer ();
					return;
				}
			}

			startTimer (); // if all the buttons are same(placed properly) start Timer
		}
	}

	// reseting all the buttons position to desired place (in anagram mode)
	IEnumerator resetAllPosition()
	{
        Fabric.Answers.Answers.LogCustom("Title Button Exchanged");

		for(int i = 0; i < dropZone.childCount; i++)  //reseting the position for normal buttons
		{
			TitleButtonDragScript tbds = dropZone.GetChild(i).GetComponent<TitleButtonDragScript>();

			if (tbds.tag.Contains("Button")) {

				GameObject newPlaceholder = Instantiate (placeholderPrefab);
				newPlaceholder.transform.SetParent (dropZone);
                newPlaceholder.transform.SetSiblingIndex(i);
				newPlaceholder.GetComponent<LayoutElement> ().preferredWidth = size;
				newPlaceholder.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

				tbds.transform.SetParent (draggingButtonHolder);
				tbds.isDragging = true;
			}
		}

		yield return new WaitForEndOfFrame ();

		for (int i = 0; i < draggingButtonHolder.childCount; i++)
		{
			TitleButtonDragScript tbds = draggingButtonHolder.GetChild(i).GetComponent<TitleButtonDragScript>();
			tbds.placeholder = dropZone.GetChild(tbds.nativeSibIndex).gameObject;
			tbds.initializeResetPosition ();
		}
	}
}
