using UnityEngine;

/**
 * The MenuController class implements the controller for the whole menu in the MyTriathlon game.
 */
public class MenuController : MonoBehaviour, AdsTools.AdClickListener
{
	//------------------------------------UI & DATA MEMBERS CONFIGURATION----------------------------------

	// UI menu containers for sports, game modes and menus configured in the editor (parent game objects of a concrete screen)
    public GameObject debugText = null;

	public GameObject mainMenuContainer = null;
	public GameObject tournamentMenuContainer = null;
	public GameObject tournamentConfigMenuContainer = null;
	public GameObject tournamentPlayerNameContainer = null;
    public GameObject tournamentFinalResultsContainer = null;

	public GameObject sportsMenuContainer = null;
	
	public GameObject sportArcheryContainer = null;
	public GameObject sportCyclingContainer = null;
	public GameObject sportSprintContainer = null;
	public GameObject sportSwimmingContainer = null;
	public GameObject sportClubThrowContainer = null;
	
	public GameObject sportResultContainer = null;
	public GameObject sportStandingsContainer = null;

	public GameObject settingsContainer = null;
	public GameObject highscoresContainer = null;
	public GameObject exitContainer = null;
	public GameObject facebookShareContainer = null;
	
	// Button materials configured in the editor
	public Material materialButtonContinueTournament = null;
	public Material materialButtonContinueTournamentDisabled = null;
	public Material materialButtonPlus = null;
	public Material materialButtonPlusDisabled = null;
	public Material materialButtonMinus = null;
	public Material materialButtonMinusDisabled = null;

	// Tournament configuration container attributes configured in the editor
	public GameObject objectButtonContinueTournament = null;
	public GameObject objectTextPlayersNumber = null;
	public GameObject objectTextDifficultyLevel = null;
	public GameObject objectButtonPlayersNumberPlus = null;
	public GameObject objectButtonPlayersNumberMinus = null;
	public GameObject objectButtonDifficultyLevelPlus = null;
	public GameObject objectButtonDifficultyLevelMinus = null;
	
	// Sport result container attributes configured in the editor
	public GameObject objectTextSportResult = null;

	// Sounds configured in the editor
	public AudioClip audioClipSoundClick = null;
	public AudioClip audioClipSoundSportFinished = null;
	public AudioClip audioClipSoundSportIntermediate = null;
	public AudioClip audioClipSoundTournamentFinished = null;
	public AudioClip audioClipSoundTournamentFinishedLost = null;
	public AudioClip audioClipMusicMenu = null;
	public AudioClip audioClipMusicSportsMenu = null;
	
	// Audio sources for playback in the editor and dynamically
	private AudioSource audioSourceMusic = null;
	private AudioSource audioSourceSounds = null;
	
	//----------------------------------INTERNAL MENU CONTROLLER MEMBERS--------------------------------

	//Current menu state with initial main menu state
	private MenuState currentMenuState = MenuState.MAIN;

	//Reference to current active UI container
	private GameObject activeContainer = null;

	//Member variables for the UI menu container switching animation
	private bool isButtonListeningActive = true;
	private bool isMenuAnimationActive = false;
	private bool menuAnimationStarted = false;
	private float menuAnimationStartTime = 0.0f;
	private float menuAnimationDuration = 0.65f;
	private float menuAnimationDistance = 1100.0f;
	private GameObject menuAnimationOldContainer = null;
	private GameObject menuAnimationNewContainer = null;
	
	//------------------------------------TOURNAMENT INFORMATION CONTEXT-------------------------------------
	
	// Data & state variables about the currently active tournament
	private bool contextIsTournamentGame = false;
	private Sport contextCurrentSport = Sport.NONE;
	private int contextTournamentPlayers = 1;
	private int contextTournamentDifficulty = 1;
	private TournamentData tournamentData = null;
	
	//------------------------------------CONTEXT & MODEL RETRIEVED FROM SERVER-------------------------------------
	
	//-- Ads state variables and Ads Tools reference
	private bool isAdShown = false; //Is Ad shown after click
	private bool isAdClicked = false; //Is Ad clicked 'inside (by the user)
	private bool isAdTriggered = false; //Is Ad triggered whether to be shown or not
	private float adShowDelay = 0.0f; //Remaining delay before the Ad is shown
	private int adShowChanceLimit = 10; //Chance counter limit to trigger Ad showing
	private int adShowChanceCounter = 0; //Chance counter
	private AdsTools adsTools = null; //Ad management tools reference
	
	//-- Reference to the server default and configuration data
	private DefaultsData defaultsData = null;
	private ConfigsData configsData = null;

	//-- Models for the game configurations (dynamically retrieved from server)
	private ClicksData clicksData = null; //Statistics for user clicks

	private bool animateMenuChangeSoundStarted = false;
	
	//-------------------------------------INITIALIZATION METHODS--------------------------------------
	
	/**
	 * Awake is a Unity Engine callback which is invoked as soon as the the game is loaded in initial state.
	 * Activate all menu containers and set initial main menu, load Player Preferences
	 */
	void Awake()
	{
		//Activate all menu containers to allow fetching methods of their respective controllers (if needed)
		ActivateAllContainers();

		//Initialize Player Preferences
		PlayerPrefsManager.InitializePlayerPrefs();
		contextTournamentPlayers = PlayerPrefsManager.GetDefaultsNumberOfPlayers();
		contextTournamentDifficulty = PlayerPrefsManager.GetDefaultsDifficultyLevel();

		//Fetch audio components
		audioSourceMusic = Camera.main.GetComponent<AudioSource>(); //On camera
		audioSourceSounds = gameObject.GetComponent<AudioSource>(); //On this game object 
	}


	/**
	 * Start is a Unity Engine callback which is invoked as soon as the game is loaded in initial main menu state.
	 * Normally it is an additional Awake called before game is actually ready to start to execute.
 	*/
	void Start ()
	{
		// Music starts before the server data is requested, so it plays while those calls run.
		StartMusic();

        //Retrieve defaults and configs data from server
		defaultsData = StatisticsServerController.GetDefaultsFromServer();
        configsData = StatisticsServerController.GetConfigsFromServer();
        
        //Retrieve statistics on clicks and ads
        clicksData = ClicksData.GetClicksData();
		
		//Vibrate on start
		AndroidTools.GetInstance().Vibrate(50);
		
		//Change menu state (from activated in Awake all screens to the main), activate main container
		ChangeMenuState(MenuState.MAIN);

		//Initialize Google Play Games API
		GooglePlayTools.InitializeGooglePlayGames();

        //Create and initialize ad tools
        adsTools = new AdsTools(configsData.ads, this);
    }


	//-----------------------------------UPDATE AND CONTROL ALGORITHM----------------------------------------

