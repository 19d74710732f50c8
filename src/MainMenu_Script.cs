/*
 * Runs the main menu. Start shows the banner, keeps the screen awake and clears the knockout
 * counter. Play opens country selection after a one-second delay, Rate and More both open the
 * store listing for this app's bundle identifier, and Escape quits.
 */
using UnityEngine;
using AdsManagerAPI;

public class MainMenu_Script : MonoBehaviour {

	////Class of the main menu
	public GameObject Bi_CycleSelection;
	public GameObject Country_selection;
	public GameObject Menu;
	public GameObject selectionbikes;


	void Start () 
	{

		AdsManager.Instance.ShowBanner ();
		AudioListener.volume = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Knockout_Cycle.Counter = 0;


	}
	public void Gellary()
	{
		this.gameObject.SetActive (false);
		Bi_CycleSelection.SetActive (true);


	}
	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			
			Application.Quit ();

		}
	}

	public void BtnController(string btnName)
	{
		switch (btnName)
		{
		case "Play":
			Invoke ("PlayButton", 1f);
			break;
		case "Rate":
			Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
			break;
		case "More":
			Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
			break;
		}
	}
	void PlayButton()
	{
		Country_selection.SetActive (true);
		Menu.SetActive (false);
		this.gameObject.SetActive (false);

	}

}
