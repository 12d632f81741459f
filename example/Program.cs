using System;
using UnityEngine;

/**
 * Starts the game: the player preferences file is the first argument (playerprefs.json if none),
 * the commands come one a line from standard input.
 */
public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.json";
		Host host = new Host(Console.Out);
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!host.Execute(line))
			{
				return;
			}
		}
		host.Show();
	}
}