	/**
	 * Update is a Unity Engine callback which is executed once per video frame.
	 */
	void Update()
	{
		//Process mouse button click if there is an appropriate state
		if(IsButtonListeningActive())
		{
			// Clicks are read only while no menu animation runs, so a click during the slide is
			// ignored rather than queued.
			if(Input.GetMouseButtonDown(0))
			{
				//Process hits
				Ray rayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit rayHit = new RaycastHit();
				
				//If hit detected
				if(Physics.Raycast(rayMouse, out rayHit)) 
				{
					//If hit was button
					if(rayHit.collider.gameObject.tag.Equals("Button"))
					{
						//Proceed button clicked
						ProceedMenuButton(rayHit.collider.gameObject.name);
					}
				}
			}
			//Back key on a device takes the same escape route as the escape button
			else if(Input.GetKeyDown(KeyCode.Escape))
			{
				ProceedMenuButton("ButtonEscape");
			}
		}
		//Proceed animation changing menus if there is an appropriate state
		else if(IsMenuAnimationActive())
		{
			//Animate
			AnimateMenuChange();
		}

		//Proceed delayed ad showing if ad was triggered
		if(isAdTriggered)
		{
			// Runs every frame regardless of the animation state, so the delay keeps counting
			// during slides.
			UpdateAdState();
		}
	}


	/**
	 * Checks status of the button listening which happens when buttons container is active and there is 
	 * no animation for the change of the menu in progress.
	 * @return True if button listening is active else false.
	 */
	private bool IsButtonListeningActive()
	{
		return isButtonListeningActive;
	}


