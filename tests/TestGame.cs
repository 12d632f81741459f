using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in, the preferences and the console are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** The game run by the host in-process, with its own preferences file and its console captured */
public sealed class TestGame : IDisposable
{
	public readonly StringWriter Output = new StringWriter();
	public readonly Host Host;
	private readonly TextWriter console = Console.Out;
	private readonly bool ownPrefsFile;

	/** A game at its main menu, reaching the given statistics server or none */
	public TestGame(RunningServer server = null, string prefsFile = null, bool toMainMenu = true)
	{
		ownPrefsFile = prefsFile == null;
		PlayerPrefs.FilePath = prefsFile ?? NewPrefsFile();
		HttpClient.DefaultProxy = new WebProxy(server == null ? "http://127.0.0.1:" + ClosedPort() : server.Proxy);
		Console.SetOut(Output);
		Host = new Host(Output);
		Host.Start();
		if (toMainMenu)
		{
			Run("wait 2.1");
		}
	}

	public static string NewPrefsFile()
	{
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	}

	private static int ClosedPort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	public void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Execute(command);
		}
	}

	/** Clicks a menu button and waits for the slide to end */
	public void Go(params string[] buttons)
	{
		foreach (string button in buttons)
		{
			Run("click " + button, "wait 0.7");
		}
	}

	public string Screen { get { return string.Join(", ", Host.Screens()); } }

	public GameObject Object(string name)
	{
		GameObject found = Host.Find(name);
		Assert.True(found != null, name + " is not on " + Screen);
		return found;
	}

	public string Text(string name)
	{
		return Object(name).GetComponent<TextMesh>().text;
	}

	public string Material(string name)
	{
		return Object(name).GetComponent<Renderer>().material.name;
	}

	/** Taps lit buttons (material "materialButton") until the event ends, at most for the given game time */
	public void TapLitButtons(string[] buttons, float seconds)
	{
		for (int frame = 0; frame < seconds / Engine.FrameStep && Host.Find(buttons[0]) != null; frame++)
		{
			string lit = buttons.FirstOrDefault(button => Host.Find(button) != null && Material(button) == "materialButton");
			Run(lit == null ? "wait 0.02" : "tap " + lit);
		}
	}

	public static string[] Rows(int count)
	{
		return Enumerable.Range(1, count).SelectMany(i => new[] { "ButtonLeft" + i, "ButtonRight" + i }).ToArray();
	}

	/** Starts a new tournament from the main menu with one player of that name, the share being recorded */
	public void StartTournament(string name)
	{
		Go("ButtonTournament", "ButtonNewTournament", "ButtonStartTournament");
		foreach (char letter in name)
		{
			Run("click Button_" + letter);
		}
		Go("ButtonNext");
	}

	/** Lets the computer opponents play the event, then opens the human's turn */
	public void PlayComputers(string sportButton)
	{
		Go(sportButton);
		for (int computer = 0; computer < 8; computer++)
		{
			Run("click ButtonNextPlayer");
		}
		Go("ButtonNextPlayer");
	}

	/** Draws, shoots and lets go until that many arrows, by default the ten, are shot */
	public void PlayArchery(int arrows = 10)
	{
		for (int arrow = 0; arrow < arrows; arrow++)
		{
			Run("hold ButtonAim", "wait 1.1", "tap ButtonShoot", "wait 0.8", "release");
		}
		Run("wait 0.7");
	}

	/** Alternates the lit run button after GO until the finish */
	public void PlaySprint()
	{
		Run("wait 2.1");
		for (int frame = 0; frame < 1000 && Host.Find("ButtonRunRight") != null; frame++)
		{
			Run(Material("ButtonRunRight") == "materialButtonRight" ? "tap ButtonRunRight" : "tap ButtonRunLeft");
		}
		Run("wait 0.7");
	}

	/** Swimming or cycling: taps the lit row buttons after GO until the finish */
	public void PlayRows(float seconds)
	{
		Run("wait 2.1");
		TapLitButtons(Rows(13), seconds);
		Run("wait 0.7");
	}

	public void PlayClubThrow()
	{
		TapLitButtons(Rows(4), 20f);
		Run("wait 0.7");
	}

	/** The address the game last opened in the browser */
	public string OpenedUrl
	{
		get { return Output.ToString().Split('\n').Last(line => line.StartsWith("[browser] ")).Substring(10).Trim(); }
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (ownPrefsFile)
		{
			File.Delete(PlayerPrefs.FilePath);
		}
	}
}
