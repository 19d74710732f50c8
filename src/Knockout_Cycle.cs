/*
 * Hides championship opponents knocked out in earlier rounds, using persisted "Cycle" prefs as the
 * shared record. LapSystem reads the same prefs to count the remaining racers.
 */
using UnityEngine;

public class Knockout_Cycle : MonoBehaviour {
	public static int Counter;
	public bool Knockout;
	public GameObject Dalmatian;
	public GameObject dog1;
	public GameObject Chart;
	public GameObject Dobermann;
	public GameObject Dobermann1;
	GameObject Dogplayer;
	
	// Use this for initialization
	void Start () {

		Knockout = false;
		Counter = 0;
		Dogplayer = GameObject.FindGameObjectWithTag ("Player");

	}
	
	// Update is called once per frame
	void Update () {

		// While missionComplete holds, each frame maps the stored round (2 to 5) to one Cycle
		// flag. GuiController advances the round half a second after a win, so later frames can
		// also see the next round number. Set flags persist, so the opponent stays hidden in later
		// races.
		if (LevelSelection_Script.modeSelection == "ChampionShip") {
			// Eliminating the dog cycles based on the rounds in championship  
			if (PlayerPrefs.GetInt ("round") == 2 && GuiController.missionComplete == true) {
				PlayerPrefs.SetInt ("Cycle 2", 1);
			}
			if (PlayerPrefs.GetInt ("round") == 3 && GuiController.missionComplete == true) {
				PlayerPrefs.SetInt ("Cycle 4", 1);
			}
			if (PlayerPrefs.GetInt ("round") == 4 && GuiController.missionComplete == true) {
				PlayerPrefs.SetInt ("Cycle 3", 1);
			}
			if (PlayerPrefs.GetInt ("round") == 5 && GuiController.missionComplete == true) {
				PlayerPrefs.SetInt ("Cycle 5", 1);
			}

			if (PlayerPrefs.GetInt ("Cycle 2") == 1) {
				Dalmatian.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("Cycle 4") == 1) {
				dog1.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("Cycle 3") == 1) {
				Chart.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("Cycle 5") == 1) {
				Dobermann.SetActive (false);
			}
		}
	}
}
