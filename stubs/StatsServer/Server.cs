// Stand-in for the game's statistics server: it answers the game's token requests on 127.0.0.1,
// from the data files beside it, and records the shares and the results it is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace StatsServer
{
	public class Server
	{
		/** The path of the server script; the game and the share redirect each name it on their own host */
		public const string ScriptPath = "/server/paralympicgames.php";

		private readonly HashSet<string> sharedPlayers = new HashSet<string>();

		/** Each result as "playerId;result;sport" */
		public List<string> SavedResults { get; } = new List<string>();

		public static void Main(string[] args)
		{
			new Server().Create(args.Length > 0 ? int.Parse(args[0]) : 8080).Run();
		}

		/** The server on the given loopback port (0 for a free one), not yet started */
		public WebApplication Create(int port)
		{
			WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			WebApplication app = builder.Build();
			string salt = app.Configuration["Salt"];
			app.MapGet(ScriptPath, (string user_id) =>
			{
				lock (sharedPlayers)
				{
					sharedPlayers.Add(user_id);
				}
				Console.WriteLine("[stats server] shared by " + user_id);
				return "Thank you for sharing.";
			});
			app.MapPost(ScriptPath, (HttpRequest request) => Answer(request.Form["token"], salt));
			return app;
		}

		private IResult Answer(string token, string salt)
		{
			string[] parts;
			try
			{
				parts = Encoding.UTF8.GetString(Convert.FromBase64String(token.Replace('.', '=').Replace('-', '+').Replace('_', '/'))).Split(';');
			}
			catch (FormatException)
			{
				return Results.BadRequest("malformed token");
			}
			if (parts.Length != 5)
			{
				return Results.BadRequest("malformed token");
			}
			string data = string.Join(";", parts, 0, 4);
			string checksum = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(salt + ";" + data)));
			if (checksum != parts[4])
			{
				Console.WriteLine("[stats server] refused " + data);
				return Results.StatusCode(403);
			}
			Console.WriteLine("[stats server] " + data);
			string function = parts[0];
			string playerId = parts[1];
			if (function == "getDefaults")
			{
				return Results.Text(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "defaults.json")));
			}
			if (function == "getConfigs")
			{
				return Results.Text(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "configs.json")));
			}
			if (function == "getPromotion")
			{
				return Results.Text(string.Empty);
			}
			if (function == "getFacebookShared")
			{
				lock (sharedPlayers)
				{
					return Results.Text(sharedPlayers.Contains(playerId) ? "true" : "false");
				}
			}
			if (function == "saveSportResult")
			{
				lock (SavedResults)
				{
					SavedResults.Add(playerId + ";" + parts[2] + ";" + parts[3]);
				}
				return Results.Text(string.Empty);
			}
			return Results.BadRequest("unknown function " + function);
		}
	}
}