	/**
	 * Checks status of the menu container change animation.
	 * @return True if menu container change animation is active else false.
	 */
	private bool IsMenuAnimationActive()
	{
		return isMenuAnimationActive;
	}
	
	
	/**
	 * Process pressing a menu button.
	 * @param buttonName Name of the pressed button.
	 */
	private void ProceedMenuButton(string buttonName)
	{
		//Keep the previous menu
		MenuState clickedMenu = currentMenuState;

        //Click time for the statistics
        float passedTime = Time.time - (menuAnimationStartTime + menuAnimationDuration);

        //Apply effects
        bool invalidateClicks = true;
		
		// Cleared only for names that match no branch, so clicks on unknown objects tagged
		// "Button" give no vibration or sound and are not recorded in the statistics.
		bool callOnButtonClickEffectsNeeded = true;
		
		//Main menu - go to sport selection from training menu
		if(buttonName.Equals("ButtonTraining"))
		{
			contextIsTournamentGame = false;
			//Update sports menu to standard container
			sportsMenuContainer.GetComponent<SportsMenuController>().UpdateSportsMenuGraphics(null);
			ChangeMenuState(MenuState.TRAINING_SPORTS);
		}
		//Main menu - go to tournament menu
		else if(buttonName.Equals("ButtonTournament"))
		{
			contextIsTournamentGame = true;
			//Set material for the continue button in the tournament configuration menu
			if(PlayerPrefsManager.IsTournamentInProgress())
			{
				objectButtonContinueTournament.GetComponent<MeshRenderer>().material = materialButtonContinueTournament;
			}
			else
			{
				objectButtonContinueTournament.GetComponent<MeshRenderer>().material = materialButtonContinueTournamentDisabled;
			}
			
			ChangeMenuState(MenuState.TOURNAMENT);
		}
		//Main menu - go to settings menu
		else if(buttonName.Equals("ButtonSettings"))
		{
			//Initialize settings screen
			settingsContainer.GetComponent<SettingsController>().InitializeSettings();
			ChangeMenuState(MenuState.SETTINGS);
		}
		//Main menu - go to highscores menu
		else if(buttonName.Equals("ButtonHighscores"))
		{
			//Initialize highscores screen
			highscoresContainer.GetComponent<HighscoresController>().InitializeHighscoreScreen();
			ChangeMenuState(MenuState.HIGHSCORES);
		}
		

		//Tournament menu - continue tournament
		else if(buttonName.Equals("ButtonContinueTournament"))
		{
			// Without a stored tournament in progress the click does nothing except the click
			// effects.
			if(PlayerPrefsManager.IsTournamentInProgress())
			{
				//Read tournament data
				tournamentData = PlayerPrefsManager.ReadTournamentData();
				//Update sport selection menu to tournament container
				sportsMenuContainer.GetComponent<SportsMenuController>().UpdateSportsMenuGraphics(tournamentData);
				ChangeMenuState(MenuState.TOURNAMENT_SPORTS);
			}
		}
		//Tournament menu - start new tournament
		else if(buttonName.Equals("ButtonNewTournament"))
		{
			//Set initial GUI settings in the configuration screen (values for the players and difficulty)
			objectTextPlayersNumber.GetComponent<TextMesh>().text = "" + contextTournamentPlayers;
			objectTextDifficultyLevel.GetComponent<TextMesh>().text = "" + contextTournamentDifficulty;
			
			//Set GUI for player number change
			if(contextTournamentPlayers == 1)
			{
				objectButtonPlayersNumberMinus.GetComponent<MeshRenderer>().material = materialButtonMinusDisabled;
			}
			else
			{
				objectButtonPlayersNumberMinus.GetComponent<MeshRenderer>().material = materialButtonMinus;
			}
			if(contextTournamentPlayers == TournamentHelper.COUNT_OF_PLAYERS)
			{
				objectButtonPlayersNumberPlus.GetComponent<MeshRenderer>().material = materialButtonPlusDisabled;
			}
			else
			{
				objectButtonPlayersNumberPlus.GetComponent<MeshRenderer>().material = materialButtonPlus;
			}
			
			//Set GUI for difficulty level change
			if(contextTournamentDifficulty == 1)
			{
				objectButtonDifficultyLevelMinus.GetComponent<MeshRenderer>().material = materialButtonMinusDisabled;
			}
			else
			{
				objectButtonDifficultyLevelMinus.GetComponent<MeshRenderer>().material = materialButtonMinus;
			}
			if(contextTournamentDifficulty == TournamentHelper.HARD_LEVEL)
			{
				objectButtonDifficultyLevelPlus.GetComponent<MeshRenderer>().material = materialButtonPlusDisabled;
			}
			else
			{
				objectButtonDifficultyLevelPlus.GetComponent<MeshRenderer>().material = materialButtonPlus;
			}
			
			//Change state to new tournament configuration
			ChangeMenuState(MenuState.TOURNAMENT_CONFIG);
		}
		//Tournament configuration - start configured tournament (continueTournamentPlayers player menu)
		else if(buttonName.Equals("ButtonStartTournament"))
		{
			//Check if FB sharing enabled and if was shared
			if(!configsData.fb || StatisticsServerController.IsFacebookShared())
			{
				//Save defaults for players and difficulty constants
				PlayerPrefsManager.SetDefaultsNumberOfPlayers(contextTournamentPlayers);
				// Stored as defaults so the next new tournament opens with the same player count
				// and difficulty.
				PlayerPrefsManager.SetDefaultsDifficultyLevel(contextTournamentDifficulty);

				//Create temporal tournament data from number of players and difficulty level
				TournamentData tempTournamentData = 
					TournamentHelper.CreateNewTournamentData(contextTournamentPlayers, contextTournamentDifficulty);

				//Player names input screen
				tournamentPlayerNameContainer.GetComponent<PlayerNameInputController>().InitializeScreen(tempTournamentData);
				ChangeMenuState(MenuState.TOURNAMENT_PLAYER_NAME);
			}
			else
			{
				//Ask for the Facebook sharing
				ChangeMenuState(MenuState.FACEBOOK_SHARE);
			}
		}
		//Tournament configuration - continueTournamentPlayers player seting plus
		else if(buttonName.Equals("ButtonPlayersPlus"))
		{
			//1 to 9 player limit
			if(contextTournamentPlayers < TournamentHelper.COUNT_OF_PLAYERS)
			{
				contextTournamentPlayers++;
			}
			
			//Update GUI
			objectTextPlayersNumber.GetComponent<TextMesh>().text = "" + contextTournamentPlayers;
			//GUI updates for players continueTournamentPlayers change
			if(contextTournamentPlayers == 1)
			{
				objectButtonPlayersNumberMinus.GetComponent<MeshRenderer>().material = materialButtonMinusDisabled;
			}
			else
			{
				objectButtonPlayersNumberMinus.GetComponent<MeshRenderer>().material = materialButtonMinus;
			}
			if(contextTournamentPlayers == TournamentHelper.COUNT_OF_PLAYERS)
			{
				objectButtonPlayersNumberPlus.GetComponent<MeshRenderer>().material = materialButtonPlusDisabled;
			}
			else
			{
				objectButtonPlayersNumberPlus.GetComponent<MeshRenderer>().material = materialButtonPlus;
			}
		}
		//Tournament configuration - continueTournamentPlayers player setting minus
		else if(buttonName.Equals("ButtonPlayersMinus"))
		{
			//1 to 9 player limit
			if(contextTournamentPlayers > 1)
			{
				contextTournamentPlayers--;
			}
			
			//Update GUI
			objectTextPlayersNumber.GetComponent<TextMesh>().text = "" + contextTournamentPlayers;
			//GUI updates for players continueTournamentPlayers change
			if(contextTournamentPlayers == 1)
			{
				objectButtonPlayersNumberMinus.GetComponent<MeshRenderer>().material = materialButtonMinusDisabled;
			}
			else
			{
				objectButtonPlayersNumberMinus.GetComponent<MeshRenderer>().material = materialButtonMinus;
			}
			if(contextTournamentPlayers == TournamentHelper.COUNT_OF_PLAYERS)
			{
				objectButtonPlayersNumberPlus.GetComponent<MeshRenderer>().material = materialButtonPlusDisabled;
			}
			else
			{
				objectButtonPlayersNumberPlus.GetComponent<MeshRenderer>().material = materialButtonPlus;
			}
		}
		//Tournament configuration - difficulty setting plus
		else if(buttonName.Equals("ButtonOpponentsPlus"))
		{
			//1 to 3 difficulty level
			if(contextTournamentDifficulty < TournamentHelper.HARD_LEVEL)
			{
				contextTournamentDifficulty++;
			}
			
			//Update GUI
			objectTextDifficultyLevel.GetComponent<TextMesh>().text = "" + contextTournamentDifficulty;
			//GUI updates for difficulty level change
			if(contextTournamentDifficulty == 1)
			{
				objectButtonDifficultyLevelMinus.GetComponent<MeshRenderer>().material = materialButtonMinusDisabled;
			}
			else
			{
				objectButtonDifficultyLevelMinus.GetComponent<MeshRenderer>().material = materialButtonMinus;
			}
			if(contextTournamentDifficulty == TournamentHelper.HARD_LEVEL)
			{
				objectButtonDifficultyLevelPlus.GetComponent<MeshRenderer>().material = materialButtonPlusDisabled;
			}
			else
			{
				objectButtonDifficultyLevelPlus.GetComponent<MeshRenderer>().material = materialButtonPlus;
			}
		}
		//Tournament configuration - difficulty setting minus
		else if(buttonName.Equals("ButtonOpponentsMinus"))
		{
			//1 to 3 difficulty level
			if(contextTournamentDifficulty > 1)
			{
				contextTournamentDifficulty--;
			}
			
			//Update GUI
			objectTextDifficultyLevel.GetComponent<TextMesh>().text = "" + contextTournamentDifficulty;
			//GUI updates for difficulty level change
			if(contextTournamentDifficulty == 1)
			{
				objectButtonDifficultyLevelMinus.GetComponent<MeshRenderer>().material = materialButtonMinusDisabled;
			}
			else
			{
				objectButtonDifficultyLevelMinus.GetComponent<MeshRenderer>().material = materialButtonMinus;
			}
			if(contextTournamentDifficulty == TournamentHelper.HARD_LEVEL)
			{
				objectButtonDifficultyLevelPlus.GetComponent<MeshRenderer>().material = materialButtonPlusDisabled;
			}
			else
			{
				objectButtonDifficultyLevelPlus.GetComponent<MeshRenderer>().material = materialButtonPlus;
			}
		}

		//Sport selection (Training and Tournament) - start game of a concrete sport
		else if(buttonName.Equals("ButtonSportArchery"))
		{
			if(!contextIsTournamentGame)
			{
				ChangeMenuState(MenuState.SPORT_ARCHERY);
				sportArcheryContainer.GetComponent<SportArcheryController>().ResetAnimations();
			}
			else if(TournamentHelper.IsSportArcheryEnabled(tournamentData))
			{
				contextCurrentSport = Sport.ARCHERY;
				
				sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
				ChangeMenuState(MenuState.SPORT_STANDINGS);
			}
		}
		else if(buttonName.Equals("ButtonSportCycling"))
		{
			if(!contextIsTournamentGame)
			{
				ChangeMenuState(MenuState.SPORT_CYCLING);
				sportCyclingContainer.GetComponent<SportCyclingController>().ResetAnimations();
			}
			else if(TournamentHelper.IsSportCyclingEnabled(tournamentData))
			{
				contextCurrentSport = Sport.CYCLING;
				
				sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
				ChangeMenuState(MenuState.SPORT_STANDINGS);
			}
		}
		else if(buttonName.Equals("ButtonSportSprint"))
		{
			if(!contextIsTournamentGame)
			{
				ChangeMenuState(MenuState.SPORT_SPRINT);
				sportSprintContainer.GetComponent<SportSprintController>().ResetAnimations();
			}
			else if(TournamentHelper.IsSportSprintEnabled(tournamentData))
			{
				contextCurrentSport = Sport.SPRINT;
				
				sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
				ChangeMenuState(MenuState.SPORT_STANDINGS);
			}
		}
		else if(buttonName.Equals("ButtonSportSwimming"))
		{
			if(!contextIsTournamentGame)
			{
				ChangeMenuState(MenuState.SPORT_SWIMMING);
				sportSwimmingContainer.GetComponent<SportSwimmingController>().ResetAnimations();
			}
			else if(TournamentHelper.IsSportSwimmingEnabled(tournamentData))
			{
				contextCurrentSport = Sport.SWIMMING;
				
				sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
				ChangeMenuState(MenuState.SPORT_STANDINGS);
			}
		}
		else if(buttonName.Equals("ButtonSportClubThrow"))
		{
			if(!contextIsTournamentGame)
			{
				ChangeMenuState(MenuState.SPORT_CLUBTHROW);
				sportClubThrowContainer.GetComponent<SportClubThrowController>().ResetAnimations();
			}
			else if(TournamentHelper.IsSportClubThrowEnabled(tournamentData))
			{
				contextCurrentSport = Sport.CLUBTHROW;
				
				sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
				ChangeMenuState(MenuState.SPORT_STANDINGS);
			}
		}

		//Sport result menu and sport standings menu - play again the same sport
		else if(buttonName.Equals("ButtonPlayAgain"))
		{
			//Switch to the same sport game
			if(contextCurrentSport == Sport.ARCHERY)
			{
				ChangeMenuState(MenuState.SPORT_ARCHERY);
				sportArcheryContainer.GetComponent<SportArcheryController>().ResetAnimations();
			}
			else if(contextCurrentSport == Sport.CYCLING)
			{
				ChangeMenuState(MenuState.SPORT_CYCLING);
				sportCyclingContainer.GetComponent<SportCyclingController>().ResetAnimations();
			}
			else if(contextCurrentSport == Sport.SPRINT)
			{
				ChangeMenuState(MenuState.SPORT_SPRINT);
				sportSprintContainer.GetComponent<SportSprintController>().ResetAnimations();
			}
			else if(contextCurrentSport == Sport.SWIMMING)
			{
				ChangeMenuState(MenuState.SPORT_SWIMMING);
				sportSwimmingContainer.GetComponent<SportSwimmingController>().ResetAnimations();
			}
			else if(contextCurrentSport == Sport.CLUBTHROW)
			{
				ChangeMenuState(MenuState.SPORT_CLUBTHROW);
				sportClubThrowContainer.GetComponent<SportClubThrowController>().ResetAnimations();
			}
		}
		
		//Processing next player button Click is taken care only in tournament mode (did user got his turn)
		else if(buttonName.Equals("ButtonNextPlayer"))
		{
			//Check if the menu will be proceeded to sport game of next participant or standings
			bool isNextPlayerComputer = TournamentHelper.IsNextPlayerComputer(tournamentData, contextCurrentSport);
			
			//If next player is NPC
			if(isNextPlayerComputer)
			{
				//Process computer participant result, modify tournament and save it as well (saves points and time when result was established)
				TournamentHelper
					.SaveSportResult(tournamentData, contextCurrentSport,
						TournamentHelper.CalculateComputerSportResult(tournamentData, contextCurrentSport, defaultsData));
				// Saved immediately so a continued tournament keeps computer results.
				PlayerPrefsManager.SaveTournamentData(tournamentData);
				
				//Update sport standings graphics with the new result (restore unhidden sport standings graphics)
				sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
			}
			//If next player is human then proceed to appropriate game menu
			else
			{
				if(contextCurrentSport == Sport.ARCHERY)
				{
					ChangeMenuState(MenuState.SPORT_ARCHERY);
					sportArcheryContainer.GetComponent<SportArcheryController>().ResetAnimations();
				}
				else if(contextCurrentSport == Sport.CYCLING)
				{
					ChangeMenuState(MenuState.SPORT_CYCLING);
					sportCyclingContainer.GetComponent<SportCyclingController>().ResetAnimations();
				}
				else if(contextCurrentSport == Sport.SPRINT)
				{
					ChangeMenuState(MenuState.SPORT_SPRINT);
					sportSprintContainer.GetComponent<SportSprintController>().ResetAnimations();
				}
				else if(contextCurrentSport == Sport.SWIMMING)
				{
					ChangeMenuState(MenuState.SPORT_SWIMMING);
					sportSwimmingContainer.GetComponent<SportSwimmingController>().ResetAnimations();
				}
				else if(contextCurrentSport == Sport.CLUBTHROW)
				{
					ChangeMenuState(MenuState.SPORT_CLUBTHROW);
					sportClubThrowContainer.GetComponent<SportClubThrowController>().ResetAnimations();
				}
			}
		}

        //Highscores menu - choose different sports
        else if (buttonName.Equals("ButtonHighscoresArchery"))
        {
            if (!highscoresContainer.GetComponent<HighscoresController>().ChangeSport(0))
            {
                invalidateClicks = false;
            }
        }
        else if (buttonName.Equals("ButtonHighscoresSprint"))
        {
            if (!highscoresContainer.GetComponent<HighscoresController>().ChangeSport(1))
            {
                invalidateClicks = false;
            }
        }
        else if (buttonName.Equals("ButtonHighscoresSwimming"))
        {
            if (!highscoresContainer.GetComponent<HighscoresController>().ChangeSport(2))
            {
                invalidateClicks = false;
            }
        }
        else if (buttonName.Equals("ButtonHighscoresClubThrow"))
        {
            if (!highscoresContainer.GetComponent<HighscoresController>().ChangeSport(3))
            {
                invalidateClicks = false;
            }
        }
        else if (buttonName.Equals("ButtonHighscoresCycling"))
        {
            if (!highscoresContainer.GetComponent<HighscoresController>().ChangeSport(4))
            {
                invalidateClicks = false;
            }
        }

        //Exit menu button actions and in-game flow modification for rating
        else if (buttonName.Equals("ButtonExitYes"))
		{
			//If not exit screen reached in normal flow (first time), then start rating and go back after that
			if(PlayerPrefsManager.IsGooglePlayRated())
			{
				//Unity Quit works only Android and iOS platforms
				Application.Quit();
			}
			else
			{
				GooglePlayTools.RateOnGooglePlay();
				// Marked as rated right after the rating is requested, whether or not the user
				// actually rated.
				PlayerPrefsManager.SetGooglePlayRated(true);
				
				// Re-initialized so the exit screen shows its rated-state content, since the state
				// stays EXIT.
				exitContainer.GetComponent<ExitController>().InitializeExitMenu();
			}
		}
		else if(buttonName.Equals("ButtonExitNo"))
		{
			//If not exit screen reached in normal flow (first time), then go to main menu else quit
			if(PlayerPrefsManager.IsGooglePlayRated())
			{
				ChangeMenuState(MenuState.MAIN);
			}
			else
			{
				//Unity Quit works only Android and iOS platforms
				Application.Quit();
			}
		}
		
		//FaceBook share screen
		else if(buttonName.Equals("ButtonShareYes"))
		{
			FacebookTools.ShareOnFacebook();
			// The share answers reuse the escape route, which leads from FACEBOOK_SHARE back to
			// tournament config.
			ProceedMenuButtonEscape();
		}
		else if(buttonName.Equals("ButtonShareNo"))
		{
			ProceedMenuButtonEscape();
		}
		
		//Back button for all menus and escape button on Android
		else if((buttonName.Equals("ButtonEscape")))
		{
			// The on-screen back button and the Android back key share the escape route.
			ProceedMenuButtonEscape();
		}
		else
		{
			callOnButtonClickEffectsNeeded = false;
		}

		// False only when a highscores sport button's ChangeSport returns false. That click gets
		// no vibration or sound but is still recorded below.
		if (invalidateClicks)
		{
			OnButtonClickEffects();
		}
		
		//Save click data in statistics tool (per state)
		if (callOnButtonClickEffectsNeeded)
        {
            // Ad flags go into the statistics together with this click, then are cleared so one ad
            // is counted against one click only.
            clicksData.SaveClickTime(clickedMenu, passedTime, isAdShown, isAdClicked);

            //Once saved invalidate flags
            isAdShown = false;
            isAdClicked = false;
        }
	}


