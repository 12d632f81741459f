/*
 * Drives the tournament and the menu's other screens through TestGame and checks what they show,
 * print, store through PlayerPrefsManager and ClicksData, and send to a RunningServer. The first
 * test runs a whole tournament: the setup limits, the share step, name entry, the five events in
 * order and the final standings. The others cover a tournament kept across two runs of the game,
 * highscore places, settings, exit and rating, the share address, ad timing learnt from click
 * times, the back key and game-services reports.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/** The tournament and the menu's other screens, driven through the host as a player would */
public class MenuJobTests
{
	[Fact]
	public void TournamentRunsFromConfigurationToFinalStandings()
	{
		using (RunningServer server = new RunningServer())
		using (TestGame game = new TestGame(server))
		{
			game.Go("ButtonTournament");
			// With no tournament in progress, continuing is shown as disabled.
			Assert.Equal("materialButtonContinueTournamentDisabled", game.Material("ButtonContinueTournament"));
			game.Go("ButtonNewTournament");
			Assert.Equal("1", game.Text("TextPlayers"));
			Assert.Equal("2", game.Text("TextDifficulty"));
			// Players start at 1, so a minus click keeps the count at 1.
			game.Run("click ButtonPlayersMinus");
			Assert.Equal("1", game.Text("TextPlayers"));
			// Eight of the nine plus clicks take 1 to 9; the ninth is held at 9, and the plus
			// button then shows as disabled.
			for (int i = 0; i < 9; i++)
			{
				game.Run("click ButtonPlayersPlus");
			}
			Assert.Equal("9", game.Text("TextPlayers"));
			Assert.Equal("materialButtonPlusDisabled", game.Material("ButtonPlayersPlus"));
			// Eight minus clicks take 9 back to 1, the lower end, and disable minus.
			for (int i = 0; i < 8; i++)
			{
				game.Run("click ButtonPlayersMinus");
			}
			Assert.Equal("materialButtonMinusDisabled", game.Material("ButtonPlayersMinus"));
			// Difficulty goes from 2 down to its floor of 1: the second minus click changes
			// nothing. Then three plus clicks stop at the top value of 3.
			game.Run("click ButtonOpponentsMinus", "click ButtonOpponentsMinus");
			Assert.Equal("1", game.Text("TextDifficulty"));
			game.Run("click ButtonOpponentsPlus", "click ButtonOpponentsPlus", "click ButtonOpponentsPlus");
			Assert.Equal("3", game.Text("TextDifficulty"));
			Assert.Equal("materialButtonPlusDisabled", game.Material("ButtonOpponentsPlus"));

			// The first start leads to the share screen. The test visits the decoded redirect_uri
			// of the opened address on the server, after the game has returned to the
			// configuration.
			game.Go("ButtonStartTournament");
			Assert.Equal("Share", game.Screen);
			game.Go("ButtonShareYes");
			server.Visit(WebUtility.UrlDecode(game.OpenedUrl.Split("redirect_uri=")[1]));
			Assert.Equal("TournamentConfig", game.Screen);
			// The second start goes on to name entry and stores the chosen players and difficulty
			// as the new defaults.
			game.Go("ButtonStartTournament");
			Assert.Equal("PlayerNames", game.Screen);
			Assert.Equal(1, PlayerPrefsManager.GetDefaultsNumberOfPlayers());
			Assert.Equal(3, PlayerPrefsManager.GetDefaultsDifficultyLevel());

			// An empty name does not let the player go on.
			game.Go("ButtonNext");
			Assert.Equal("PlayerNames", game.Screen);
			// Eleven letters are typed, but the name keeps ten, so K is dropped and DEL removes J.
			// That leaves ABCDEFGHI, which is shown with a trailing underscore and stored without
			// it.
			foreach (char letter in "ABCDEFGHIJK")
			{
				game.Run("click Button_" + letter);
			}
			game.Run("click Button_DEL");
			Assert.Equal("ABCDEFGHI_", game.Text("ValuePlayerName"));
			game.Go("ButtonNext");
			Assert.Equal("SportsMenu", game.Screen);
			Assert.Equal("ABCDEFGHI", PlayerPrefsManager.GetPlayerDefaultName(0));

			// Sprint is not open yet, so the press leaves the sports menu showing. After archery
			// is played, archery is disabled, sprint is enabled and swimming is still disabled, so
			// the events open one by one in order.
			game.Go("ButtonSportSprint");
			Assert.Equal("SportsMenu", game.Screen);
			game.PlayComputers("ButtonSportArchery");
			game.PlayArchery();
			Assert.Equal("SportStandings", game.Screen);
			Assert.DoesNotContain("???", game.Text("TextResults"));
			Assert.Null(game.Host.Find("ButtonNextPlayer"));
			game.Go("ButtonEscape");
			Assert.Equal("materialButtonArcheryDisabled", game.Material("ButtonSportArchery"));
			Assert.Equal("materialButtonSprint", game.Material("ButtonSportSprint"));
			Assert.Equal("materialButtonSwimmingDisabled", game.Material("ButtonSportSwimming"));

			game.PlayComputers("ButtonSportSprint");
			game.PlaySprint();
			game.Go("ButtonEscape");
			game.PlayComputers("ButtonSportSwimming");
			game.PlayRows(40f);
			game.Go("ButtonEscape");
			game.PlayComputers("ButtonSportClubThrow");
			game.PlayClubThrow();
			game.Go("ButtonEscape");
			game.PlayComputers("ButtonSportCycling");
			game.PlayRows(80f);
			Assert.Equal("SportStandings", game.Screen);
			Assert.Contains("ABCDEFGHI", game.Text("TextNames"));
			// One result is saved on the server for each of the five events.
			Assert.Equal(5, server.Server.SavedResults.Count);

			// Take limits each table to its stored results, and each holds only the one human
			// player.
			foreach (ScoreData table in new[] { PlayerPrefsManager.GetScoreDataArchery(), PlayerPrefsManager.GetScoreDataSprint(),
				PlayerPrefsManager.GetScoreDataSwimming(), PlayerPrefsManager.GetScoreDataClubThrow(), PlayerPrefsManager.GetScoreDataCycling() })
			{
				Assert.Equal(new[] { "ABCDEFGHI" }, table.GetPlayerNames().Take(table.GetResultsCount()));
			}

			game.Go("ButtonEscape");
			Assert.Equal("FinalResults", game.Screen);
			// Nine competitors are listed, each line holding either an AI opponent or the player.
			Assert.Equal(9, game.Text("TextPlayers").Split('\n').Count(line => line.Contains(" AI") || line.Contains("ABCDEFGHI")));
			// The first line of each medal column is a header, as the silver column's S shows. The
			// gold counts below it add up to at least five, at least one for each event.
			Assert.True(game.Text("TextGold").Split('\n').Skip(1).Sum(int.Parse) >= 5);
			Assert.StartsWith("S\n", game.Text("TextSilver"));
			game.Go("ButtonEscape");
			Assert.Equal("MainMenu", game.Screen);
			Assert.False(PlayerPrefsManager.IsTournamentInProgress());
		}
	}

