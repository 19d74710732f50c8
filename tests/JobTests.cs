using System.Linq;
using AdsManagerAPI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each job of the game through the host's own scenes and commands. The scripts share static fields
/// and the stand-ins' state, so each test starts afresh and the tests of this class run one at a time.
/// </summary>
public class JobTests {
	static readonly string[] opponents = { "Dalmatian", "dog1", "Chart", "Dobermann", "Dobermann1" };

	/// <summary>
	/// Unload drops objects and pending Invokes and coroutines and clears isLoadingLevel; the
	/// statics reset here are the ones other tests change.
	/// </summary>
	public JobTests () {
		SceneRunner.Unload ();
		PlayerPrefs.DeleteAll ();
		AdsManager.Instance = new AdsManager ();
		Time.timeScale = 1;
		PlayerSelection_Script.BIKEIndex = 0;
		BombDisposeTimer.activationTime = 0;
	}

	/// <summary>
	/// The command text is the failure message when no command matches and no public declared
	/// method takes that argument.
	/// </summary>
	static void Do (params string[] commands) {
		foreach (string command in commands)
			Assert.True (Host.Do (command), command);
	}

	/// <summary>
	/// The mode is set before the load, so it is in place when the rebuilt scene's scripts first
	/// run.
	/// </summary>
	static void Open (string scene, string mode = null) {
		LevelSelection_Script.modeSelection = mode;
		Application.LoadLevelAsync (scene);
		Do ("wait 0");
	}

	/// <summary>
	/// GameObject.Find sees only objects active in hierarchy, so an inactive or missing name fails
	/// here with a null reference.
	/// </summary>
	static T Script<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// Host.Enter does nothing for a racer that is inactive or missing, or when LapLine's collider
	/// is disabled.
	/// </summary>
	static void Cross (params string[] racers) {
		foreach (string racer in racers)
			Do ("enter " + racer + " LapLine");
	}

	// The player and then every opponent finish lap 1; on lap 2 of 2 the player is first home, or
	// second behind Dalmatian.
	static void Finish (bool first) {
		Cross ("Player");
		Cross (opponents);
		// Lap 2 has only the player cross first, or Dalmatian and then the player.
		Cross (first ? new [] { "Player" } : new [] { "Dalmatian", "Player" });
	}

