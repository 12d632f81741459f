/*
 * Checks the game's rules directly on its classes, without a running game. It covers ranked score
 * tables, the order of events and turns in a tournament, computer results within difficulty
 * bounds, preferences that survive a reload, averaged click times and a frame-stepped texture
 * animation. Each test gets its own temporary preferences file, set in the constructor and deleted
 * in Dispose, so values stored by one test are not seen by another. Persistence tests write
 * through PlayerPrefsManager or ClicksData, point PlayerPrefs at the same file again and read
 * back. The animation test drives the engine one frame at a time, each frame being 0.02 s of game
 * time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/** The rules the jobs rest on, through the game's own classes on the stand-ins */
public class RulesTests : IDisposable
{
	/// <summary>
	/// A fresh file name per instance, and xUnit builds a new instance for each test, so every test
	/// starts from empty preferences.
	/// </summary>
	private readonly string prefsFile = TestGame.NewPrefsFile();

	public RulesTests()
	{
		PlayerPrefs.FilePath = prefsFile;
	}

	public void Dispose()
	{
		// Removes the temporary file so they do not pile up across runs.
		File.Delete(prefsFile);
	}

	[Fact]
	public void ScoreTableInsertsByRankForEitherOrder()
	{
		ScoreData higher = new ScoreData();
		Assert.True(higher.SaveResult("ANN", 50f, true));
		Assert.True(higher.SaveResult("BEN", 70f, true));
		Assert.True(higher.SaveResult("CAT", 60f, true));
		// Higher is better here, so 70, 60 and 50 give BEN, CAT, ANN whatever order they came in.
		// The unused fourth slot reads as an empty name, and the count covers only the three
		// filled slots.
		Assert.Equal(new[] { "BEN", "CAT", "ANN", "" }, higher.GetPlayerNames().Take(4));
		Assert.Equal(3, higher.GetResultsCount());

		ScoreData lower = new ScoreData();
		lower.SaveResult("ANN", 12.5f, false);
		lower.SaveResult("BEN", 11f, false);
		lower.SaveResult("CAT", 13f, false);
		Assert.Equal(new[] { "BEN", "ANN", "CAT" }, lower.GetPlayerNames().Take(3));
		// Lower is better for times, so 11 leads and 13 is last, and an empty slot holds the
		// result -1.
		Assert.Equal(new[] { 11f, 12.5f, 13f, -1f }, lower.GetPlayerResults().Take(4));
	}

	[Fact]
	public void FullScoreTableDropsItsLastAndRefusesAResultThatDoesNotQualify()
	{
		ScoreData table = new ScoreData();
		// Fills the table with P1 to P9 at 10 to 90 points, which leaves it full at nine entries.
		for (int i = 1; i <= 9; i++)
		{
			table.SaveResult("P" + i, i * 10f, true);
		}
		// 5 is below the lowest kept result of 10, so it does not qualify: SaveResult returns
		// false and LOW never enters.
		Assert.False(table.SaveResult("LOW", 5f, true));
		// 55 ranks fifth, at index 4 behind 90, 80, 70 and 60. P1 with 10 falls off and P2 becomes
		// last at index 8.
		Assert.True(table.SaveResult("MID", 55f, true));
		Assert.Equal("P2", table.GetPlayerNames()[8]);
		Assert.DoesNotContain("P1", table.GetPlayerNames());
		Assert.DoesNotContain("LOW", table.GetPlayerNames());
		Assert.Equal("MID", table.GetPlayerNames()[4]);
	}

	[Fact]
	public void ResultsOrderSharesTiesAndLeavesPlayersWhoHaveNotPlayedInPlace()
	{
		// Points rank high to low: 9 at index 1, 7 at index 3, then the tied 5s at indexes 0 and 2
		// in their original order. The -1 slots of players who have not played stay at 4 to 8.
		float[] points = { 5f, 9f, 5f, 7f, -1f, -1f, -1f, -1f, -1f };
		Assert.Equal(new[] { 1, 3, 0, 2, 4, 5, 6, 7, 8 }, TournamentHelper.GetResultsOrder(points, true));

		// Times rank low to high, yet -1 is not taken as a best time: 11 first, then the tied
		// 12.5s at 0 and 2, then indexes 3 to 8 unchanged.
		float[] times = { 12.5f, 11f, 12.5f, -1f, -1f, -1f, -1f, -1f, -1f };
		Assert.Equal(new[] { 1, 0, 2, 3, 4, 5, 6, 7, 8 }, TournamentHelper.GetResultsOrder(times, false));
	}

