using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Counter counts every trigger entry by any racer, while Lnum counts only the player's laps.
/// </summary>
public class LapSystem : MonoBehaviour {
	//Class to handle the lap information thanks to a collider (room)

	//Lap counter to increment in other classes
	public Text Lapcounter;
	public static int Lnum=0;
	public static int PlayerPosition=0;

	void Start(){

		AudioListener.volume = 1;
		Lnum = 0;
		PlayerPosition = 0;
		Knockout_Cycle.Counter = 0;
				Lapcounter.text = GuiController.rand+ "";

	}

	void OnTriggerEnter (Collider col)
	{
		// Incremented before the tag check, so the player's own crossing is counted too.
		Knockout_Cycle.Counter++;

		if (col.transform.tag == "Player")
		{	
			if (GuiController.missionComplete == false && GuiController.gameOver == false) {	
				Lnum += 1;
			}
		}
			if (LevelSelection_Script.modeSelection == "ChampionShip") {
				Debug.Log ("GuiController.rand :" + GuiController.rand + "Lnum :" + Lnum);
				if (GuiController.rand == Lnum && col.gameObject.name.Contains ("Player")) { //end of the race

					// Knockout_Cycle hides one opponent for each "Cycle" pref set, so fewer racers enter each lap.
					int racers = 6 - PlayerPrefs.GetInt ("Cycle 2") - PlayerPrefs.GetInt ("Cycle 3") - PlayerPrefs.GetInt ("Cycle 4") - PlayerPrefs.GetInt ("Cycle 5");
					// A win needs Counter == racers*(Lnum-1) + 1, meaning one entry per racer for each earlier
					// lap plus the player arriving first. For example, a 3-lap race of six is won only at 13.
					if (Knockout_Cycle.Counter == ((racers - 1) * (Lnum - 1)) + Lnum) { //Mission Complete
						GuiController.missionComplete = true; //Enable Mission complete window
					} else { 
						GuiController.gameOver = true; //Enable Game over window
					}

					if (Lnum > 1) {
						// Place is the number of entries on the final lap. For example, 3 laps of six
						// with Counter 15 gives 15 - 12 = 3rd.
						PlayerPosition = Knockout_Cycle.Counter - (racers * (Lnum - 1));
					} else {
						PlayerPosition = Knockout_Cycle.Counter;
					}

					Debug.Log ("PlayerLabel Pos : " + PlayerPosition);
				} 
			}
		if (LevelSelection_Script.modeSelection == "FreeStyle") {
			if (GuiController.rand == Lnum && col.gameObject.name.Contains ("Player")) { //end of the race
				if ((Knockout_Cycle.Counter) == 5 * (Lnum - 1) + Lnum) {
						GuiController.missionComplete = true;
					} else {
						GuiController.gameOver = true;
					}
				if (Lnum > 1) {
					PlayerPosition = Knockout_Cycle.Counter - (6 * (Lnum - 1));
				} else {
					PlayerPosition = Knockout_Cycle.Counter;
				}
			}
		}
	}

	void Update ()
		{
			//Disable Collider when Mission complete or Game over
		if (GuiController.gameOver == true || GuiController.missionComplete == true) 
			{
				// Stops further laps from counting once the race has ended.
				GetComponent<Collider> ().enabled = false;
			}
			Lapcounter.text = Lnum+"/" + GuiController.rand+"";
				// The race is lost once Counter reaches rand*5 (10 for 2 laps), unless it is
				// already won.
				if (Knockout_Cycle.Counter >= GuiController.rand*5 && GuiController.missionComplete==false){
					GuiController.gameOver = true;
				}

		}
}
