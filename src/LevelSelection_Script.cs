/*
 * Handles the mode and swim-style menus. The chosen mode goes into the static modeSelection, which
 * GuiController, LapSystem and Knockout_Cycle read during the race, and the style goes into a
 * pref. loadedLevelName is set before loading is enabled to start GamePlay, while Championship
 * opens the tournament panel instead of loading directly.
 */
using UnityEngine;
using UnityEngine.UI;
using AdsManagerAPI;



public class LevelSelection_Script : MonoBehaviour {

	public GameObject loading;
	public GameObject Tourni;
	public GameObject DogSelection;
	public GameObject SelectMode;
	public static string loadedLevelName;//name of the Scene to load
	public static string modeSelection;

	public GameObject selectionbikes;
	public GameObject SelectModeStyles;

	void Start () {
	}

	void Update ()
	{
		// Every frame marks the selected bike index 0 to 4 as GO1 to GO5 in prefs; other indexes
		// write nothing.
		if (PlayerSelection_Script.BIKEIndex == 0) {
			PlayerPrefs.SetInt ("GO1", 1);

		} else if (PlayerSelection_Script.BIKEIndex == 1) {
			PlayerPrefs.SetInt ("GO2", 1);
		} else if (PlayerSelection_Script.BIKEIndex == 2) {
			Debug.Log ("eade");
			PlayerPrefs.SetInt ("GO3", 1);
		} else if (PlayerSelection_Script.BIKEIndex == 3) {
			PlayerPrefs.SetInt ("GO4", 1);
		} else if (PlayerSelection_Script.BIKEIndex == 4) {
			PlayerPrefs.SetInt ("GO5", 1);
		}
	}

	public void Back()
	{
		DogSelection.SetActive (true);
		this.gameObject.SetActive (false);
		selectionbikes.SetActive (true);
	}
	public void FreeStyle()
	{
		
			SelectModeStyles.SetActive (true);
			modeSelection = "FreeStyle";
			SelectMode.SetActive (false);
		
	}
	public void ChampionShip()
	{
		modeSelection = "ChampionShip";

		// loadedLevelName is set here, but the load starts only when a round button on the
		// tournament panel enables loading.
		loadedLevelName = "GamePlay";
		Tourni.SetActive (true);
		SelectMode.SetActive (false);

	}

	public void ButterFly()
	{
		// The five style buttons store the values 1 to 5 under the style pref, one value per
		// button, before starting the load.
		PlayerPrefs.SetInt("style",1);
		SelectModeStyles.SetActive (false);
		loadedLevelName = "GamePlay";
		loading.SetActive (true);
	}
	public void BackStroke()
	{
		PlayerPrefs.SetInt("style",2);
		SelectModeStyles.SetActive (false);
		loadedLevelName = "GamePlay";
		loading.SetActive (true);
	}
	public void BreastStroke()
	{
		PlayerPrefs.SetInt("style",3);
		SelectModeStyles.SetActive (false);
		loadedLevelName = "GamePlay";
		loading.SetActive (true);
	}
	public void ScobeSwim()
	{
		PlayerPrefs.SetInt("style",4);
		SelectModeStyles.SetActive (false);
		loadedLevelName = "GamePlay";
		loading.SetActive (true);
	}
	public void FreeStyleAnim()
	{
		PlayerPrefs.SetInt("style",5);
		SelectModeStyles.SetActive (false);
		loadedLevelName = "GamePlay";
		loading.SetActive (true);
	}


}
