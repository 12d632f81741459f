// Stand-in for the Unity player's loop: one scene at a time, built by the host from code, with
// Awake, Start, FixedUpdate and Update called on the scripts on game time, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/** Game time of one frame, in seconds */
		public const float FrameStep = 0.02f;

		/** Game time a scene takes to load in the background before it replaces the current one */
		public const float SceneLoadTime = 2f;

		/** The builders of the scenes, by build index; each one creates its GameObjects */
		public static readonly List<Action> Scenes = new List<Action>();

		internal static List<GameObject> objects = new List<GameObject>();
		private static readonly HashSet<Component> started = new HashSet<Component>();
		private static readonly Dictionary<Type, MethodInfo[]> callbacks = new Dictionary<Type, MethodInfo[]>();
		private static readonly string[] callbackNames = { "Awake", "Start", "FixedUpdate", "Update" };
		private static int frames;
		private static int loadingScene = -1;
		private static float loadingDoneTime;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/** Starts over: no scene, no frames run, nothing loading, no input */
		public static void Reset()
		{
			objects = new List<GameObject>();
			started.Clear();
			frames = 0;
			loadingScene = -1;
			Time.time = 0f;
			Input.Clear();
			Application.isQuitting = false;
		}

		/** Builds the scene with the given build index in place of the current one and wakes its scripts */
		public static void LoadScene(int index)
		{
			objects = new List<GameObject>();
			started.Clear();
			Scenes[index]();
			foreach (MonoBehaviour script in Scripts())
			{
				Call(script, 0);
			}
		}

		internal static void LoadSceneInBackground(int index)
		{
			loadingScene = index;
			loadingDoneTime = Time.time + SceneLoadTime;
		}

		/** Runs one frame: Start where it is due, then FixedUpdate and Update on the active scripts */
		public static void Frame()
		{
			Time.time = frames++ * FrameStep;
			Time.deltaTime = FrameStep;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts)
			{
				if (script.gameObject.activeInHierarchy && started.Add(script))
				{
					Call(script, 1);
				}
			}
			for (int callback = 2; callback < callbackNames.Length; callback++)
			{
				foreach (MonoBehaviour script in scripts)
				{
					if (script.gameObject.activeInHierarchy && started.Contains(script))
					{
						Call(script, callback);
					}
				}
			}
			if (loadingScene >= 0 && Time.time >= loadingDoneTime)
			{
				int index = loadingScene;
				loadingScene = -1;
				LoadScene(index);
			}
		}

		private static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects)
			{
				foreach (Component component in gameObject.components)
				{
					if (component is MonoBehaviour script)
					{
						scripts.Add(script);
					}
				}
			}
			return scripts;
		}

		private static void Call(MonoBehaviour script, int callback)
		{
			Type type = script.GetType();
			if (!callbacks.TryGetValue(type, out MethodInfo[] methods))
			{
				methods = new MethodInfo[callbackNames.Length];
				for (int i = 0; i < callbackNames.Length; i++)
				{
					methods[i] = type.GetMethod(callbackNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				}
				callbacks[type] = methods;
			}
			if (methods[callback] != null)
			{
				methods[callback].Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