	/**
	 * Process pressing escape or back button on a device/emulator. It is an escape route (the opposite of the back route).
	 */
	private void ProceedMenuButtonEscape()
	{
		//Main menu is an exception - goes to exit menu container
		if(currentMenuState == MenuState.MAIN)
		{
			exitContainer.GetComponent<ExitController>().InitializeExitMenu();
			ChangeMenuState(MenuState.EXIT);
		}
		//Go backwards from tournament menu to main menu
		else if(currentMenuState == MenuState.TOURNAMENT)
		{
			ChangeMenuState(MenuState.MAIN);
		}
		//Go backwards from tournament config to tournament menu
		else if(currentMenuState == MenuState.TOURNAMENT_CONFIG)
		{
			ChangeMenuState(MenuState.TOURNAMENT);
		}
		//Go backwards from sport selection (tournament game) to main menu
		else if(currentMenuState == MenuState.TOURNAMENT_SPORTS)
		{
			ChangeMenuState(MenuState.MAIN);
		}
		//Go backwards from sport selection (training game) to main menu
		else if(currentMenuState == MenuState.TRAINING_SPORTS)
		{
			ChangeMenuState(MenuState.MAIN);
		}
		//Go backwards from settings menu to main menu
		else if(currentMenuState == MenuState.SETTINGS)
		{
			ChangeMenuState(MenuState.MAIN);
		}
		//Go backwards from highscores menu to main menu
		else if(currentMenuState == MenuState.HIGHSCORES)
		{
			ChangeMenuState(MenuState.MAIN);
		}
		//Go backwards from tournament payer naming menu to tournament configuration
		else if(currentMenuState == MenuState.TOURNAMENT_PLAYER_NAME)
		{
			ChangeMenuState(MenuState.TOURNAMENT_CONFIG);
		}
		//Go to standings from sports (menu of a sport)
		else if(currentMenuState == MenuState.SPORT_STANDINGS)
		{
			//If is tournament finished move to tournament results
			if(TournamentHelper.IsTournamentFinished(tournamentData))
			{
				//Show final results and clear tournament data
				tournamentFinalResultsContainer.GetComponent<TournamentFinalResultsController>().InitializeFinalStandings(tournamentData);
				contextCurrentSport = Sport.NONE;
				// The sport is reset before the state change because TOURNAMENT_FINAL_STANDINGS
				// does not set it in ChangeMenuState.
				ChangeMenuState(MenuState.TOURNAMENT_FINAL_STANDINGS);

				//If multiplayer tournament finished save Achievement
				if(tournamentData.GetConfigNumberOfPlayers() > 1)
				{
					GooglePlayTools.SaveAchievementFinishMultiplayerTournament();
				}
			}
			//Else proceed back to sport selection main menu
			else
			{
				//Update sports menu to completed container (with some checks)
				sportsMenuContainer.GetComponent<SportsMenuController>().UpdateSportsMenuGraphics(tournamentData);
				contextCurrentSport = Sport.NONE;
				ChangeMenuState(MenuState.TOURNAMENT_SPORTS);
			}
		}
		//Go to standings from sports (result of a sport, from training)
		else if(currentMenuState == MenuState.SPORT_RESULT)
		{
			//If training (retraining menus)
			sportsMenuContainer.GetComponent<SportsMenuController>().UpdateSportsMenuGraphics(null);
			// Training results go back to the sport selection, redrawn as the training menu.
			ChangeMenuState(MenuState.TRAINING_SPORTS);
		}
		//Go backwards from tournament final standing to main menu (with training sport flag)
		else if(currentMenuState == MenuState.TOURNAMENT_FINAL_STANDINGS)
		{
			//Now clear tournament data (finish tournament to not allow back)
			PlayerPrefsManager.ClearTournamentData();
			//going on main menu
			ChangeMenuState(MenuState.MAIN);
		}
		//Go backwards from exit screen to main menu
		else if(currentMenuState == MenuState.EXIT)
		{
			ChangeMenuState(MenuState.MAIN);
		}
		//Go and cancel Facebook sharing to tournament config (to start new tournament)
		else if(currentMenuState == MenuState.FACEBOOK_SHARE)
		{
			// Cancelling the share leads back to the config screen, where Start asks for sharing
			// again.
			ChangeMenuState(MenuState.TOURNAMENT_CONFIG);
		}
	}