	[Fact]
	public void EventsOpenOneAfterAnotherAndTheTournamentEndsWithCycling()
	{
		// One human player at difficulty level 2.
		TournamentData data = TournamentHelper.CreateNewTournamentData(1, 2);
		Func<TournamentData, bool>[] enabled =
		{
			TournamentHelper.IsSportArcheryEnabled, TournamentHelper.IsSportSprintEnabled, TournamentHelper.IsSportSwimmingEnabled,
			TournamentHelper.IsSportClubThrowEnabled, TournamentHelper.IsSportCyclingEnabled
		};
		Sport[] order = { Sport.ARCHERY, Sport.SPRINT, Sport.SWIMMING, Sport.CLUBTHROW, Sport.CYCLING };
		// Before each event's results, one more event is enabled than before: one before archery,
		// up to all five before cycling. The tournament counts as finished only once cycling has a
		// result for every player.
		for (int sport = 0; sport < order.Length; sport++)
		{
			Assert.Equal(sport + 1, enabled.Count(isEnabled => isEnabled(data)));
			Assert.False(TournamentHelper.IsTournamentFinished(data));
			for (int player = 0; player < TournamentHelper.COUNT_OF_PLAYERS; player++)
			{
				TournamentHelper.SaveSportResult(data, order[sport], 10f + player);
			}
		}
		Assert.True(TournamentHelper.IsTournamentFinished(data));
	}

	[Fact]
	public void ComputersPlayBeforeTheHumanPlayers()
	{
		// With two humans the seven computer turns come first, so after seven results the next
		// player is the first human, numbered 7 counting from zero.
		TournamentData data = TournamentHelper.CreateNewTournamentData(2, 1);
		for (int player = 0; player < 7; player++)
		{
			Assert.True(TournamentHelper.IsNextPlayerComputer(data, Sport.SPRINT));
			TournamentHelper.SaveSportResult(data, Sport.SPRINT, 12f);
		}
		Assert.False(TournamentHelper.IsNextPlayerComputer(data, Sport.SPRINT));
		Assert.Equal(7, TournamentHelper.GetCurrentPlayerNumber(data, Sport.SPRINT));
	}

	[Fact]
	public void ComputerResultsStayInsideTheDifficultysBounds()
	{
		DefaultsData defaults = DefaultsData.CreateDefaultData();
		Sport[] sports = { Sport.ARCHERY, Sport.SPRINT, Sport.SWIMMING, Sport.CLUBTHROW, Sport.CYCLING };
		// Levels 1, 2 and 3 select the easy, medium and hard bounds.
		for (int level = 1; level <= 3; level++)
		{
			for (int sport = 0; sport < sports.Length; sport++)
			{
				// sportDefaults is indexed in the same order as the sports array, which the next
				// line checks by name.
				DefaultsData.SportDefaultData bounds = defaults.sportDefaults[sport];
				Assert.Equal(sports[sport].ToString(), bounds.sport);
				float minimum = level == 3 ? bounds.hardMinimum : level == 2 ? bounds.mediumMinimum : bounds.easyMinimum;
				float maximum = level == 3 ? bounds.hardMaximum : level == 2 ? bounds.mediumMaximum : bounds.easyMaximum;
				// Archery and club throw are rounded down to whole numbers.
				bool whole = sports[sport] == Sport.ARCHERY || sports[sport] == Sport.CLUBTHROW;
				TournamentData data = TournamentHelper.CreateNewTournamentData(1, level);
				// Eight computer turns with one human, each result saved so the tournament moves
				// on to the next player.
				for (int player = 0; player < 8; player++)
				{
					float result = TournamentHelper.CalculateComputerSportResult(data, sports[sport], defaults);
					// Rounding down can take a whole-number result below a fractional minimum, for
					// example 7 from a minimum of 7.5, so the lower bound is floored for those
					// sports.
					Assert.InRange(result, whole ? (float)Math.Floor(minimum) : minimum, maximum);
					Assert.True(!whole || result == Math.Floor(result));
					TournamentHelper.SaveSportResult(data, sports[sport], result);
				}
			}
		}
	}