	[Fact]
	public void SavedTournamentContinuesAfterTheGameStartsAgain()
	{
		// Both game runs share one preferences file, so the second run sees the tournament saved
		// by the first; the file is deleted at the end.
		string prefsFile = TestGame.NewPrefsFile();
		using (TestGame game = new TestGame(prefsFile: prefsFile))
		{
			PlayerPrefsManager.SetFacebookShared(true);
			game.StartTournament("ANN");
			game.Go("ButtonSportArchery");
			// Three next-player clicks record three results. The restarted game shows those three,
			// with the other lines still ???, and names the fourth competitor as next.
			game.Run("click ButtonNextPlayer", "click ButtonNextPlayer", "click ButtonNextPlayer");
		}
		using (TestGame game = new TestGame(prefsFile: prefsFile))
		{
			game.Go("ButtonTournament");
			Assert.Equal("materialButtonContinueTournament", game.Material("ButtonContinueTournament"));
			game.Go("ButtonContinueTournament", "ButtonSportArchery");
			Assert.Equal(3, game.Text("TextResults").Split('\n').Count(line => line != "???"));
			Assert.Equal("NEXT PLAYER:  JANE AI", game.Text("TextNextPlayer"));
		}
		File.Delete(prefsFile);
	}

	[Fact]
	public void HighscoresShowEachEventsTableWithSharedPlaces()
	{
		using (TestGame game = new TestGame())
		{
			ScoreData table = new ScoreData();
			// ANN and BEN tie at 90 and share first place, so BEN's line has no number. CAT, with
			// two entries above, is placed 3, not 2.
			table.SaveResult("ANN", 90f, true);
			table.SaveResult("BEN", 90f, true);
			table.SaveResult("CAT", 80f, true);
			PlayerPrefsManager.SetScoreDataArchery(table);
			game.Go("ButtonHighscores");
			Assert.StartsWith("1. ANN\n   BEN\n3. CAT\n", game.Text("TextNames"));
			Assert.StartsWith("90\n90\n80\n", game.Text("TextResults"));
			Assert.Equal("materialIconArchery", game.Material("ButtonHighscoresArchery"));
			game.Go("ButtonHighscoresSprint");
			Assert.StartsWith("No records found.", game.Text("TextNames"));
			Assert.Equal("materialIconSprint", game.Material("ButtonHighscoresSprint"));
			Assert.Equal("materialIconArcheryDisabled", game.Material("ButtonHighscoresArchery"));

			int vibrations = Regex.Matches(game.Output.ToString(), @"vibrate\(50\)").Count;
			// Selecting the tab that is already shown adds no vibration.
			game.Go("ButtonHighscoresSprint");
			Assert.Equal(vibrations, Regex.Matches(game.Output.ToString(), @"vibrate\(50\)").Count);
		}
	}