	/**
	 * Change current menu state.
	 * @param newMenuState New menu state to be assigned as currently active.
	 */
	private void ChangeMenuState(MenuState newMenuState)
	{
		//UI container of the new menu state
		GameObject newContainer = null;

		//Set user context information wherever needed
		if(newMenuState == MenuState.MAIN)
		{
			newContainer = mainMenuContainer;
			// Returning to the main menu always clears the current sport.
			contextCurrentSport = Sport.NONE;
		}
		else if(newMenuState == MenuState.TOURNAMENT)
		{
			newContainer = tournamentMenuContainer;
		}
		else if(newMenuState == MenuState.TOURNAMENT_CONFIG)
		{
			newContainer = tournamentConfigMenuContainer;
		}
		else if(newMenuState == MenuState.TOURNAMENT_PLAYER_NAME)
		{
			newContainer = tournamentPlayerNameContainer;
		}
		else if(newMenuState == MenuState.TOURNAMENT_FINAL_STANDINGS)
		{
			newContainer = tournamentFinalResultsContainer;
		}
		else if(newMenuState == MenuState.TOURNAMENT_SPORTS)
		{
			newContainer = sportsMenuContainer;
		}
		else if(newMenuState == MenuState.TRAINING_SPORTS)
		{
			newContainer = sportsMenuContainer;
		}
		else if(newMenuState == MenuState.SPORT_ARCHERY)
		{
			newContainer = sportArcheryContainer;
			// Entering a sport screen records the sport, which Play Again, Next Player and
			// OnSportFinished rely on.
			contextCurrentSport = Sport.ARCHERY;
		}
		else if(newMenuState == MenuState.SPORT_CYCLING)
		{
			newContainer = sportCyclingContainer;
			contextCurrentSport = Sport.CYCLING;
		}
		else if(newMenuState == MenuState.SPORT_SPRINT)
		{
			newContainer = sportSprintContainer;
			contextCurrentSport = Sport.SPRINT;
		}
		else if(newMenuState == MenuState.SPORT_SWIMMING)
		{
			newContainer = sportSwimmingContainer;
			contextCurrentSport = Sport.SWIMMING;
		}
		else if(newMenuState == MenuState.SPORT_CLUBTHROW)
		{
			newContainer = sportClubThrowContainer;
			contextCurrentSport = Sport.CLUBTHROW;
		}
		else if(newMenuState == MenuState.SPORT_RESULT)
		{
			newContainer = sportResultContainer;
		}
		else if(newMenuState == MenuState.SPORT_STANDINGS)
		{
			newContainer = sportStandingsContainer;
		}
		else if(newMenuState == MenuState.SETTINGS)
		{
			newContainer = settingsContainer;
		}
		else if(newMenuState == MenuState.HIGHSCORES)
		{
			newContainer = highscoresContainer;
		}
		else if(newMenuState == MenuState.EXIT)
		{
			newContainer = exitContainer;
		}
		else if(newMenuState == MenuState.FACEBOOK_SHARE)
		{
			newContainer = facebookShareContainer;
		}

		//Start menu change only if there is concrete new container
		if(newContainer != null)
		{
			// The first ChangeMenuState call, from Start, finds no active container, so the main
			// menu appears at once with no slide animation.
			if(activeContainer != null)
			{
				//Animate by default
				ActivateContainerAnimate(newContainer, activeContainer);
			}
			else
			{
				ActivateContainer(newContainer);
			}
		}

		//Change current menu state to new one
		currentMenuState = newMenuState;
	}

	
	/**
	 * Activate the passed container as currently used. Containers are used.
	 * @param newContainer The container to be activated.
	 */
	private void ActivateContainer(GameObject newContainer)
	{
		//We have a new active container
		activeContainer = newContainer;

		//Hide and activate
		HideAllContainers();
		UnhideContainer(activeContainer);
	}
	
	
	/**
	 * Activate the passed container as currently used. Animating the change. Containers are used.
	 * @param newContainer The container activated.
	 * @param oldContainer The container deactivated.
	 */
	private void ActivateContainerAnimate(GameObject newContainer, GameObject oldContainer)
	{
        //Disable button listening, play animation and let it be completed
        isButtonListeningActive = false;
		
		isMenuAnimationActive = true;
		menuAnimationStarted = false;
		menuAnimationStartTime = Time.time;
		
		menuAnimationNewContainer = newContainer;
		menuAnimationOldContainer = oldContainer;

        //Ad trigger
        isAdTriggered = false;
    }