	[Fact]
	public void SettingsStartWithTheirDefaultsAndKeepWhatIsStored()
	{
		// On an empty file the defaults are written: vibrations and sounds on, Google Play Games
		// off, one player and difficulty 2.
		PlayerPrefsManager.InitializePlayerPrefs();
		Assert.True(PlayerPrefsManager.GetSettingsVibrations());
		Assert.True(PlayerPrefsManager.GetSettingsSounds());
		Assert.False(PlayerPrefsManager.GetSettingsGooglePlayGames());
		Assert.Equal(1, PlayerPrefsManager.GetDefaultsNumberOfPlayers());
		Assert.Equal(2, PlayerPrefsManager.GetDefaultsDifficultyLevel());

		PlayerPrefsManager.SetSettingsSounds(false);
		PlayerPrefsManager.SetDefaultsNumberOfPlayers(4);
		// The same file is set again and initialization repeated, and values already stored must
		// survive rather than return to the defaults.
		PlayerPrefs.FilePath = prefsFile;
		PlayerPrefsManager.InitializePlayerPrefs();
		Assert.False(PlayerPrefsManager.GetSettingsSounds());
		// Booleans are stored as the strings true and false under their own keys.
		Assert.Equal("false", PlayerPrefs.GetString("settings_sounds"));
		Assert.Equal(4, PlayerPrefsManager.GetDefaultsNumberOfPlayers());
	}

	[Fact]
	public void TournamentIsSavedReadBackAndCleared()
	{
		// A new preferences file means no tournament is in progress.
		Assert.False(PlayerPrefsManager.IsTournamentInProgress());
		TournamentData data = TournamentHelper.CreateNewTournamentData(2, 3);
		data.GetConfigPlayersNames()[0] = "ANN";
		data.GetConfigPlayersNames()[1] = "BEN";
		TournamentHelper.SaveSportResult(data, Sport.ARCHERY, 88f);
		PlayerPrefsManager.SaveTournamentData(data);

		// Read back after pointing at the same file again: the configuration, the names, the saved
		// archery result and -1 for every result not yet played.
		PlayerPrefs.FilePath = prefsFile;
		Assert.True(PlayerPrefsManager.IsTournamentInProgress());
		TournamentData read = PlayerPrefsManager.ReadTournamentData();
		Assert.Equal(2, read.GetConfigNumberOfPlayers());
		Assert.Equal(3, read.GetConfigOpponentsLevel());
		Assert.Equal(new[] { "ANN", "BEN" }, read.GetConfigPlayersNames());
		Assert.Equal(new[] { 88f, -1f }, read.sportResultsArchery.Take(2));
		Assert.Equal(-1f, read.sportResultsCycling[0]);

		// Clearing removes the stored tournament, so none is in progress afterwards.
		PlayerPrefsManager.ClearTournamentData();
		Assert.False(PlayerPrefsManager.IsTournamentInProgress());
	}

	[Fact]
	public void ScoreTableRoundTripsThroughThePreferences()
	{
		// A table that was never stored reads as empty rather than failing.
		Assert.Equal(0, PlayerPrefsManager.GetScoreDataSprint().GetResultsCount());
		ScoreData table = new ScoreData();
		table.SaveResult("ANN", 11.25f, false);
		PlayerPrefsManager.SetScoreDataSprint(table);
		PlayerPrefs.FilePath = prefsFile;
		ScoreData read = PlayerPrefsManager.GetScoreDataSprint();
		Assert.Equal(table.GetPlayerNames(), read.GetPlayerNames());
		Assert.Equal(table.GetPlayerResults(), read.GetPlayerResults());
		// Tables are kept per sport, so storing sprint leaves archery empty.
		Assert.Equal(0, PlayerPrefsManager.GetScoreDataArchery().GetResultsCount());
	}

	[Fact]
	public void ClickAveragesCountTheDefaultSlotsAndAppendANewScreen()
	{
		ClicksData clicks = ClicksData.GetClicksData();
		// One entry for each MenuState value.
		Assert.Equal(Enum.GetValues(typeof(MenuState)).Length, clicks.clickTimesData.Length);
		Assert.Equal(5f, clicks.GetClickAverage(MenuState.MAIN), 3);
		clicks.SaveClickTime(MenuState.MAIN, 2f, false, false);
		// The average includes the default slots: ten slots of 5 with one replaced by 2 give (9 ×
		// 5 + 2) / 10 = 4.7.
		Assert.Equal(4.7f, clicks.GetClickAverage(MenuState.MAIN), 3);

		PlayerPrefs.FilePath = prefsFile;
		// A fresh read gets the same 4.7, so SaveClickTime has stored the table.
		Assert.Equal(4.7f, ClicksData.GetClicksData().GetClickAverage(MenuState.MAIN), 3);

		// An empty table gains an entry on demand: asking for EXIT appends one whose default slots
		// average 5.
		ClicksData old = new ClicksData();
		old.clickTimesData = new ClicksData.ClickTimeData[0];
		Assert.Equal(5f, old.GetClickAverage(MenuState.EXIT), 3);
		Assert.Equal("EXIT", old.clickTimesData.Single().screen);
	}

