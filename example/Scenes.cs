/*
 * Builds the game's scenes as builder methods registered in Engine.Scenes by build index, so
 * Engine.LoadScene(n) runs the builder at index n. Every GameObject joins the scene being built as
 * it is created. Each builder then attaches the controller scripts and fills their public fields
 * with the children they use. Children are laid out by Child in creation order, and screen
 * containers start at a depth behind the camera. Host only lists objects that have a parent and
 * lie in front of the camera, so only the contents of a container nearer than the camera can be
 * seen or clicked.
 */
using System.Reflection;
using UnityEngine;

/**
 * Builds the game's two scenes from code, wired as the editor would: scene 0 the loader, scene 1
 * the camera, the menu and its seventeen screens.
 */
public static class Scenes
{
	/** Depth of the camera: the shown screen sits at 0 in front of it, hidden ones at -2200 behind it */
	private const float cameraDepth = -1000f;

	/// <summary>
	/// Set by BuildMenu before it calls the event builders, which copy it into their controllers'
	/// menuContainer fields.
	/// </summary>
	private static GameObject menu;

	/// <summary>
	/// Clears first, so calling it again still leaves exactly two builders: the loader at index 0
	/// and the menu at index 1.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.Scenes.Add(BuildLoader);
		Engine.Scenes.Add(BuildMenu);
	}

	/// <summary>
	/// The loader object keeps the default position z = 0, in front of the camera at -1000. As a
	/// root it is never listed by Host, but its two texts are.
	/// </summary>
	private static void BuildLoader()
	{
		NewCamera();
		LoaderController loader = new GameObject("Loader").AddComponent<LoaderController>();
		loader.loadingProgresText = Text(loader.gameObject, "TextLoading");
		loader.promotionText = Text(loader.gameObject, "TextPromotion");
	}

	/// <summary>
	/// The controllers' fields are filled in creation order, and that order also fixes each child's
	/// spot within its container. Every container is created at the hidden depth; the menu object
	/// itself sits at z = 0.
	/// </summary>
	private static void BuildMenu()
	{
		// Host.Show reports the music from the main camera's AudioSource. With loop set, the stub
		// source stays playing once started, even though its clip is blank.
		NewCamera().GetComponent<AudioSource>().loop = true;
		menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		MenuController controller = Assets(menu.AddComponent<MenuController>());

		GameObject main = controller.mainMenuContainer = Container("MainMenu");
		// The same button names, such as ButtonEscape, recur in many containers. Host.Find only
		// searches objects in front of the camera, so a name is looked up in the visible screen.
		Buttons(main, "ButtonTraining", "ButtonTournament", "ButtonSettings", "ButtonHighscores", "ButtonEscape");

		GameObject tournament = controller.tournamentMenuContainer = Container("TournamentMenu");
		controller.objectButtonContinueTournament = Button(tournament, "ButtonContinueTournament", "Button");
		Buttons(tournament, "ButtonNewTournament", "ButtonEscape");

		GameObject config = controller.tournamentConfigMenuContainer = Container("TournamentConfig");
		Buttons(config, "ButtonStartTournament");
		controller.objectButtonPlayersNumberPlus = Button(config, "ButtonPlayersPlus", "Button");
		controller.objectButtonPlayersNumberMinus = Button(config, "ButtonPlayersMinus", "Button");
		controller.objectButtonDifficultyLevelPlus = Button(config, "ButtonOpponentsPlus", "Button");
		controller.objectButtonDifficultyLevelMinus = Button(config, "ButtonOpponentsMinus", "Button");
		controller.objectTextPlayersNumber = Text(config, "TextPlayers");
		controller.objectTextDifficultyLevel = Text(config, "TextDifficulty");
		Buttons(config, "ButtonEscape");

		GameObject names = controller.tournamentPlayerNameContainer = Container("PlayerNames");
		PlayerNameInputController nameInput = names.AddComponent<PlayerNameInputController>();
		nameInput.menuController = menu;
		// Builds 27 keyboard buttons, A to Z and then DEL, which take spots 0 to 26 of the
		// PlayerNames container.
		for (char key = 'A'; key <= 'Z'; key++)
		{
			Button(names, "Button_" + key, "OtherButton");
		}
		Button(names, "Button_DEL", "OtherButton");
		// Takes spot 27, the fourth spot of the fourth line: x = -450 + 3 * 130 = -60 and y = 300
		// - 3 * 60 = 120.
		nameInput.textTextPlayerName = Text(names, "TextPlayerName");
		nameInput.textValuePlayerName = Text(names, "ValuePlayerName");
		Buttons(names, "ButtonNext", "ButtonEscape");

		GameObject sports = controller.sportsMenuContainer = Container("SportsMenu");
		SportsMenuController sportsMenu = Assets(sports.AddComponent<SportsMenuController>());
		sportsMenu.buttonArchery = Button(sports, "ButtonSportArchery", "Button");
		sportsMenu.buttonSprint = Button(sports, "ButtonSportSprint", "Button");
		sportsMenu.buttonSwimming = Button(sports, "ButtonSportSwimming", "Button");
		sportsMenu.buttonClubThrow = Button(sports, "ButtonSportClubThrow", "Button");
		sportsMenu.buttonCycling = Button(sports, "ButtonSportCycling", "Button");
		Buttons(sports, "ButtonEscape");

		// Each event builder reads the menu field, so these calls must stay after menu is
		// assigned.
		controller.sportArcheryContainer = BuildArchery();
		controller.sportSprintContainer = BuildSprint();
		controller.sportSwimmingContainer = BuildSwimming();
		controller.sportClubThrowContainer = BuildClubThrow();
		controller.sportCyclingContainer = BuildCycling();

		GameObject result = controller.sportResultContainer = Container("SportResult");
		controller.objectTextSportResult = Text(result, "TextResult");
		Buttons(result, "ButtonPlayAgain", "ButtonEscape");

		GameObject standings = controller.sportStandingsContainer = Container("SportStandings");
		SportStandingsController standingsController = standings.AddComponent<SportStandingsController>();
		standingsController.buttonNextPlayer = Button(standings, "ButtonNextPlayer", "Button");
		standingsController.textNextPlayer = Text(standings, "TextNextPlayer");
		standingsController.textNamesList = Text(standings, "TextNames");
		standingsController.textResultsList = Text(standings, "TextResults");
		Buttons(standings, "ButtonEscape");

		GameObject finalResults = controller.tournamentFinalResultsContainer = Container("FinalResults");
		TournamentFinalResultsController finalController = finalResults.AddComponent<TournamentFinalResultsController>();
		finalController.textPlayers = Text(finalResults, "TextPlayers");
		finalController.textMedalsGold = Text(finalResults, "TextGold");
		finalController.textMedalsSilver = Text(finalResults, "TextSilver");
		finalController.textMedalsBronze = Text(finalResults, "TextBronze");
		Buttons(finalResults, "ButtonEscape");

		GameObject settings = controller.settingsContainer = Container("Settings");
		SettingsController settingsController = settings.AddComponent<SettingsController>();
		settingsController.menuContainer = menu;
		// Each of these is a button that also has a TextMesh. Host.Show checks for the text first,
		// so it prints them as texts rather than as [buttons].
		TextButton(settings, "TextVibrations");
		settingsController.textValueVibrations = TextButton(settings, "ValueVibrations");
		TextButton(settings, "TextSounds");
		settingsController.textValueSounds = TextButton(settings, "ValueSounds");
		TextButton(settings, "TextGpg");
		settingsController.textValueGpg = TextButton(settings, "ValueGpg");
		Buttons(settings, "ButtonEscape");

		GameObject highscores = controller.highscoresContainer = Container("Highscores");
		HighscoresController highscoresController = Assets(highscores.AddComponent<HighscoresController>());
		highscoresController.buttonHighscoresArchery = Button(highscores, "ButtonHighscoresArchery", "Button");
		highscoresController.buttonHighscoresSprint = Button(highscores, "ButtonHighscoresSprint", "Button");
		highscoresController.buttonHighscoresSwimming = Button(highscores, "ButtonHighscoresSwimming", "Button");
		highscoresController.buttonHighscoresClubThrow = Button(highscores, "ButtonHighscoresClubThrow", "Button");
		highscoresController.buttonHighscoresCycling = Button(highscores, "ButtonHighscoresCycling", "Button");
		highscoresController.textNamesList = Text(highscores, "TextNames");
		highscoresController.textResultsList = Text(highscores, "TextResults");
		Buttons(highscores, "ButtonEscape");

		GameObject exit = controller.exitContainer = Container("Exit");
		ExitController exitController = exit.AddComponent<ExitController>();
		exitController.textRate = Text(exit, "TextRate");
		exitController.textExit = Text(exit, "TextExit");
		Buttons(exit, "ButtonExitYes", "ButtonExitNo");
		// Created after the Yes and No buttons, so it takes spot 2 of the Exit container.
		exitController.buttonEscape = Button(exit, "ButtonEscape", "Button");

		GameObject share = controller.facebookShareContainer = Container("Share");
		Buttons(share, "ButtonShareYes", "ButtonShareNo");
	}

	private static GameObject BuildArchery()
	{
		GameObject container = SportContainer("Archery");
		SportArcheryController archery = Assets(container.AddComponent<SportArcheryController>());
		archery.menuContainer = menu;
		archery.targetSize = 200;
		archery.borderSize = 20;
		// The container has no children yet, so LineX takes spot 0 at (-450, 300) and LineY takes
		// spot 1 at (-320, 300).
		archery.lineX = Child(container, "LineX");
		archery.lineY = Child(container, "LineY");
		archery.buttonLeft = Button(container, "ButtonAim", "SportButton");
		archery.buttonRight = Button(container, "ButtonShoot", "SportButton");
		archery.textValueTime = Text(container, "TextTime");
		archery.textValueArrows = Text(container, "TextArrows");
		archery.textValuePoints = Text(container, "TextPoints");
		archery.archeryBow = Animated(container, "Bow");
		archery.archeryArm = Animated(container, "Arm");
		archery.archeryArrow = Child(container, "Arrow");
		archery.archeryArrow.AddComponent<AnimationMoveController>();
		archery.shootMarker = Child(container, "ShootMarker");
		archery.shootResultMarker = Text(container, "ShootResultMarker");
		return container;
	}

	private static GameObject BuildSprint()
	{
		GameObject container = SportContainer("Sprint");
		SportSprintController sprint = Assets(container.AddComponent<SportSprintController>());
		sprint.menuContainer = menu;
		sprint.buttonLeft = Button(container, "ButtonRunLeft", "SportButton");
		sprint.buttonRight = Button(container, "ButtonRunRight", "SportButton");
		sprint.textValueCounting = Text(container, "TextCounting");
		sprint.textValueTime = Text(container, "TextTime");
		sprint.textTextDistance = Text(container, "TextDistance");
		sprint.textValueDistance = Text(container, "ValueDistance");
		sprint.runnerAnimation = Animated(container, "Runner");
		sprint.laneAnimation = Child(container, "Lane");
		return container;
	}

	private static GameObject BuildSwimming()
	{
		GameObject container = SportContainer("Swimming");
		SportSwimmingController swimming = Assets(container.AddComponent<SportSwimmingController>());
		swimming.menuContainer = menu;
		// Thirteen buttons 60 apart, running from y = 360 at the top down to y = -360.
		swimming.buttonsLeft = Row(container, "ButtonLeft", -400f, 13, 60f);
		swimming.buttonsRight = Row(container, "ButtonRight", 400f, 13, 60f);
		// The 26 row buttons already count as children, so this text takes spot 26: x = -450 + 2 *
		// 130 = -190 and y = 300 - 3 * 60 = 120.
		swimming.textValueCounting = Text(container, "TextCounting");
		swimming.textValueTime = Text(container, "TextTime");
		swimming.textTextDistance = Text(container, "TextDistance");
		swimming.textValueDistance = Text(container, "ValueDistance");
		swimming.swimmerAnimation = Animated(container, "Swimmer");
		swimming.poolAnimation = Child(container, "Pool");
		swimming.poolAnimation.AddComponent<AnimationMoveController>();
		return container;
	}

	private static GameObject BuildClubThrow()
	{
		GameObject container = SportContainer("ClubThrow");
		SportClubThrowController clubThrow = Assets(container.AddComponent<SportClubThrowController>());
		clubThrow.menuContainer = menu;
		// Four buttons 100 apart, at y = 150, 50, -50 and -150.
		clubThrow.buttonsLeft = Row(container, "ButtonLeft", -400f, 4, 100f);
		clubThrow.buttonsRight = Row(container, "ButtonRight", 400f, 4, 100f);
		clubThrow.textValueCounting = Text(container, "TextCounting");
		clubThrow.textTextDistance = Text(container, "TextDistance");
		clubThrow.textValueDistance = Text(container, "ValueDistance");
		// Thrower and Club are created as children of ThrowField, not of the container. Their
		// spots are counted within ThrowField (0 and 1), and their positions add onto
		// ThrowField's.
		clubThrow.animationContainer = Child(container, "ThrowField");
		clubThrow.animationContainer.AddComponent<AnimationMoveController>();
		clubThrow.animationBase = Animated(clubThrow.animationContainer, "Thrower");
		clubThrow.animationClub = Child(clubThrow.animationContainer, "Club");
		clubThrow.animationClub.AddComponent<AnimationMoveController>();
		clubThrow.animationClub.AddComponent<AnimationRotationController>();
		return container;
	}

	private static GameObject BuildCycling()
	{
		GameObject container = SportContainer("Cycling");
		SportCyclingController cycling = Assets(container.AddComponent<SportCyclingController>());
		cycling.menuContainer = menu;
		cycling.buttonsLeft = Row(container, "ButtonLeft", -400f, 13, 60f);
		cycling.buttonsRight = Row(container, "ButtonRight", 400f, 13, 60f);
		cycling.textValueCounting = Text(container, "TextCounting");
		cycling.textValueTime = Text(container, "TextTime");
		cycling.textTextDistance = Text(container, "TextDistance");
		cycling.textValueDistance = Text(container, "ValueDistance");
		cycling.playerAnimation = Animated(container, "Rider");
		cycling.roadAnimation = Child(container, "Road");
		cycling.wheelRearAnimation = Child(container, "WheelRear");
		cycling.wheelFrontAnimation = Child(container, "WheelFront");
		return container;
	}

	//----------------------------------------------HELPERS----------------------------------------------

	private static GameObject NewCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// The camera's z is the depth that Host.Shown compares against; only objects with a larger
		// z are seen.
		camera.transform.localPosition = new Vector3(0f, 0f, cameraDepth);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/** A screen's container, hidden until the menu shows it */
	private static GameObject Container(string name)
	{
		GameObject container = new GameObject(name);
		// 2 * -1000 - 200 = -2200, which is less than the camera's -1000, so the container and all
		// its children are left out by Host.Shown.
		container.transform.localPosition = new Vector3(0f, 0f, 2 * cameraDepth - 200f);
		return container;
	}

	/** An event's container, with the audio source its start shot plays on */
	private static GameObject SportContainer(string name)
	{
		GameObject container = Container(name);
		container.AddComponent<AudioSource>();
		return container;
	}

	/** A child placed at its container's next free spot, eight spots of 130 x 60 a line */
	private static GameObject Child(GameObject parent, string name)
	{
		// Counts the parent's existing direct children in the current scene, so the spot depends
		// only on how many children were made before this one.
		int spot = 0;
		foreach (GameObject other in Engine.Objects)
		{
			if (other.transform.parent == parent.transform)
			{
				spot++;
			}
		}
		return Child(parent, name, -450f + (spot % 8) * 130f, 300f - (spot / 8) * 60f);
	}

	private static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0f);
		return child;
	}

	/** A 120 x 50 button with its renderer and collider */
	private static GameObject Button(GameObject parent, string name, string tag)
	{
		return MakeButton(Child(parent, name), tag);
	}

	private static GameObject MakeButton(GameObject button, string tag)
	{
		button.tag = tag;
		// Under the stub Collider's 10 x 10 plane, x = 12 gives a width of 120 and z = 5 gives a
		// height of 50.
		button.transform.localScale = new Vector3(12f, 1f, 5f);
		button.AddComponent<MeshRenderer>();
		button.AddComponent<Collider>();
		return button;
	}

	private static void Buttons(GameObject parent, params string[] names)
	{
		foreach (string name in names)
		{
			Button(parent, name, "Button");
		}
	}

	/** The rows of an event's buttons, named NAME1 to NAMEn from the top, 50 high and apart by spacing */
	private static GameObject[] Row(GameObject parent, string name, float x, int count, float spacing)
	{
		GameObject[] buttons = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// The rows are centred on y = 0. For 4 buttons 100 apart, the top is (4 - 1) * 100 / 2
			// = 150, and each later button is 100 lower.
			buttons[i] = MakeButton(Child(parent, name + (i + 1), x, (count - 1) * spacing / 2 - i * spacing), "SportButton");
		}
		return buttons;
	}

	private static GameObject Text(GameObject parent, string name)
	{
		GameObject text = Child(parent, name);
		text.AddComponent<TextMesh>();
		return text;
	}

	/** A settings item: a text that can be tapped */
	private static GameObject TextButton(GameObject parent, string name)
	{
		GameObject text = Button(parent, name, "OtherButton");
		text.AddComponent<TextMesh>();
		return text;
	}

	/** An object animated through its material's texture */
	private static GameObject Animated(GameObject parent, string name)
	{
		GameObject animated = Child(parent, name);
		// The material takes the object's name, so Host.Show and the audio and animation output
		// can tell the animated objects apart.
		animated.AddComponent<MeshRenderer>().material = new Material(name);
		animated.AddComponent<AnimationController>();
		return animated;
	}

	/** Gives every material and clip field of the script a blank asset named after the field */
	private static T Assets<T>(T script)
	{
		// GetFields() here returns only the public fields of the static type T. Only fields whose
		// declared type is exactly Material or AudioClip are set; arrays of them and fields of
		// other types are left untouched.
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(Material))
			{
				field.SetValue(script, new Material(field.Name));
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(script, new AudioClip(field.Name));
			}
		}
		return script;
	}
}