	/**
	 * Activate all containers.
	 */
	private void ActivateAllContainers()
	{
		// Every container field must be assigned in the editor, otherwise this throws on the first
		// null one.
		SwitchAllContainers(true);
	}

	
	/**
	 * Deactivate all containers.
	 */
	private void DeactivateAllContainers()
	{
		SwitchAllContainers(false);
	}

	
	/**
	 * Switch status of the containers to active or not.
	 * @param active Active state for all containers.
	 */
	private void SwitchAllContainers(bool active)
	{
		//Change status for all existing menu containers
		mainMenuContainer.SetActive(active);
		tournamentMenuContainer.SetActive(active);
		tournamentConfigMenuContainer.SetActive(active);
		tournamentPlayerNameContainer.SetActive(active);
		tournamentFinalResultsContainer.SetActive(active);
		sportsMenuContainer.SetActive(active);
		sportArcheryContainer.SetActive(active);
		sportCyclingContainer.SetActive(active);
		sportSprintContainer.SetActive(active);
		sportSwimmingContainer.SetActive(active);
		sportClubThrowContainer.SetActive(active);
		sportResultContainer.SetActive(active);
		sportStandingsContainer.SetActive(active);
		settingsContainer.SetActive(active);
		highscoresContainer.SetActive(active);
		exitContainer.SetActive(active);
		facebookShareContainer.SetActive(active);
	}


	/**
	 * Hide all containers.
	 */
	private void HideAllContainers()
	{
		//Hide all menu containers
		Vector3 hiddenPosition = new Vector3(0, 0, -2*menuAnimationDistance);
		
		mainMenuContainer.transform.localPosition = hiddenPosition;
		tournamentMenuContainer.transform.localPosition = hiddenPosition;
		tournamentConfigMenuContainer.transform.localPosition = hiddenPosition;
		tournamentPlayerNameContainer.transform.localPosition = hiddenPosition;
		tournamentFinalResultsContainer.transform.localPosition = hiddenPosition;
		sportsMenuContainer.transform.localPosition = hiddenPosition;
		sportArcheryContainer.transform.localPosition = hiddenPosition;
		sportCyclingContainer.transform.localPosition = hiddenPosition;
		sportSprintContainer.transform.localPosition = hiddenPosition;
		sportSwimmingContainer.transform.localPosition = hiddenPosition;
		sportClubThrowContainer.transform.localPosition = hiddenPosition;
		sportResultContainer.transform.localPosition = hiddenPosition;
		sportStandingsContainer.transform.localPosition = hiddenPosition;
		settingsContainer.transform.localPosition = hiddenPosition;
		highscoresContainer.transform.localPosition = hiddenPosition;
		exitContainer.transform.localPosition = hiddenPosition;
		facebookShareContainer.transform.localPosition = hiddenPosition;
	}


	/**
	 * Hide a container.
	 * @param container The UI container to be hidden.
	 */
	private void HideContainer(GameObject container)
	{
		//Hide menu container
		Vector3 hiddenPosition = new Vector3(0, 0, -2*menuAnimationDistance);
		
		container.transform.localPosition = hiddenPosition;
	}