	[Fact]
	public void SettingsToggleAreStoredAndShown()
	{
		using (TestGame game = new TestGame())
		{
			AudioSource music = Camera.main.GetComponent<AudioSource>();
			game.Go("ButtonSettings");
			// The defaults are vibrations on, sounds on and game services off.
			Assert.Equal(new[] { "ON", "ON", "OFF" }, new[] { game.Text("ValueVibrations"), game.Text("ValueSounds"), game.Text("ValueGpg") });
			// Clicking either a setting's value or its label toggles it, and the sounds setting
			// also stops and restarts the menu music.
			game.Run("click ValueSounds");
			Assert.Equal("OFF", game.Text("ValueSounds"));
			Assert.False(music.isPlaying);
			game.Run("click TextSounds");
			Assert.Equal("ON", game.Text("ValueSounds"));
			Assert.True(music.isPlaying);
			game.Run("click TextVibrations", "click ValueGpg");
			Assert.False(PlayerPrefsManager.GetSettingsVibrations());
			Assert.True(PlayerPrefsManager.GetSettingsGooglePlayGames());
			// Leaving and reopening the screen shows the stored values, not the defaults.
			game.Go("ButtonEscape", "ButtonSettings");
			Assert.Equal(new[] { "OFF", "ON", "ON" }, new[] { game.Text("ValueVibrations"), game.Text("ValueSounds"), game.Text("ValueGpg") });
		}
	}

