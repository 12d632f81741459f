using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Each request posts one "token" field built by CreateRequestForm; reads fall back to defaults or
/// cached values on error.
/// </summary>
public class StatisticsServerController
{
	/** Adress of server page which receives data and sends results back */
	private static string SERVER_ADDRESS = "http://stats.example/server/paralympicgames.php";
	
	/** Salt added to the data before the checksum is computed */
	private const string checksumConstant = "CHECKSUM_SALT";
	
	/**
	 * Post request to server with sport result. Synchronous JSON data sending.
	 */
	public static void SendResultToServer(string playerId, float result, string sport)
	{
		// "F2" follows the current culture: 9.5 becomes "9.50", or "9,50" where the separator is a
		// comma.
		WWWForm form = CreateRequestForm("saveSportResult", playerId, result.ToString("F2"), sport);
		
		try
		{
			// No response is read and exceptions are swallowed, so sending never throws.
			SendWWW(form);
		}
		catch (System.Exception e)
		{
			// ... don't do anything
		}
	}
	
	/**
	 * Receive defaults data from the server.
	 * If server is unreachable, then default values are returned.
	 */
	public static DefaultsData GetDefaultsFromServer()
	{
		WWWForm form = CreateRequestForm("getDefaults", string.Empty, string.Empty, string.Empty);
		// Blocks until done; a null or empty error string counts as success.
		WWW www = GetWWW(form);
		
		// It should be possible to download defaults or at least game should start with default data from initialisation of the app
		if (www.error != null && www.error != string.Empty)
		{
			return DefaultsData.CreateDefaultData();
		}
		
		string json = www.text;
		
		try
		{
			// A null or throwing parse falls back to the built-in defaults.
			return JsonUtility.FromJson<DefaultsData>(json) ?? DefaultsData.CreateDefaultData();
		}
		catch (System.Exception e)
		{
			return DefaultsData.CreateDefaultData();
		}
	}
	
	/**
	 * Receive configuration data from the server.
	 * If data format is wrong or if the String is empty, then default configs are returned.
	 */
	public static ConfigsData GetConfigsFromServer()
	{
		WWWForm form = CreateRequestForm("getConfigs", string.Empty, string.Empty, string.Empty);
		WWW www = GetWWW(form);
		
		ConfigsData configs = null;
		if (www.error != null && www.error != string.Empty)
		{
			configs = ConfigsData.CreateConfigsData();
		}
		else
		{
			string json = www.text;
			try
			{
				configs = JsonUtility.FromJson<ConfigsData>(json) ?? ConfigsData.CreateConfigsData();
			}
			catch (System.Exception e)
			{
				configs = ConfigsData.CreateConfigsData();
			}
		}
		
		// configs is non-null here; any non-empty promotion turns ads and fb off.
		string promotion = GetPromotion();
		if (promotion != string.Empty)
		{	// Application is not for payment and it doesn't have any ads, because it is in promotion
			configs.ads = false;
			configs.fb = false;
		}
		
		return configs;
	}
	
	/**
	 * Receive promotion string for the current player from the server or use it from the cache.
	 * If server is unreachable, then the empty string is returned and the app should work without promotion.
	 */
	public static string GetPromotion()
	{
		// The server is asked only when no promotion is cached; an error stores an empty string.
		if (!PlayerPrefsManager.IsConfigsPromotion())
		{	// If promotion is not in the cache, then get it from the server
			string promotion = string.Empty;
			
			WWWForm form = CreateRequestForm("getPromotion", PlayerPrefsManager.GetPlayerId(), string.Empty, string.Empty);
			WWW www = GetWWW(form);
			
			if (www.error != null && www.error != string.Empty)
			{
				promotion = string.Empty;
			}
			else
			{
				promotion = www.text;
			}
			
			PlayerPrefsManager.SetConfigsPromotion(promotion);
		}
		
		return PlayerPrefsManager.GetConfigsPromotion();
	}

	/**
	 * Check from the server cache, whether the player has sent notification about sharing the game on Facebook or use it from the game.
	 * If server is unreachable, then the false is returned and the app should work without sharing.
	 */
	public static bool IsFacebookShared()
	{
		// A cached false looks uncached, so the server is asked on each call until it answers
		// true.
		if (!PlayerPrefsManager.IsFacebookShared())
		{	// If facebook flag is not in the cache, then get it from the server
			bool shared = false;
			
			WWWForm form = CreateRequestForm("getFacebookShared", PlayerPrefsManager.GetPlayerId(), string.Empty, string.Empty);
			WWW www = GetWWW(form);
			
			if (www.error != null && www.error != string.Empty)
			{
				shared = false;
			}
			else
			{
				// Only a body equal to "true" after lowercasing counts; surrounding whitespace
				// makes it false.
				shared = www.text.ToLower().CompareTo("true") == 0;
			}

			PlayerPrefsManager.SetFacebookShared(shared);
		}

		return PlayerPrefsManager.IsFacebookShared();
	}
	
	/**
	 * Creates web request form which contains checksum for whole message.
	 */
	private static WWWForm CreateRequestForm(string function, string playerId, string value1, string value2)
	{
		// Payload is "function;playerId;value1;value2;HASH", e.g. "getDefaults;;;" plus the hash;
		// a ';' inside a field would shift the fields.
		WWWForm form = new WWWForm();

		// Create simple string data
		string data = function + ";" + playerId + ";" + value1 + ";" + value2;
		
		// Add checksum to data
		MD5 md5Hash = MD5.Create();
		// Hashed as ASCII, so non-ASCII characters hash as '?' while the payload keeps them as
		// UTF-8.
		byte[] dataBytes = Encoding.ASCII.GetBytes(checksumConstant + ";" + data);
		byte[] hashBytes = md5Hash.ComputeHash(dataBytes);
		StringBuilder sb = new StringBuilder();
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Uppercase hex, two digits per byte: the 16 MD5 bytes give 32 characters.
			sb.Append(hashBytes[i].ToString("X2"));
		}
		
		data = data + ";" + sb.ToString();
		
		// Convert data to base64 string
		byte[] tokenBytes = Encoding.UTF8.GetBytes(data);
		// Base64, then '=', '+', '/' become '.', '-', '_'; undoing both steps recovers the
		// payload.
		data = System.Convert.ToBase64String(tokenBytes);
		
		// Convert invalid URL characters in base64 encoded string
		data = data.Replace('=', '.').Replace('+', '-').Replace('/', '_');
		
		// Add string data to form
		form.AddField("token", data);
		
		return form;
	}
	
	/**
	 * Send request to the server.
	 */
	private static void SendWWW(WWWForm form)
	{
		// Starts the request and returns at once; the WWW object is not kept.
		new WWW(SERVER_ADDRESS, form);
	}
	
	/**
	 * Send request to the server and get data back synchronously.
	 */
	private static WWW GetWWW(WWWForm form)
	{
		return GetWWW(form, true);
	}
	
	/**
	 * Send request to the server and get data back.
	 * 
	 * @param synchronously if request is made synchronously (wait for response), then true, otherwise false.
	 */
	private static WWW GetWWW(WWWForm form, bool synchronously)
	{
		WWW www = new WWW(SERVER_ADDRESS, form);
		
		if (synchronously)
		{
			// Blocks the calling thread, polling every 10 ms until isDone.
			while (!(www.isDone))
			{
				System.Threading.Thread.Sleep(10);
			}
		}
		
		return www;
	}

	public static IEnumerator WaitForSeconds(float sec)
    {
    	yield return new WaitForSeconds(sec);
    }
}