	/**
	 * Unhide a container
	 * @param container The UI container to be shown.
	 */
	private void UnhideContainer(GameObject container)
	{
		//Move to the center on screen
		Vector3 nonHiddenPosition = new Vector3(0, 0, 0);
		
		container.transform.localPosition = nonHiddenPosition;
	}


	/**
	 * Run the UI container change animation frame by frame while it is active.
	 */
	private void AnimateMenuChange()
	{
		//Determine elapsed time
		float animationState = (Time.time - menuAnimationStartTime) / menuAnimationDuration;
		
		//If end proceed to the next menu state
		if(animationState >= 1.0f)
		{
			// Lets the next menu change play its transition sound again.
			animateMenuChangeSoundStarted = false;
			
			activeContainer = menuAnimationNewContainer;
			//Recenter new menu container
			activeContainer.transform.localPosition = Vector3.zero;
			//Hide old one
			HideContainer(menuAnimationOldContainer);
			
			//Finish animation and go back to button click processing
			isButtonListeningActive = true;
			isMenuAnimationActive = false;
			
			//Only start games after animation end

			//Main menu - start game by sport
			if(currentMenuState == MenuState.SPORT_ARCHERY)
			{
				// Games start only after the slide ends, so play never begins while the screen is
				// still moving.
				activeContainer.GetComponent<SportArcheryController>().StartGame();
				StopMusic();
			}
			else if(currentMenuState == MenuState.SPORT_CYCLING)
			{
				activeContainer.GetComponent<SportCyclingController>().StartGame();
				StopMusic();
			}
			else if(currentMenuState == MenuState.SPORT_SPRINT)
			{
				activeContainer.GetComponent<SportSprintController>().StartGame();
				StopMusic();
			}
			else if(currentMenuState == MenuState.SPORT_SWIMMING)
			{
				activeContainer.GetComponent<SportSwimmingController>().StartGame();
				StopMusic();
			}
			else if(currentMenuState == MenuState.SPORT_CLUBTHROW)
			{
				activeContainer.GetComponent<SportClubThrowController>().StartGame();
				StopMusic();
			}
			
			//Start menu music only after the end of the animation
			else if(currentMenuState == MenuState.MAIN)
			{
				PlayMusic(audioClipMusicMenu, false);
			}
			//Play menu music for training game
			else if(currentMenuState == MenuState.TRAINING_SPORTS)
			{
				PlayMusic(audioClipMusicMenu, false);
			}
			//Play menu music for tournament mode
			else if(currentMenuState == MenuState.TOURNAMENT_SPORTS)
			{
				PlayMusic(audioClipMusicSportsMenu, false);
			}
			//Play menu music for tournament mode (return to menus)
			else if(currentMenuState == MenuState.SPORT_STANDINGS)
			{
				PlayMusic(audioClipMusicSportsMenu, false);
			}
			
			//Ad management
			if(configsData.ads)
			{
				//Trigger Ad triggering with a chance and a delay
				if(currentMenuState == MenuState.MAIN ||
				   currentMenuState == MenuState.TOURNAMENT || currentMenuState == MenuState.TOURNAMENT_CONFIG ||
                   currentMenuState == MenuState.TOURNAMENT_SPORTS || currentMenuState == MenuState.TOURNAMENT_FINAL_STANDINGS ||
               	   currentMenuState == MenuState.TRAINING_SPORTS || 
               	   currentMenuState == MenuState.SPORT_RESULT || currentMenuState == MenuState.SPORT_STANDINGS ||
                   currentMenuState == MenuState.SETTINGS || currentMenuState == MenuState.HIGHSCORES ||
                   currentMenuState == MenuState.FACEBOOK_SHARE)
				{
					//Chance
					adShowChanceCounter++;

					//If hits the mark then trigger ad showing counter
					if(adShowChanceLimit <= adShowChanceCounter)
					{
                        //Trigger ad
						isAdTriggered = true;
                        isAdClicked = false;
                        isAdShown = false;

                        //Delay based on the average click time of the current menu
                        adShowDelay = clicksData.GetClickAverage(currentMenuState);
                    }
				}
			}
		}
		//Else play animation
		else
		{
			//Play sound once this state is triggered
			if(!animateMenuChangeSoundStarted && !(audioSourceSounds.isPlaying))
			{
				animateMenuChangeSoundStarted = true;

				//Main menu - start game by sport
				if(currentMenuState == MenuState.SPORT_ARCHERY)
				{
					PlaySound(audioClipSoundSportIntermediate);
				}
				else if(currentMenuState == MenuState.SPORT_CYCLING)
				{
					PlaySound(audioClipSoundSportIntermediate);
				}
				else if(currentMenuState == MenuState.SPORT_SPRINT)
				{
					PlaySound(audioClipSoundSportIntermediate);
				}
				else if(currentMenuState == MenuState.SPORT_SWIMMING)
				{
					PlaySound(audioClipSoundSportIntermediate);
				}
				else if(currentMenuState == MenuState.SPORT_CLUBTHROW)
				{
					PlaySound(audioClipSoundSportIntermediate);
				}
				
				//Play sound on final standings from tournament config (final results)
				else if(currentMenuState == MenuState.TOURNAMENT_FINAL_STANDINGS)
				{
					// Relies on InitializeFinalStandings having been called before the change to
					// this state, which the escape from SPORT_STANDINGS does.
					if(tournamentFinalResultsContainer.GetComponent<TournamentFinalResultsController>().IsHumanPlayerInWinners())
					{
						PlaySound(audioClipSoundTournamentFinished);
					}
					else
					{
						PlaySound(audioClipSoundTournamentFinishedLost);
					}
				}
			}
			
			//Animate containers by moving their position on screen
			// Lerp clamps its factor to the range 0 to 1. The old container slides from 0 to -1100
			// on z while the new one comes from +1100 to 0. Example: 0.325 s into 0.65 s gives
			// 0.5, so old is at -550 and new is at +550.
			menuAnimationOldContainer.transform.localPosition = 
				Vector3.Lerp(Vector3.zero, new Vector3(0, 0, -menuAnimationDistance), animationState);
			menuAnimationNewContainer.transform.localPosition = 
				Vector3.Lerp(new Vector3(0, 0, menuAnimationDistance), Vector3.zero, animationState);
			
			//Mark animation start
			if(!menuAnimationStarted)
			{
				menuAnimationStarted = true;
			}
		}
	}


