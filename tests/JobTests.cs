/*
 * Plays each job from a fresh game as a player would, through TestGame, and checks what the game
 * shows and prints: the loader, the way into and back out of each menu screen, and each sport's
 * training round up to its result. Run takes timed commands such as wait, click, hold, release and
 * tap. The asserts read texts, screen names, materials and the whole printed output.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/** Each job of the game, driven through the host as a player would */
public class JobTests
{
	[Fact]
	public void LoaderDotsAdvanceThenTheMainMenuShows()
	{
		using (TestGame game = new TestGame(toMainMenu: false))
		{
			// The loader is read 1, 1.6 and 2.1 seconds in: first one dot, then two, then the main
			// menu with its music clip set on the camera.
			game.Run("wait 1");
			Assert.Equal(".", game.Text("TextLoading"));
			game.Run("wait 0.6");
			Assert.Equal("..", game.Text("TextLoading"));
			game.Run("wait 0.5");
			Assert.Equal("MainMenu", game.Screen);
			Assert.Equal("audioClipMusicMenu", Camera.main.GetComponent<AudioSource>().clip.name);
		}
	}

	[Fact]
	public void EachScreenIsReachedFromItsButtonAndLeftThroughEscape()
	{
		using (TestGame game = new TestGame())
		{
			string[,] screens =
			{
				{ "ButtonTraining", "SportsMenu" }, { "ButtonTournament", "TournamentMenu" }, { "ButtonSettings", "Settings" },
				{ "ButtonHighscores", "Highscores" }, { "ButtonEscape", "Exit" }
			};
			for (int i = 0; i < screens.GetLength(0); i++)
			{
				// After 0.3 seconds both screens are listed, main menu first, so the change is
				// still under way; 0.4 seconds more leaves only the new screen.
				game.Run("click " + screens[i, 0], "wait 0.3");
				Assert.Equal("MainMenu, " + screens[i, 1], game.Screen);
				game.Run("wait 0.4");
				Assert.Equal(screens[i, 1], game.Screen);
				game.Go("ButtonEscape");
				Assert.Equal("MainMenu", game.Screen);
			}
			Assert.Equal(11, Regex.Matches(game.Output.ToString(), @"vibrate\(50\)").Count);
			// Ten click sounds are five screens times two presses each, the screen's button and
			// the escape. Both counts run over all the output so far.
			Assert.Equal(10, Regex.Matches(game.Output.ToString(), "Menu plays audioClipSoundClick").Count);

			// With vibrations and sounds turned off, one more press adds neither a vibration nor a
			// click sound, so the counts stay at 11 and 10.
			PlayerPrefsManager.SetSettingsVibrations(false);
			PlayerPrefsManager.SetSettingsSounds(false);
			game.Go("ButtonSettings");
			Assert.Equal(11, Regex.Matches(game.Output.ToString(), @"vibrate\(50\)").Count);
			Assert.Equal(10, Regex.Matches(game.Output.ToString(), "Menu plays audioClipSoundClick").Count);
		}
	}

	[Fact]
	public void ArcheryTrainingEndsAfterTenArrowsAndPlaysAgain()
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonTraining", "ButtonSportArchery");
			Assert.Equal("10", game.Text("TextArrows"));
			// Aiming and letting go without a shot uses no arrow, so the count stays at 10.
			game.Run("hold ButtonAim", "wait 0.5", "release", "wait 1");
			Assert.Equal("10", game.Text("TextArrows"));
			game.PlayArchery();
			Assert.Equal("SportResult", game.Screen);
			int points = int.Parse(Regex.Match(game.Text("TextResult"), @"^(\d+) pts$").Groups[1].Value);
			Assert.InRange(points, 0, 100);
			// Playing again restarts the same event with 10 arrows and 0 points.
			game.Go("ButtonPlayAgain");
			Assert.Equal("Archery", game.Screen);
			Assert.Equal("10", game.Text("TextArrows"));
			Assert.Equal("POINTS: 0", game.Text("TextPoints"));

			// Time runs out while the last arrow follows through: the round still ends once.
			game.PlayArchery(9);
			game.Run("wait 55.1", "hold ButtonAim", "wait 1.1", "tap ButtonShoot", "wait 0.8", "release");
			// Two plays of the finished sound in all, one from the first round and one from this
			// round, so this round ended only once.
			Assert.Equal(2, Regex.Matches(game.Output.ToString(), "plays audioClipSoundSportFinished").Count);
		}
	}

	[Fact]
	public void SprintTrainingTimesTheRunAndATapBeforeGoIsAFalseStart()
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonTraining", "ButtonSportSprint");
			game.Run("tap ButtonRunRight", "wait 1.5", "tap ButtonRunRight", "wait 3");
			Assert.Equal("100.0m", game.Text("ValueDistance"));
			Assert.Equal("materialButtonRight", game.Material("ButtonRunRight"));
			game.PlaySprint();
			Assert.Matches(@"^\d+\.\d\d sec$", game.Text("TextResult"));
		}
	}

	/// <summary>
	/// Each row runs the same race check for one sport, passing its own time to PlayRows.
	/// </summary>
	[Theory]
	[InlineData("ButtonSportSwimming", 40f)]
	[InlineData("ButtonSportCycling", 80f)]
	public void SwimmingAndCyclingTrainingTimeTheRace(string sportButton, float seconds)
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonTraining", sportButton);
			game.PlayRows(seconds);
			Assert.Equal("SportResult", game.Screen);
			Assert.Matches(@"^\d+\.\d\d sec$", game.Text("TextResult"));
		}
	}

	[Fact]
	public void ClubThrowTrainingMeasuresTheThrow()
	{
		using (TestGame game = new TestGame())
		{
			game.Go("ButtonTraining", "ButtonSportClubThrow");
			game.PlayClubThrow();
			Assert.Equal("SportResult", game.Screen);
			// The distance is parsed from a text such as 23.45 m, with two decimals, and must pass
			// 20.
			float distance = float.Parse(Regex.Match(game.Text("TextResult"), @"^(\d+\.\d\d) m$").Groups[1].Value);
			Assert.True(distance > 20f);
		}
	}
}