	[Fact]
	public void ExitAsksForARatingFirstThenQuits()
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonEscape");
			Assert.NotNull(game.Host.Find("TextRate"));
			Assert.Null(game.Host.Find("TextExit"));
			// Declining the rating makes Execute give false, the same answer the confirmed quit
			// gives below, and the game stays unrated.
			Assert.False(game.Host.Execute("click ButtonExitNo"));
			Assert.False(PlayerPrefsManager.IsGooglePlayRated());
		}
		using (TestGame game = new TestGame())
		{
			// Rating opens the store address and marks the game rated, so the exit screen then
			// asks to quit instead of asking for a rating.
			game.Go("ButtonEscape", "ButtonExitYes");
			Assert.Equal("market://details?id=com.example.paralympicGames", game.OpenedUrl);
			Assert.True(PlayerPrefsManager.IsGooglePlayRated());
			Assert.Null(game.Host.Find("TextRate"));
			Assert.NotNull(game.Host.Find("TextExit"));
			game.Go("ButtonExitNo");
			Assert.Equal("MainMenu", game.Screen);
			game.Go("ButtonEscape");
			Assert.False(game.Host.Execute("click ButtonExitYes"));
			Assert.Contains("[app] quit", game.Output.ToString());
		}
	}

	[Fact]
	public void ShareScreenOpensTheShareAddressOrGoesBackToTheConfiguration()
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonTournament", "ButtonNewTournament", "ButtonStartTournament");
			Assert.Equal("Share", game.Screen);
			// Declining the share goes back to the configuration without opening any address.
			game.Go("ButtonShareNo");
			Assert.Equal("TournamentConfig", game.Screen);
			Assert.DoesNotContain("[browser]", game.Output.ToString());
			game.Go("ButtonStartTournament", "ButtonShareYes");
			Assert.Equal("TournamentConfig", game.Screen);
			Assert.StartsWith("http://www.facebook.com/dialog/feed?", game.OpenedUrl);
			// The share address ends with a redirect_uri that points at the game server and
			// carries this player's id.
			Assert.EndsWith("redirect_uri=" + WebUtility.UrlEncode("http://games.parathletic.example/server/paralympicgames.php?user_id=" + PlayerPrefsManager.GetPlayerId()), game.OpenedUrl);
		}
	}

	/** Goes through ten screens that may show an ad, ending on the main menu */
	private static void PassTenAdScreens(TestGame game)
	{
		// Five rounds of two screens each, settings and back, make ten.
		for (int i = 0; i < 5; i++)
		{
			game.Go("ButtonSettings", "ButtonEscape");
		}
	}

	[Fact]
	public void AdShowsAfterTenScreensOnceTheAverageClickTimeHasPassed()
	{
		using (TestGame game = new TestGame())
		{
			PassTenAdScreens(game);
			ClicksData clicks = ClicksData.GetClicksData();
			float average = clicks.GetClickAverage(MenuState.MAIN);
			// Main and settings have been clicked through within five seconds on average.
			// Highscores was never visited and keeps 5, its default.
			Assert.True(average < 5f);
			Assert.True(clicks.GetClickAverage(MenuState.SETTINGS) < 5f);
			Assert.Equal(5f, clicks.GetClickAverage(MenuState.HIGHSCORES));
			// Waiting 0.3 seconds less than the main menu's average shows no ad, and 0.4 seconds
			// more shows one. For an average of 1.2, there is no ad at 0.9 and an ad at 1.3. Ten
			// further seconds bring no second ad.
			game.Run("wait " + (average - 0.3f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.DoesNotContain("[ads]", game.Output.ToString());
			game.Run("wait 0.4");
			Assert.Single(Regex.Matches(game.Output.ToString(), @"\[ads\] interstitial"));
			game.Run("wait 10");
			Assert.Single(Regex.Matches(game.Output.ToString(), @"\[ads\] interstitial"));
		}
	}

	[Fact]
	public void ClickAfterAShownAdIsStoredAsTheDefault()
	{
		using (TestGame game = new TestGame())
		{
			PassTenAdScreens(game);
			// Five seconds is longer than the average, so the ad has been shown before the next
			// click.
			game.Run("wait 5");
			float[] before = ClicksData.GetClicksData().clickTimesData.Single(data => data.screen == "MAIN").times;
			game.Go("ButtonSettings");
			// After the ad, the stored time is 5, not the real wait. It goes in front and the
			// older times move back, so at most ten are kept.
			Assert.Equal(new[] { 5f }.Concat(before.Take(9)), ClicksData.GetClicksData().clickTimesData.Single(data => data.screen == "MAIN").times);
			game.Go("ButtonEscape");
			Assert.NotEqual(before, ClicksData.GetClicksData().clickTimesData.Single(data => data.screen == "SETTINGS").times);
		}
	}

	[Fact]
	public void BackKeyTakesTheEscapeRoute()
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonHighscores");
			// After 0.7 seconds, back on highscores returns to the main menu, and back on the main
			// menu opens the exit screen.
			game.Run("back", "wait 0.7");
			Assert.Equal("MainMenu", game.Screen);
			game.Run("back", "wait 0.7");
			Assert.Equal("Exit", game.Screen);
		}
	}

	[Fact]
	public void GameServicesGetTheTournamentsAchievementsAndScores()
	{
		using (TestGame game = new TestGame(toMainMenu: false))
		{
			PlayerPrefsManager.SetSettingsGooglePlayGames(true);
			PlayerPrefsManager.SetFacebookShared(true);
			// 2.1 seconds is when the loader test sees the main menu: 1 plus 0.6 plus 0.5.
			game.Run("wait 2.1");
			game.StartTournament("ANN");
			Assert.Contains("[game services] achievement YOUR_ACHIEVEMENT_ID_START_TOURNAMENT 100", game.Output.ToString());
			game.PlayComputers("ButtonSportArchery");
			game.PlayArchery();
			// The points come from the results row at the same index as ANN's row in the names,
			// and that figure must match the reported score.
			string points = game.Text("TextResults").Split('\n')[game.Text("TextNames").Split('\n').ToList().FindIndex(line => line.EndsWith("ANN"))];
			Assert.Contains("[game services] score YOUR_LEADERBOARD_ID_ARCHERY " + points, game.Output.ToString());
		}
	}
}