	/**
	 * Start playing background music.
	 */
	public void StartMusic()
	{
		//Main menu music
		PlayMusic(audioClipMusicMenu, false);
	}

	
	/**
	 * Stop playing background music.
	 */
	public void StopMusic()
	{
		// Pause rather than Stop, so PlayMusic with the same clip resumes from the paused
		// position.
		audioSourceMusic.Pause();
	}

	
	/**
	 * Control the music based on user preferences.
	 * @param audioClip The clip to be played if playback on.
	 * @param forceRestart Force sound playback restart for the same clip if true.
	 */
	public void PlayMusic(AudioClip audioClip, bool forceRestart)
	{
		//If user preferences allow music playback
		if(PlayerPrefsManager.GetSettingsSounds())
		{
			//Do not restart if the same clip playback is already running if not forced
			if(audioSourceMusic.clip != audioClip || 
			  (audioSourceMusic.clip == audioClip && forceRestart))
			{
				//Stop and change
				audioSourceMusic.Stop();
				audioSourceMusic.clip = audioClip;
				
				//Start playback
				audioSourceMusic.Play();
			}
			//Resume if same clip but audio source is paused
			else if(audioSourceMusic.clip == audioClip && !(audioSourceMusic.isPlaying))
			{
				audioSourceMusic.Play();
			}
		}
		//Else stop playback
		else
		{
			// Sounds disabled in settings also silence music, because both use the same sound
			// setting.
			StopMusic();
		}
	}

	
	/**
	 * Plays sport finished sound
	 */
	public void PlaySoundSportFinished()
	{
		PlaySound(audioClipSoundSportFinished);
	}


	/**
	 * Plays effects sounds based on user preferences.
	 * @param audioClip The respective clip to be played if on.
	 */
	public void PlaySound(AudioClip audioClip)
	{
		//If user preferences allow efects sound playback
		if(PlayerPrefsManager.GetSettingsSounds())
		{
			//Just play, because effects sound can not be replayed
			audioSourceSounds.clip = audioClip;
			audioSourceSounds.Play();
		}
		else
		{
			// With sounds disabled, a request to play also stops any effect already playing.
			StopSound();
		}
	}

	
	/**
	 * Stop playing sound effect.
	 */
	public void StopSound()
	{
		audioSourceSounds.Stop();
	}


	/**
	 * Handle button click effects.
	 */
	public void OnButtonClickEffects()
	{
		if(PlayerPrefsManager.GetSettingsVibrations())
		{
			AndroidTools.GetInstance().Vibrate(50);
		}
		
		if(PlayerPrefsManager.GetSettingsSounds())
		{
			audioSourceSounds.clip = audioClipSoundClick;
			//Skip 50 milliseconds to skip the click sound waiting silence part at the beginning of the effect for the responsiveness
			audioSourceSounds.time = 0.05f;
			audioSourceSounds.Play();
		}
	}


	/**
	 * Process sport finish event.
	 * @param result Result of the sport data type is depending on the type of result.
	 */
	public void OnSportFinished(float result)
	{
		//If training game avoid writing to tournament file
		if(!contextIsTournamentGame)
		{
			//Establish tournament result
			string sportResultText = "";
			
			//Archery result - points
			if(contextCurrentSport == Sport.ARCHERY)
			{
				// Archery is shown as rounded points. The others keep two decimals, as seconds for
				// time sports and metres for club throw.
				sportResultText += Mathf.RoundToInt(result) + " pts";
			}
			//Cycling / Sprint / Swimming result - time
			else if(contextCurrentSport == Sport.CYCLING)
			{
				sportResultText += result.ToString("F2") + " sec";
			}
			else if(contextCurrentSport == Sport.SPRINT)
			{
				sportResultText += result.ToString("F2") + " sec";
			}
			else if(contextCurrentSport == Sport.SWIMMING)
			{
				sportResultText += result.ToString("F2") + " sec";
			}
			//Club throw result - distance
			else if(contextCurrentSport == Sport.CLUBTHROW)
			{
				sportResultText += result.ToString("F2") + " m";
			}
			
			//Set result game object feature
			objectTextSportResult.GetComponent<TextMesh>().text = sportResultText;
			
			//Save result on server
			SaveSportResultOnServer(result, contextCurrentSport);

			//Change state to result switch
			ChangeMenuState(MenuState.SPORT_RESULT);
		}
		//For tournament order game - add result to tournament, save it and show standings
		else 
		{
			//Modify tournament data with new result
			TournamentHelper.SaveSportResultToHighscores(tournamentData, contextCurrentSport, result);
			TournamentHelper.SaveSportResult(tournamentData, contextCurrentSport, result);
			
			//Save result to tournament file
			PlayerPrefsManager.SaveTournamentData(tournamentData);
			
			//Update sport standings graphics with the new result
			sportStandingsContainer.GetComponent<SportStandingsController>().UpdateSportStandingsGraphics(tournamentData, contextCurrentSport);
			
			//Save result on server
			SaveSportResultOnServer(result, contextCurrentSport);
			
			//Show standings accordingly
			ChangeMenuState(MenuState.SPORT_STANDINGS);
		}
	}
	
	
	/**
	 * Process event when tournament configuration is finished.
	 * @param tempTournamentData Tournament data to be saved to player settings.
	 */
	public void OnTournamentConfigurationFinished(TournamentData tempTournamentData)
	{
		//Store as currently used tournament data
		tournamentData = tempTournamentData;
		
		//Save tournament data to user preferences
		PlayerPrefsManager.SaveTournamentData(tournamentData);
		
		//Update sports menu to tournament container as a configuration continueTournamentPlayers player menu
		//works with tournament and there is a container now
		sportsMenuContainer.GetComponent<SportsMenuController>().UpdateSportsMenuGraphics(tournamentData);
		
		//Proceed to menu
		ChangeMenuState(MenuState.TOURNAMENT_SPORTS);

		//Save achievement for starting one
		GooglePlayTools.SaveAchievementStartTournament();
	}

	
	/**
	 * Post the score to server.
	 * @param result Score value to be sent.
     * @param sport Sport referenced by the score.
	 */
	private void SaveSportResultOnServer(float result, Sport sport)
	{
		//Post result to server
		StatisticsServerController.SendResultToServer(PlayerPrefsManager.GetPlayerId(), result, sport.ToString());
	}


    /**
     * Method proceeds ad display and its delay.
     */
    private void UpdateAdState()
    {
        //Update ad waiting time
        adShowDelay -= Time.deltaTime;

        //If delay became lower than zero then Ad is triggered immediatelly
        if (adShowDelay <= 0.0f)
        {
            //Reset chance counter and delay
            adShowChanceCounter = 0;
            // The chance counter restarts only here, once an ad is displayed, so the next ad needs
            // another 10 eligible screens.
            adShowDelay = 0.0f;

            //Turn off delayed trigger
            isAdTriggered = false;

            //Show Ad and mark it for the next click statistics
            adsTools.DisplayAd();
            isAdShown = true;
        }
    }


    /**
     * Listener method for the Ad clicks capture.
     */
    public void OnAdClicked()
    {
        // Called by AdsTools when the user clicks an ad. The flag is stored with the next recorded
        // menu click.
        isAdClicked = true;
    }
}
