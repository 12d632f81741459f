/*
 * Runs the game's StatisticsServerController against a local statistics server, reached through
 * the HTTP proxy that TestGame or the test sets, and also with no server at all. With the server,
 * defaults and configs must match the game's built-in ones, a finished sprint must send player id,
 * time and sport, and a share counts only after its redirect address is visited. With no server,
 * or with one answering an empty body, each query must fall back to its built-in value.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using StatsServer;
using UnityEngine;
using Xunit;

/** The game's StatisticsServerController against the server stand-in, and without it */
public class StatsServerTests
{
	[Fact]
	public void DefaultsAndConfigsComeFromTheServer()
	{
		using (RunningServer server = new RunningServer())
		using (TestGame game = new TestGame(server, toMainMenu: false))
		{
			DefaultsData defaults = StatisticsServerController.GetDefaultsFromServer();
			ConfigsData configs = StatisticsServerController.GetConfigsFromServer();
			// The controller writes each request to the captured console with this prefix, showing
			// both requests were made.
			Assert.Contains("[stats server] getDefaults;;;", game.Output.ToString());
			Assert.Contains("[stats server] getConfigs;;;", game.Output.ToString());
			// Comparing the JSON compares every serialized field at once.
			Assert.Equal(JsonUtility.ToJson(DefaultsData.CreateDefaultData()), JsonUtility.ToJson(defaults));
			Assert.True(configs.ads);
			Assert.True(configs.fb);
		}
	}

	[Fact]
	public void FinishedEventsResultReachesTheServer()
	{
		using (RunningServer server = new RunningServer())
		using (TestGame game = new TestGame(server))
		{
			game.Go("ButtonTraining", "ButtonSportSprint");
			game.PlaySprint();
			// The shown result without its unit must match the server's single record, formed as
			// player id, time and sport joined by semicolons.
			string result = game.Text("TextResult").Replace(" sec", string.Empty);
			Assert.Equal(PlayerPrefsManager.GetPlayerId() + ";" + result + ";SPRINT", server.Server.SavedResults.Single());
		}
	}

	[Fact]
	public void ShareIsFalseUntilThePlayersRedirectAndIsThenKept()
	{
		// Not in a using block, because the server is stopped part-way to show that the share
		// stays true afterwards.
		RunningServer server = new RunningServer();
		using (TestGame game = new TestGame(server, toMainMenu: false))
		{
			Assert.False(StatisticsServerController.IsFacebookShared());
			FacebookTools.ShareOnFacebook();
			// The share address carries its redirect_uri URL-encoded, and visiting the decoded
			// address through the server's proxy records the share.
			string redirect = System.Net.WebUtility.UrlDecode(game.OpenedUrl.Split("redirect_uri=")[1]);
			server.Visit(redirect);
			Assert.True(StatisticsServerController.IsFacebookShared());
			server.Dispose();
			// With the server stopped the answer is still true, and the preference holds it too.
			Assert.True(StatisticsServerController.IsFacebookShared());
			Assert.True(PlayerPrefsManager.IsFacebookShared());
		}
	}

	[Fact]
	public void WithoutTheServerEachCallTakesItsFallback()
	{
		// Without a server, TestGame aims the proxy at a loopback port that was just freed, so
		// requests cannot reach a server.
		using (TestGame game = new TestGame(toMainMenu: false))
		{
			Assert.Equal(JsonUtility.ToJson(DefaultsData.CreateDefaultData()), JsonUtility.ToJson(StatisticsServerController.GetDefaultsFromServer()));
			ConfigsData configs = StatisticsServerController.GetConfigsFromServer();
			Assert.True(configs.ads && configs.fb);
			Assert.Equal(string.Empty, StatisticsServerController.GetPromotion());
			Assert.False(StatisticsServerController.IsFacebookShared());
			// Sending a result must not throw when no server answers.
			StatisticsServerController.SendResultToServer(PlayerPrefsManager.GetPlayerId(), 1f, "SPRINT");
		}
	}

	[Fact]
	public void AnEmptyAnswerTakesTheFallbackToo()
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		// Port 0 lets the system pick a free port.
		builder.WebHost.UseUrls("http://127.0.0.1:0");
		WebApplication empty = builder.Build();
		// Every POST to the script path gets an empty body.
		empty.MapPost(Server.ScriptPath, () => string.Empty);
		empty.StartAsync().GetAwaiter().GetResult();
		using (TestGame game = new TestGame(toMainMenu: false))
		{
			// Set after TestGame, which has already aimed the proxy at a closed port.
			HttpClient.DefaultProxy = new WebProxy(empty.Urls.First());
			game.Run("wait 2.1");
			// An empty answer does not block start-up, and the main menu is still reached.
			Assert.Equal("MainMenu", game.Screen);
			Assert.Equal(JsonUtility.ToJson(DefaultsData.CreateDefaultData()), JsonUtility.ToJson(StatisticsServerController.GetDefaultsFromServer()));
		}
		empty.StopAsync().GetAwaiter().GetResult();
	}
}
