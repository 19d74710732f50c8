// The two scenes, built in code as their scene files would hold them: the objects that the scripts
// look up by name or tag, their components and the inspector fields that the scripts read.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Host.Do calls this right after SceneRunner.Unload; a name other than Menu or GamePlay builds
	/// nothing and leaves the scene empty.
	/// </summary>
	public static void Build (string scene) {
		if (scene == "Menu")
			Menu ();
		else if (scene == "GamePlay")
			GamePlay ();
	}

	/// <summary>
	/// The GameObject constructor registers the object in SceneRunner.objects. SetActive runs
	/// Refresh, which does nothing while no scene runs, so a script's Awake and OnEnable wait for
	/// the first frame of the new scene.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		var gameObject = new GameObject (name);
		gameObject.transform.parent = parent ? parent.transform : null;
		gameObject.SetActive (active);
		return gameObject;
	}

	/// <summary>
	/// Makes one object and returns the single component T added to it.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () {
		return Obj (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// ModeSelection and Tourni share one Loading object, and the menu and level scripts share one
	/// selectionbikes object, so one script can switch a panel another script uses.
	/// </summary>
	static void Menu () {
		var main = Add<MainMenu_Script> ("Menu");
		main.Menu = main.gameObject;
		main.Country_selection = Obj ("Country_selection", null, false);
		main.Bi_CycleSelection = Obj ("Bi_CycleSelection", null, false);
		main.selectionbikes = Obj ("selectionbikes", null, false);

		var levels = Add<LevelSelection_Script> ("ModeSelection");
		levels.loading = Add<Loading> ("Loading", null, false).gameObject;
		levels.DogSelection = Obj ("DogSelection", null, false);
		levels.selectionbikes = main.selectionbikes;
		levels.SelectMode = Obj ("SelectMode", levels.gameObject);
		levels.SelectModeStyles = Obj ("SelectModeStyles", levels.gameObject, false);

		// Tourni is a child of ModeSelection, so it is active in hierarchy, and visible to Find,
		// only while both it and ModeSelection are active.
		var rounds = Add<ChampionShip_Rounds> ("Tourni", levels.gameObject, false);
		levels.Tourni = rounds.gameObject;
		rounds.loading = levels.loading;
		// The names, spaces included, are the ones the tests look up; each round button gets an
		// Animator beside its Button.
		foreach (string round in new [] { "Round1", "Round2", "Quater Final", "Semi Final", "Final" })
			Add<Button> (round, rounds.gameObject).gameObject.AddComponent<Animator> ();
		rounds.Buttona = Add<Button> ("Buttona", rounds.gameObject).gameObject;
		rounds.Buttonb = Add<Button> ("Buttonb", rounds.gameObject).gameObject;
		rounds.Buttonc = Add<Button> ("Buttonc", rounds.gameObject).gameObject;
		rounds.Buttond = Add<Button> ("Buttond", rounds.gameObject).gameObject;
	}

	/// <summary>
	/// Player is the only object tagged Player, which makes it the one FindWithTag returns.
	/// </summary>
	static void GamePlay () {
		var player = Racer<PlayerAnimator> ("Player");
		player.tag = "Player";
		var gui = Add<GuiController> ("GameController");
		var knockout = gui.gameObject.AddComponent<Knockout_Cycle> ();
		// Each assignment expression yields its racer, so gui.enemies and the Knockout_Cycle
		// fields hold the same five objects.
		gui.enemies = new [] {
			knockout.Dalmatian = Racer<AIAnimator> ("Dalmatian"),
			knockout.dog1 = Racer<AIAnimator> ("dog1"),
			knockout.Chart = Racer<AIAnimator> ("Chart"),
			knockout.Dobermann = Racer<AIAnimator> ("Dobermann"),
			knockout.Dobermann1 = Racer<AIAnimator> ("Dobermann1")
		};

		gui.GamePlayPanel = Obj ("GamePlayPanel");
		gui.THREtwoOneGo = Obj ("THREtwoOneGo", gui.GamePlayPanel, false);
		gui.flags = new GameObject [8];
		// Flag1 to Flag8 start inactive under GamePlayPanel, at indexes 0 to 7.
		for (int i = 0; i < 8; i++)
			gui.flags [i] = Obj ("Flag" + (i + 1), gui.GamePlayPanel, false);
		gui.PausePanel = Obj ("PausePanel", null, false);
		gui.GameOverPanel = Obj ("GameOverPanel", null, false);
		gui.gameOverReasonText = Add<Text> ("gameOverReasonText", gui.GameOverPanel);
		gui.go_txt_playerPosition = Add<Text> ("go_txt_playerPosition", gui.GameOverPanel);
		gui.MissionCompletePanel = Obj ("MissionCompletePanel", null, false);
		gui.txt_playerPosition = Add<Text> ("txt_playerPosition", gui.MissionCompletePanel);
		gui.timeBonusText = Add<Text> ("timeBonusText", gui.MissionCompletePanel);
		gui.totalScoreText = Add<Text> ("totalScoreText", gui.MissionCompletePanel);
		gui.loadingPanel = Add<Loading> ("Loading", null, false).gameObject;

		// Host.Enter reads the trigger's Collider, so LapLine and Door each need one before a
		// racer can enter them.
		var lapLine = Add<LapSystem> ("LapLine");
		lapLine.gameObject.AddComponent<Collider> ();
		lapLine.Lapcounter = Add<Text> ("Lapcounter", gui.GamePlayPanel);

		var door = Add<DoorEnter> ("Door");
		door.gameObject.AddComponent<Collider> ();
		door.Cycle = player;
		door.Img = Obj ("Img", gui.GamePlayPanel, false);
		// Start_Gate has no components and is found only by name.
		Obj ("Start_Gate");

		var podium = Add<Cycle_rotation> ("DogFinalPosition");
		podium.DogFinalPosition = podium.gameObject;
	}

	/// <summary>
	/// Every racer gets an Animator, its script T and a Collider; Host.Enter sends the racer's
	/// Collider in OnTriggerEnter.
	/// </summary>
	static GameObject Racer<T> (string name) where T : Component, new () {
		var racer = Obj (name);
		racer.AddComponent<Animator> ();
		racer.AddComponent<T> ();
		racer.AddComponent<Collider> ();
		return racer;
	}
}