	[Fact]
	public void ClickAfterAnAdIsStoredAsTheDefaultOrNotAtAll()
	{
		ClicksData clicks = ClicksData.GetClicksData();
		// With the third argument true and the fourth false, the time 1 is not kept and the
		// default 5 is stored at the front in its place.
		clicks.SaveClickTime(MenuState.SETTINGS, 1f, true, false);
		Assert.Equal(5f, clicks.clickTimesData.Single(data => data.screen == "SETTINGS").times[0]);
		clicks.SaveClickTime(MenuState.SETTINGS, 1f, false, false);
		// With both flags true nothing is stored, so the newest-first slots read 1, then the
		// earlier 5, then a default 5.
		clicks.SaveClickTime(MenuState.SETTINGS, 3f, true, true);
		Assert.Equal(new[] { 1f, 5f, 5f }, ClicksData.GetClicksData().clickTimesData.Single(data => data.screen == "SETTINGS").times.Take(3));
	}

	private class Listener : AnimationListener
	{
		/// <summary>
		/// Counts finish notifications.
		/// </summary>
		public int Calls;

		public void ProceedAnimationFinished()
		{
			Calls++;
		}
	}

	[Fact]
	public void AnimationStepsItsFramesForwardAndBackwardAndTellsItsListener()
	{
		// Clears the engine state shared across tests.
		Engine.Reset();
		GameObject runner = new GameObject("Runner");
		Material material = runner.AddComponent<MeshRenderer>().material = new Material("runner");
		AnimationController animation = runner.AddComponent<AnimationController>();
		Listener listener = new Listener();
		Engine.Frame();
		animation.SetAnimationDurationTime(1f);
		animation.SetTextureTilesX(4);
		animation.SetTextureTilesY(25);
		animation.SetAnimationStartFrame(0);
		animation.SetAnimationEndFrame(24);
		animation.SetAnimationListener(listener);
		animation.SetAnimationActive(true);
		// Frames 0 to 24 over 1 s show 0.04 s each, so 25 engine frames (0.5 s) reach frame 12.
		// That gives x = 12 × 0.04 = 0.48, and y = 0.75 for the first of four rows of 0.25; the
		// listener has not been told yet.
		Frames(25);
		Assert.Equal(0.48f, material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(0.75f, material.GetTextureOffset("_MainTex").y, 3);
		Assert.Equal(0.04f, material.GetTextureScale("_MainTex").x, 3);
		Assert.Equal(0, listener.Calls);
		// 55 frames in all pass the 1 s duration, so the animation stops on end frame 24 with x at
		// 0.96 and calls the listener once.
		Frames(30);
		Assert.Equal(0.96f, material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(1, listener.Calls);

		// It is made active again because the forward run has ended.
		animation.SetAnimationPlayBackward(true);
		animation.SetAnimationActive(true);
		// 0.2 s backward from frame 24 is five frames, which shows frame 19.
		Frames(10);
		Assert.Equal(19 * 0.04f, material.GetTextureOffset("_MainTex").x, 3);
		// It stops on start frame 0 and calls the listener a second time.
		Frames(50);
		Assert.Equal(0f, material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(2, listener.Calls);

		// Backward from frame 99 to 50: 0.2 s shows frame 89, in the last row.
		animation.SetAnimationStartFrame(50);
		animation.SetAnimationEndFrame(99);
		animation.SetAnimationActive(true);
		Frames(10);
		// Frame 89 is column 14 of 25 in row 3, the last of four, so x is 0.56 and y is 0. Only
		// 0.2 s of the 1 s run has passed, so the count stays 2.
		Assert.Equal(14 * 0.04f, material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(0f, material.GetTextureOffset("_MainTex").y, 3);
		Assert.Equal(2, listener.Calls);
	}

	/// <summary>
	/// Each iteration advances one engine frame of 0.02 s.
	/// </summary>
	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}
}
