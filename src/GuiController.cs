/*
 * Runs the race HUD and the end-of-race flow. Start resets the shared static flags, and each frame
 * GameManager swaps panels according to pause, gameOver and missionComplete, which LapSystem sets
 * at the finish. A win plays the finish poses, advances the championship round pref, and two
 * seconds later adds 200 to Reward and opens the mission-complete panel. BtnController routes
 * button names according to which panel is active and sets loadedLevelName before enabling the
 * loading panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AdsManagerAPI;


public class GuiController : MonoBehaviour {

	//Class to manage the GameOver & Status GUI

	public GameObject THREtwoOneGo;

	/// <summary>
	/// These are static so LapSystem and Knockout_Cycle can read and set them; statics survive
	/// scene reloads, so Start clears them.
	/// </summary>
	public static bool gameOver;
	public static bool missionComplete;


	public GameObject loadingPanel;
	public GameObject ObjectivePanel;

	public GameObject GamePlayPanel;
	public GameObject PausePanel;
	public GameObject GameOverPanel;
	public GameObject MissionCompletePanel;


	//To manage total message and decide to show message is LevelSelection
	public string[] message;



	//MissionCompleteDialog
	public Text missionBonusText;
	public Text timeBonusText;
	public Text totalScoreText;

	//GameOver Reason Text
	public Text gameOverReasonText;
	public static string strGameOverReason;
		
	private bool isMissionCompleteApear;

	public static bool isPauseOpen;
	public static bool isPauseClose;


	//Sound Effect On Panel
	public AudioClip[] typingSound;



	[HideInInspector]
	public Animator anim;




	//For Enemy Animation
	[HideInInspector]
	public GameObject[] enemies;
	 Animator enemyAnim;



	//Display Player Position On Label 
	public Text txt_playerPosition;
	public Text go_txt_playerPosition;

	/// <summary>
	/// Lap count for the race; LapSystem ends the race when its lap number equals this value.
	/// </summary>
	public static int rand;

	public GameObject[] flags;
	/// <summary>
	/// Ensures ads are requested once per scene rather than on every frame an end panel stays up.
	/// </summary>
	bool isShown;

	public float letterPause = 0.2f;

	string currentWord = string.Empty;


	void OnSounds()
	{

		THREtwoOneGo.SetActive (true);
	}
	/// <summary>
	/// Calls OnSounds one second after enabling, then shows only the flag at index countryID minus
	/// one. flags needs eight entries, and an ID outside 1 to 8 leaves the flags as they were.
	/// </summary>
	void OnEnable()
	{

		Invoke ("OnSounds", 1);
		

		if (PlayerPrefs.GetInt("countryID") == 1) 
		{
			flags [0].SetActive (true);
			flags [1].SetActive (false);
			flags [2].SetActive (false);
			flags [3].SetActive (false);
			flags [4].SetActive (false);
			flags [5].SetActive (false);
			flags [6].SetActive (false);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 2) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (true);
			flags [2].SetActive (false);
			flags [3].SetActive (false);
			flags [4].SetActive (false);
			flags [5].SetActive (false);
			flags [6].SetActive (false);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 3) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (false);
			flags [2].SetActive (true);
			flags [3].SetActive (false);
			flags [4].SetActive (false);
			flags [5].SetActive (false);
			flags [6].SetActive (false);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 4) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (false);
			flags [2].SetActive (false);
			flags [3].SetActive (true);
			flags [4].SetActive (false);
			flags [5].SetActive (false);
			flags [6].SetActive (false);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 5) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (false);
			flags [2].SetActive (false);
			flags [3].SetActive (false);
			flags [4].SetActive (true);
			flags [5].SetActive (false);
			flags [6].SetActive (false);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 6) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (false);
			flags [2].SetActive (false);
			flags [3].SetActive (false);
			flags [4].SetActive (false);
			flags [5].SetActive (true);
			flags [6].SetActive (false);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 7) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (false);
			flags [2].SetActive (false);
			flags [3].SetActive (false);
			flags [4].SetActive (false);
			flags [5].SetActive (false);
			flags [6].SetActive (true);
			flags [7].SetActive (false);
		}
		else if (PlayerPrefs.GetInt("countryID") == 8) 
		{
			flags [0].SetActive (false);
			flags [1].SetActive (false);
			flags [2].SetActive (false);
			flags [3].SetActive (false);
			flags [4].SetActive (false);
			flags [5].SetActive (false);
			flags [6].SetActive (false);
			flags [7].SetActive (true);
		}
	}
	void Start () {

		AdsManager.Instance.HideBanner ();
		anim = GameObject.FindWithTag ("Player").GetComponent<Animator>();

		foreach (GameObject enemy in enemies) {
			enemyAnim = enemy.GetComponent<Animator> ();
		}

		strGameOverReason ="You must tap  'Quickly'  to win the Race !!!";

		// Caps the stored level at 7, so TypeText never indexes message above 7.
		if(PlayerPrefs.GetInt("SelectLevel")>=7){

			PlayerPrefs.SetInt("SelectLevel",7);
		}
		PlayerPrefs.SetInt ("SelectDog", PlayerSelection_Script.BIKEIndex);
		// Time scale carries over from the previous scene, so it and the statics are reset here
		// before the race starts.
		Time.timeScale = 1;
		pause = false;
		gameOver = false;
		missionComplete = false;
		isMissionCompleteApear = false;
		PlayerPrefs.SetInt ("missionComplete",0);
		// Integer Random.Range excludes its upper bound, so a free-style race has 2, 3 or 4 laps,
		// while a championship race always has 2. Any other mode keeps the previous rand.
		if(LevelSelection_Script.modeSelection=="FreeStyle"){
			rand = Random.Range (2,5);
		}else if(LevelSelection_Script.modeSelection=="ChampionShip"){
			rand = 2;
		}

	}

	/// <summary>
	/// Pause takes precedence over the end states. gameOver swaps panels at once, while
	/// missionComplete schedules the dialogue only once through isMissionCompleteApear.
	/// </summary>
	void GameManager(){

		//To Show Pause Panel
		if (pause) {
			PausePanel.SetActive (true);
		} else if (gameOver) {
			//To show GameOver panel
			PausePanel.SetActive (false);
			GamePlayPanel.SetActive (false);
			GameOverPanel.SetActive (true);
			if (!isShown) {
				
				AdsManager.Instance.ShowBanner ();
				AdsManager.Instance.ShowInterstitial ();
				isShown = true;
			}

		} else if (missionComplete) {
			PausePanel.SetActive (false);
			GamePlayPanel.SetActive (false);
			if (!isMissionCompleteApear) {

				isMissionCompleteApear = true;
				Invoke ("MissionCompleteDialogueApear", 0.5f);
			}
			if (!isShown) {
				
				AdsManager.Instance.ShowBanner ();
				AdsManager.Instance.ShowInterstitial ();
				isShown = true;
			}
		}
	}
	/// <summary>
	/// Disables the player and enemy animation scripts so they stop setting Animator bools. It then
	/// sets Final and clears every stroke bool to play the finish pose.
	/// </summary>
	void Ruk(){
		GameObject.FindWithTag ("Player").GetComponent <PlayerAnimator> ().enabled = false;
		anim.SetBool ("Final", true);
		anim.SetBool ("Swimming", false);
		anim.SetBool ("Scuba swim", false);
		anim.SetBool ("Breast stroke", false);
		anim.SetBool ("Back stroke", false);
		anim.SetBool ("Butterfly", false);

		foreach (GameObject enemy in enemies) {
			enemy.GetComponent <AIAnimator> ().enabled = false;
			enemyAnim = enemy.GetComponent<Animator> ();
			enemyAnim.SetBool ("Final", true);
			enemyAnim.SetBool ("Swimming", false);
			enemyAnim.SetBool ("Scuba swim", false);
			enemyAnim.SetBool ("Breast stroke", false);
			enemyAnim.SetBool ("Back stroke", false);
			enemyAnim.SetBool ("Butterfly", false);
		}

	}

	void MissionCompleteDialogueApear()
	{
		// Ruk is invoked with no delay and the panel appears two seconds later, which leaves time
		// for the finish animation.
		Invoke ("Ruk", 0f);
		Invoke ("MissionCompleteShow", 2.0f);
		// Advances the championship round by one, from 1 up to 5; round 5 is left as is.
		if (LevelSelection_Script.modeSelection == "ChampionShip") {
			if (PlayerPrefs.GetInt ("round") == 1) {
				PlayerPrefs.SetInt ("round", 2);

			} else if (PlayerPrefs.GetInt ("round") == 2) {

				PlayerPrefs.SetInt ("round", 3);

			} else if (PlayerPrefs.GetInt ("round") == 3) {

				PlayerPrefs.SetInt ("round", 4);

			} else if (PlayerPrefs.GetInt ("round") == 4) {

				PlayerPrefs.SetInt ("round", 5);

			}

		}
	}
	/// <summary>
	/// Appends one character of the level's message per step, waiting a frame plus letterPause
	/// seconds between letters. While ActiveObjects.activewait is false, it restores normal time
	/// scale on every letter except the last.
	/// </summary>
	IEnumerator TypeText () {
		
		foreach (char letter in message[PlayerPrefs.GetInt("SelectLevel")].ToCharArray()) {
			currentWord += letter;

			if (!ActiveObjects.activewait) {

				if (currentWord.Length == message[PlayerPrefs.GetInt("SelectLevel")].Length) {

				} else {
					Time.timeScale=1;
				}
			}

			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
	}

	void MissionCompleteShow(){
		// Each mission complete adds 200 to the persisted Reward total, which Update shows in
		// totalScoreText.
		PlayerPrefs.SetInt("Reward",PlayerPrefs.GetInt("Reward")+200);
		MissionCompletePanel.SetActive (true);
	}
	public static bool pause = false;

	void Update(){
		// The cast binds before the multiplication, so an activation time of 3.7 shows as 30, not
		// 37.
		timeBonusText.text = (int)BombDisposeTimer.activationTime * 10 + string.Empty;

		totalScoreText.text = PlayerPrefs.GetInt("Reward") + string.Empty;
		
		gameOverReasonText.text = strGameOverReason;
		
		GameManager ();

		// Place 1 is also written to txt_playerPosition. The second chain always writes to
		// go_txt_playerPosition: for example, 2 gives 2nd, 3 gives 3rd and 4 gives 4th.
		if (gameOver || missionComplete) {

			if (LapSystem.PlayerPosition == 1) {
				txt_playerPosition.text = LapSystem.PlayerPosition + "st";
			}

			if (LapSystem.PlayerPosition == 2) {
				go_txt_playerPosition.text = LapSystem.PlayerPosition + "nd";
			} else if (LapSystem.PlayerPosition == 3) {
				go_txt_playerPosition.text = LapSystem.PlayerPosition + "rd";
			} else {
				go_txt_playerPosition.text = LapSystem.PlayerPosition + "th";
			}
		}


	}

	/// <summary>
	/// GameObject.Find returns only active objects, so each block acts only while its panel is
	/// shown. The blocks are checked in order within one call, so Pause activates PausePanel before
	/// that block runs, where Pause matches no branch.
	/// </summary>
	public void BtnController(string btnName)
	{
		
		if (GameObject.Find ("GamePlayPanel")) {

			if (btnName == "Pause")
			{
				isPauseOpen = true;
				GamePlayPanel.SetActive (false);
				PausePanel.SetActive (true);
				pause = true;
				AdsManager.Instance.ShowBanner ();
				// A time scale of zero freezes physics and scaled timers until Resume sets it back
				// to 1.
				Time.timeScale = 0;
			} 
		}
		if (GameObject.Find ("GameOverPanel")) {
			if (btnName == "Restart") {
				// Restores normal time before the load so that scaled time runs in the next scene.
				Time.timeScale = 1;
				LevelSelection_Script.loadedLevelName = "GamePlay";
				loadingPanel.SetActive (true);
			} else if (btnName == "Menu") {
				LevelSelection_Script.loadedLevelName = "Menu";
				loadingPanel.SetActive (true);
			}else if (btnName == "Video") {
				LevelSelection_Script.loadedLevelName = "Menu";
				loadingPanel.SetActive (true);
			}
		}

		if (GameObject.Find ("PausePanel")) {
			isPauseOpen = true;
			if (btnName == "Resume") {
				pause = false;
				GamePlayPanel.SetActive (true);
				PausePanel.SetActive (false);
				Time.timeScale = 1;
				AdsManager.Instance.HideBanner ();

			} else if (btnName == "Restart") {
				Time.timeScale = 1;
				LevelSelection_Script.loadedLevelName = "GamePlay";
				loadingPanel.SetActive (true);
				AdsManager.Instance.ShowInterstitial ();
			} else if (btnName == "Menu") {
				Time.timeScale = 1;
				LevelSelection_Script.loadedLevelName = "Menu";
				loadingPanel.SetActive (true);
				AdsManager.Instance.ShowInterstitial ();
			} 
		}

		if (GameObject.Find ("MissionCompletePanel")) {
			if (btnName == "Next") {
				Time.timeScale = 1;
				LevelSelection_Script.loadedLevelName = "GamePlay";
				loadingPanel.SetActive (true);
			} else if (btnName == "Menu") {
				LevelSelection_Script.loadedLevelName = "Menu";
				loadingPanel.SetActive (true);
			}
		}
	}
}
