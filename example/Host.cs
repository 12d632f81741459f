using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/**
 * Does the Unity player's part: loads scene 0, runs frames on game time, turns typed commands into
 * input and prints what the screen shows.
 */
public class Host
{
	private readonly TextWriter output;
	private Touch? heldFinger;
	private int nextFingerId;

	public Host(TextWriter output)
	{
		this.output = output;
	}

	/** Builds the scenes and loads scene 0; the frames run with the commands */
	public void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(0);
	}

	/**
	 * Runs one command: click NAME, tap NAME, hold NAME, release, back, wait SECONDS or show.
	 * @return False once the game has quit.
	 */
	public bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		if (command == "click" || command == "tap" || command == "hold")
		{
			GameObject target = Find(argument);
			if (target == null)
			{
				output.WriteLine("no " + argument + " on the screen");
				return true;
			}
			Vector2 point = target.transform.position;
			if (command == "click")
			{
				Input.mousePosition = point;
				Input.PressMouseButton();
			}
			else if (command == "tap")
			{
				Frame(Finger(point));
				return !Application.isQuitting;
			}
			else
			{
				heldFinger = Finger(point);
			}
		}
		else if (command == "release")
		{
			heldFinger = null;
		}
		else if (command == "back")
		{
			Input.PressKey(KeyCode.Escape);
		}
		else if (command == "wait")
		{
			int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Engine.FrameStep);
			for (int i = 0; i < frames && !Application.isQuitting; i++)
			{
				Frame(null);
			}
			return !Application.isQuitting;
		}
		else if (command == "show")
		{
			Show();
			return true;
		}
		else if (command != string.Empty)
		{
			output.WriteLine("unknown command: " + command);
			return true;
		}
		Frame(null);
		return !Application.isQuitting;
	}

	/** Prints the shown screens, their texts and buttons, and what the music plays */
	public void Show()
	{
		output.WriteLine("screen: " + string.Join(", ", Screens()));
		foreach (GameObject shown in Shown())
		{
			TextMesh text = shown.GetComponent<TextMesh>();
			if (text != null)
			{
				output.WriteLine("  " + shown.name + ": " + text.text.Replace("\n", " | "));
			}
			else if (shown.GetComponent<Collider>() != null)
			{
				Material material = shown.GetComponent<Renderer>().material;
				output.WriteLine("  [" + shown.name + "]" + (material == null ? string.Empty : " " + material.name));
			}
		}
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		output.WriteLine("music: " + (music.clip == null ? "none" : music.clip.name) + (music.isPlaying ? " (playing)" : " (not playing)"));
	}

	/** The screens the camera sees, nearest first */
	public List<string> Screens()
	{
		List<string> screens = new List<string>();
		foreach (GameObject shown in Shown())
		{
			Transform root = shown.transform;
			while (root.parent != null)
			{
				root = root.parent;
			}
			if (!screens.Contains(root.gameObject.name))
			{
				screens.Add(root.gameObject.name);
			}
		}
		return screens;
	}

	/** The object of that name nearest the camera among those it sees */
	public GameObject Find(string name)
	{
		foreach (GameObject shown in Shown())
		{
			if (shown.name == name)
			{
				return shown;
			}
		}
		return null;
	}

	/** What the camera sees, nearest first */
	private List<GameObject> Shown()
	{
		float depth = Camera.main.transform.position.z;
		List<GameObject> shown = new List<GameObject>();
		foreach (GameObject gameObject in Engine.Objects)
		{
			if (gameObject.activeInHierarchy && gameObject.transform.position.z > depth && gameObject.transform.parent != null)
			{
				shown.Add(gameObject);
			}
		}
		shown.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
		return shown;
	}

	private Touch Finger(Vector2 point)
	{
		Touch finger = new Touch();
		finger.fingerId = nextFingerId++;
		finger.position = point;
		finger.deltaTime = Engine.FrameStep;
		finger.phase = TouchPhase.Began;
		return finger;
	}

	/** Runs a frame with the held finger, and a tapping one if given, on the screen */
	private void Frame(Touch? tap)
	{
		List<Touch> touches = new List<Touch>();
		if (heldFinger.HasValue)
		{
			touches.Add(heldFinger.Value);
		}
		if (tap.HasValue)
		{
			touches.Add(tap.Value);
		}
		Input.touches = touches.ToArray();
		Engine.Frame();
		Input.EndFrame();
		Input.touches = new Touch[0];
		if (heldFinger.HasValue)
		{
			Touch held = heldFinger.Value;
			held.phase = TouchPhase.Stationary;
			heldFinger = held;
		}
	}
}