	[Fact]
	public void MainMenu_StartsThenEachButtonOpensItsPage () {
		// These values are set to the opposite of what the menu is expected to leave, then checked
		// after its first frame.
		Knockout_Cycle.Counter = 4;
		AudioListener.volume = 0;
		Screen.sleepTimeout = 0;
		Open ("Menu");
		Assert.True (AdsManager.Instance.bannerShown);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal (0, Knockout_Cycle.Counter);

		// BtnController is found by name on a menu script and called with the word as its one
		// string argument.
		Do ("BtnController Rate");
		Assert.Equal ("http://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, Application.openedURL);
		Application.openedURL = null;
		Do ("BtnController More");
		Assert.EndsWith ("?id=" + Application.bundleIdentifier, Application.openedURL);

		var main = Script<MainMenu_Script> ("Menu");
		// Counting the frame the press itself runs, the panels have not swapped after 0.92 s of
		// game time but have swapped after 1.02 s.
		Do ("BtnController Play", "wait 0.9");
		Assert.False (main.Country_selection.activeSelf);
		Assert.True (main.Menu.activeSelf);
		Do ("wait 0.1");
		Assert.True (main.Country_selection.activeSelf);
		Assert.False (main.Menu.activeSelf);

		Open ("Menu");
		main = Script<MainMenu_Script> ("Menu");
		Do ("Gellary");
		Assert.True (main.Bi_CycleSelection.activeSelf);
		Assert.False (main.Menu.activeSelf);

		// A wait alone does not quit; the escape command releases Escape in its first frame only.
		Open ("Menu");
		Application.quitRequested = false;
		Do ("wait 1");
		Assert.False (Application.quitRequested);
		Do ("escape");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void ModeSelection_OpensTheModeAndGoesBack () {
		Open ("Menu");
		var levels = Script<LevelSelection_Script> ("ModeSelection");
		Do ("FreeStyle");
		Assert.Equal ("FreeStyle", LevelSelection_Script.modeSelection);
		Assert.True (levels.SelectModeStyles.activeSelf);
		Assert.False (levels.SelectMode.activeSelf);

		Open ("Menu");
		levels = Script<LevelSelection_Script> ("ModeSelection");
		// Cleared so that the next assert shows ChampionShip set it.
		LevelSelection_Script.loadedLevelName = null;
		Do ("ChampionShip");
		Assert.Equal ("ChampionShip", LevelSelection_Script.modeSelection);
		Assert.Equal ("GamePlay", LevelSelection_Script.loadedLevelName);
		Assert.True (levels.Tourni.activeSelf);
		Assert.False (levels.SelectMode.activeSelf);

		// After one more frame with BIKEIndex 3, GO4 reads 1.
		PlayerSelection_Script.BIKEIndex = 3;
		Do ("wait 0");
		Assert.Equal (1, PlayerPrefs.GetInt ("GO4"));

		Do ("Back");
		Assert.True (levels.DogSelection.activeSelf);
		Assert.True (levels.selectionbikes.activeSelf);
		Assert.False (levels.gameObject.activeSelf);
	}

	[Fact]
	public void StrokePick_SavesTheStyleAndLoadsTheRace () {
		Open ("Menu");
		var levels = Script<LevelSelection_Script> ("ModeSelection");
		// The scene load runs inside the same Host.Do as the pick, so GameController exists right
		// after it.
		Do ("FreeStyle", "BreastStroke");
		Assert.Equal (3, PlayerPrefs.GetInt ("style"));
		Assert.False (levels.SelectModeStyles.activeSelf);
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Assert.NotNull (GameObject.Find ("GameController"));
	}

	[Fact]
	public void ChampionshipRounds_FirstVisitOpensRoundOneAndARoundLoadsTheRace () {
		Open ("Menu");
		// With no saved round, the first visit saves round 1 and unlocks only Round1.
		Do ("ChampionShip");
		Assert.Equal (1, PlayerPrefs.GetInt ("round"));
		Assert.True (Script<Button> ("Round1").interactable);
		Assert.False (Script<Button> ("Round2").interactable);
		Assert.False (Script<Button> ("Buttona").interactable);

		Do ("SemiFinal");
		Assert.Equal (4, PlayerPrefs.GetInt ("round"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Assert.NotNull (GameObject.Find ("GameController"));
	}

	[Fact]
	public void ChampionshipRounds_OnlyTheSavedRoundOpensBesideRoundOne () {
		PlayerPrefs.SetInt ("round", 4);
		Open ("Menu");
		Do ("ChampionShip");
		var rounds = new [] { "Round1", "Round2", "Quater Final", "Semi Final", "Final" };
		// With round 4 saved, Round1 and the fourth button, Semi Final, are the only ones open.
		Assert.Equal (new [] { true, false, false, true, false }, rounds.Select (r => Script<Button> (r).interactable));
	}

	[Fact]
	public void Loading_ShowsTheSceneNamedWhenEnabled () {
		Open ("GamePlay", "ChampionShip");
		LevelSelection_Script.loadedLevelName = "Menu";
		// Enabling the panel runs Loading's OnEnable on the next frame; that wait then loads the
		// named scene.
		Script<GuiController> ("GameController").loadingPanel.SetActive (true);
		Do ("wait 0");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.NotNull (GameObject.Find ("ModeSelection"));
		Assert.Null (GameObject.Find ("GameController"));
	}

	[Fact]
	public void RaceStart_ShowsTheFlagAndCountdownAndResetsTheRace () {
		PlayerPrefs.SetInt ("countryID", 3);
		PlayerPrefs.SetInt ("SelectLevel", 9);
		PlayerSelection_Script.BIKEIndex = 2;
		AdsManager.Instance.bannerShown = true;
		Time.timeScale = 0;
		GuiController.gameOver = GuiController.missionComplete = GuiController.pause = true;
		Open ("GamePlay", "ChampionShip");
		var gui = Script<GuiController> ("GameController");
		// countryID 3 shows Flag3, at index 2.
		Assert.Equal (new [] { false, false, true, false, false, false, false, false }, gui.flags.Select (f => f.activeSelf));
		Assert.False (AdsManager.Instance.bannerShown);
		Assert.Equal (7, PlayerPrefs.GetInt ("SelectLevel"));
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectDog"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (GuiController.gameOver || GuiController.missionComplete || GuiController.pause);
		Assert.Equal (2, GuiController.rand);
		// The countdown starts 0.9 to 1.0 s of game time after the scene's first frame.
		Do ("wait 0.9");
		Assert.False (gui.THREtwoOneGo.activeSelf);
		Do ("wait 0.1");
		Assert.True (gui.THREtwoOneGo.activeSelf);

		GuiController.rand = 0;
		Open ("GamePlay", "FreeStyle");
		// FreeStyle picks rand at random; ChampionShip gave 2 above.
		Assert.InRange (GuiController.rand, 2, 4);
	}

	[Fact]
	public void Laps_ThePlayerFirstHomeWins () {
		Open ("GamePlay", "ChampionShip");
		var lapCounter = Script<Text> ("Lapcounter");
		Cross ("Player");
		Cross (opponents);
		// After each racer crosses once, the counter shows lap 1 of 2.
		Assert.Equal ("1/2", lapCounter.text);
		Cross ("Player");
		Assert.True (GuiController.missionComplete);
		Assert.False (GuiController.gameOver);
		Assert.Equal (1, LapSystem.PlayerPosition);
		Assert.Equal ("2/2", lapCounter.text);

		// With Dalmatian knocked out, each lap has one entry fewer.
		PlayerPrefs.SetInt ("Cycle 2", 1);
		Open ("GamePlay", "ChampionShip");
		Cross ("Player");
		Cross (opponents.Skip (1).ToArray ());
		Cross ("Player");
		Assert.True (GuiController.missionComplete);
		Assert.Equal (1, LapSystem.PlayerPosition);
	}

	[Fact]
	public void Laps_ALaterArrivalLosesWithItsPlaceAndTheLineThenStops () {
		Open ("GamePlay", "FreeStyle");
		GuiController.rand = 2;
		Cross ("Player");
		Cross (opponents);
		// Two opponents finish before the player in lap 2, so the player is third and the race is
		// lost.
		Cross ("Dalmatian", "dog1", "Player");
		Assert.True (GuiController.gameOver);
		Assert.False (GuiController.missionComplete);
		Assert.Equal (3, LapSystem.PlayerPosition);

		// Counter stays at 9 (six lap-1 entries plus three) and Lnum at 2, so the line counts no
		// later entry.
		Cross ("Chart", "Player");
		Assert.Equal (9, Knockout_Cycle.Counter);
		Assert.Equal (2, LapSystem.Lnum);
	}

	[Fact]
	public void Laps_TheRaceIsLostOnceCounterReachesFiveTimesTheLaps () {
		Open ("GamePlay", "ChampionShip");
		Cross (opponents);
		// Nine entries, 5 in lap 1 and 4 more, are one short of 10, which is five racers times two
		// laps.
		Cross ("Dalmatian", "dog1", "Chart", "Dobermann");
		Assert.False (GuiController.gameOver);
		Cross ("Dobermann1");
		Assert.True (GuiController.gameOver);
	}

	[Fact]
	public void StartGate_OnlyThePlayerOpensIt () {
		Open ("GamePlay", "ChampionShip");
		var door = Script<DoorEnter> ("Door");
		Assert.True (door.Img.activeSelf);
		// An opponent entering the door changes nothing; only the Player removes Start_Gate and
		// hides Img.
		Do ("enter Dalmatian Door");
		Assert.NotNull (GameObject.Find ("Start_Gate"));
		Assert.True (door.Img.activeSelf);
		Do ("enter Player Door");
		Assert.Null (GameObject.Find ("Start_Gate"));
		Assert.False (door.Img.activeSelf);
	}

	[Fact]
	public void Knockouts_AWonRoundHidesItsOpponentInLaterChampionshipRaces () {
		PlayerPrefs.SetInt ("round", 1);
		Open ("GamePlay", "ChampionShip");
		Finish (true);
		// The round, and the flag that knocks Dalmatian out, are saved 0.6 s after the win.
		Do ("wait 0.6");
		Assert.Equal (2, PlayerPrefs.GetInt ("round"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Cycle 2"));
		Assert.Null (GameObject.Find ("Dalmatian"));

		Open ("GamePlay", "ChampionShip");
		Assert.Null (GameObject.Find ("Dalmatian"));
		Assert.NotNull (GameObject.Find ("dog1"));

		// A FreeStyle race shows Dalmatian even with that flag saved.
		Open ("GamePlay", "FreeStyle");
		Assert.NotNull (GameObject.Find ("Dalmatian"));
	}

	[Fact]
	public void EndOfRace_GameOverOpensItsPanelAndAsksForAdsOnce () {
		Open ("GamePlay", "ChampionShip");
		var gui = Script<GuiController> ("GameController");
		Finish (false);
		// Losing shows the game-over panel, the banner and one interstitial within 1 s.
		Do ("wait 1");
		Assert.True (gui.GameOverPanel.activeSelf);
		Assert.False (gui.GamePlayPanel.activeSelf || gui.PausePanel.activeSelf);
		Assert.True (AdsManager.Instance.bannerShown);
		Assert.Equal (1, AdsManager.Instance.interstitials);
		Assert.Equal ("You must tap  'Quickly'  to win the Race !!!", gui.gameOverReasonText.text);
	}

	[Fact]
	public void EndOfRace_MissionCompletePosesTheRacersThenRewards () {
		PlayerPrefs.SetInt ("round", 2);
		BombDisposeTimer.activationTime = 12.7f;
		Open ("GamePlay", "ChampionShip");
		var gui = Script<GuiController> ("GameController");
		var player = GameObject.Find ("Player");
		player.GetComponent<Animator> ().SetBool ("Butterfly", true);
		Finish (true);
		Assert.False (gui.GamePlayPanel.activeSelf || gui.PausePanel.activeSelf);
		// The racers keep their scripts for 0.4 s and stop by 0.6 s, when every racer's Animator
		// has Final set and the player's Butterfly is cleared.
		Do ("wait 0.4");
		Assert.True (player.GetComponent<PlayerAnimator> ().enabled);
		Do ("wait 0.2");
		Assert.False (player.GetComponent<PlayerAnimator> ().enabled);
		Assert.True (player.GetComponent<Animator> ().GetBool ("Final"));
		Assert.False (player.GetComponent<Animator> ().GetBool ("Butterfly"));
		Assert.All (gui.enemies, e => Assert.False (e.GetComponent<AIAnimator> ().enabled));
		Assert.All (gui.enemies, e => Assert.True (e.GetComponent<Animator> ().GetBool ("Final")));
		Assert.Equal (3, PlayerPrefs.GetInt ("round"));
		Assert.False (gui.MissionCompletePanel.activeSelf);

		// The mission-complete panel and rewards come 2 s later; with round 2 and 12.7 for
		// activationTime the test expects 200, 120 and 1st.
		Do ("wait 2");
		Assert.True (gui.MissionCompletePanel.activeSelf);
		Assert.Equal (200, PlayerPrefs.GetInt ("Reward"));
		Assert.Equal ("200", gui.totalScoreText.text);
		Assert.Equal ("120", gui.timeBonusText.text);
		Assert.Equal ("1st", gui.txt_playerPosition.text);
	}

	[Fact]
	public void EndOfRace_TheRoundStopsAtFiveAndStaysOutsideChampionship () {
		// Round 5 stays 5 after a won final.
		PlayerPrefs.SetInt ("round", 5);
		Open ("GamePlay", "ChampionShip");
		Finish (true);
		Do ("wait 1");
		Assert.Equal (5, PlayerPrefs.GetInt ("round"));

		// A FreeStyle win leaves the saved round unchanged.
		PlayerPrefs.SetInt ("round", 2);
		Open ("GamePlay", "FreeStyle");
		GuiController.rand = 2;
		Finish (true);
		Do ("wait 1");
		Assert.Equal (2, PlayerPrefs.GetInt ("round"));
	}

	[Fact]
	public void EndOfRace_PlaceLabels () {
		Open ("GamePlay", "ChampionShip");
		var gui = Script<GuiController> ("GameController");
		// With gameOver forced true, each frame rewrites the label from PlayerPosition: 2, 3 and 4
		// give 2nd, 3rd and 4th.
		GuiController.gameOver = true;
		foreach (var (place, label) in new [] { (2, "2nd"), (3, "3rd"), (4, "4th") }) {
			LapSystem.PlayerPosition = place;
			Do ("wait 0");
			Assert.Equal (label, gui.go_txt_playerPosition.text);
		}
	}

	[Fact]
	public void RaceButtons_PauseAndResumeActOnlyFromTheirPanels () {
		Open ("GamePlay", "ChampionShip");
		var gui = Script<GuiController> ("GameController");
		// With no pause or end panel open, these three buttons change nothing.
		Do ("BtnController Next", "BtnController Restart", "BtnController Resume");
		Assert.False (gui.loadingPanel.activeSelf);
		Assert.True (gui.GamePlayPanel.activeSelf);

		// At timeScale 0 a wait adds no game time, so the countdown's Invoke never comes due and
		// THREtwoOneGo stays hidden.
		Do ("BtnController Pause", "wait 2");
		Assert.Equal (0, Time.timeScale);
		Assert.True (gui.PausePanel.activeSelf);
		Assert.False (gui.GamePlayPanel.activeSelf);
		Assert.True (AdsManager.Instance.bannerShown);
		Assert.False (gui.THREtwoOneGo.activeSelf);

		Do ("BtnController Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (gui.PausePanel.activeSelf);
		Assert.True (gui.GamePlayPanel.activeSelf);
		Assert.False (AdsManager.Instance.bannerShown);

		// Restart from pause asks for one interstitial, sets timeScale back to 1 and rebuilds the
		// scene, so GameController holds a new script.
		Do ("BtnController Pause", "BtnController Restart");
		Assert.Equal (1, AdsManager.Instance.interstitials);
		Assert.Equal (1, Time.timeScale);
		Assert.NotSame (gui, Script<GuiController> ("GameController"));

		Do ("BtnController Pause", "BtnController Menu");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RaceButtons_EndPanelsLeadToTheMenuOrTheNextRace () {
		Open ("GamePlay", "ChampionShip");
		Finish (false);
		// Video on the game-over panel loads the menu.
		Do ("BtnController Video");
		Assert.Equal ("Menu", Application.loadedLevelName);

		Open ("GamePlay", "ChampionShip");
		var gui = Script<GuiController> ("GameController");
		Finish (true);
		// Right after the win, Next keeps the same scene; after 3 s it rebuilds the race and
		// clears missionComplete.
		Do ("BtnController Next");
		Assert.Same (gui, Script<GuiController> ("GameController"));
		Do ("wait 3", "BtnController Next");
		Assert.NotSame (gui, Script<GuiController> ("GameController"));
		Assert.False (GuiController.missionComplete);
	}

	[Fact]
	public void PodiumTurn_AlternatesTheFinalPosition () {
		Open ("GamePlay", "ChampionShip");
		Transform podium = GameObject.Find ("DogFinalPosition").transform;
		// The podium starts at (-90, 90, 0), turns to zero by 6.1 s, then swaps every 3 s.
		Assert.Equal (new Vector3 (-90, 90, 0), podium.localEulerAngles);
		Do ("wait 6.1");
		Assert.Equal (new Vector3 (0, 0, 0), podium.localEulerAngles);
		Do ("wait 3");
		Assert.Equal (new Vector3 (-90, 90, 0), podium.localEulerAngles);
		Do ("wait 3");
		Assert.Equal (new Vector3 (0, 0, 0), podium.localEulerAngles);
	}

	[Fact]
	public void RaycastPassThrough_IsNeverValid () {
		// The object is made outside any scene build; the filter answers false for a zero position
		// and a null camera.
		ICanvasRaycastFilter filter = new GameObject ("Overlay").AddComponent<GraphicIgnoreRaycast> ();
		Assert.False (filter.IsRaycastLocationValid (new Vector2 (), null));
	}
}
