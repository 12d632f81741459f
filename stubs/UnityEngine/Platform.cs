// Stand-in for the Unity engine's platform services on an Android phone: the application, the
// screen, the device, the log, player preferences kept in a file, JsonUtility and the Java bridge.
// The phone's calls (such as a vibration) are printed instead of reaching a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/** Set once the game asks to quit; the host ends then */
		public static bool isQuitting { get; internal set; }

		public static void OpenURL(string url)
		{
			Console.WriteLine("[browser] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[app] quit");
			isQuitting = true;
		}
	}

	public static class Screen
	{
		public static bool fullScreen { get; set; }
	}

	public static class SystemInfo
	{
		/** Stable for this machine */
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("[phone] vibrate");
		}
	}

	/** A Java object reached through the bridge; each call is printed and answers an object named by the call */
	public class AndroidJavaObject
	{
		private readonly string name;

		public AndroidJavaObject(string name)
		{
			this.name = name;
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(fieldName);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(Describe(methodName, args));
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("[phone] " + name + "." + Describe(methodName, args));
		}

		private static string Describe(string methodName, object[] args)
		{
			return methodName + "(" + string.Join(", ", args) + ")";
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	/** Strings kept in a JSON file, written on every change */
	public static class PlayerPrefs
	{
		private static string filePath = "playerprefs.json";
		private static Dictionary<string, string> values;

		/** The file the preferences are kept in; set by the host before the game starts */
		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				values = null;
			}
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(filePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}

		private static void Save()
		{
			File.WriteAllText(filePath, JsonSerializer.Serialize(values));
		}
	}

	/** The public fields of [Serializable] classes, through System.Text.Json */
	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		/** An empty text gives null, as the engine's parser does */
		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return default(T);
			}
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}
}
