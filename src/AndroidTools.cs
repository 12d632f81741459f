/*
 * Vibrates the device on Android through a single, lazily created instance. On Android, the
 * constructor looks up the current activity and its vibrator system service through JNI once.
 * Vibrate with a duration passes that duration in milliseconds to the service, while the
 * parameterless form uses Unity's Handheld.Vibrate. On any other platform, the constructor and
 * both methods do nothing.
 */
using UnityEngine;

public class AndroidTools
{
	private static AndroidTools instance;

	private AndroidJavaClass unityPlayerClass = null;
	private AndroidJavaObject currentActivityObject = null;
	private AndroidJavaObject vibratorServiceObject = null;

	public AndroidTools()
	{
		if (Application.platform != RuntimePlatform.Android)
        {
			return;
        }
		unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivityObject = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		vibratorServiceObject = currentActivityObject.Call<AndroidJavaObject>("getSystemService", currentActivityObject.GetStatic<AndroidJavaObject>("VIBRATOR_SERVICE"));
	}
	
	public static AndroidTools GetInstance()
	{
		if (instance == null)
		{
			instance = new AndroidTools();
		}
		return instance;
	}
	
	public void Vibrate(long miliseconds)
	{
		if (Application.platform != RuntimePlatform.Android)
        {
			return;			
        }
		vibratorServiceObject.Call("vibrate", miliseconds);		
	}
	
	public void Vibrate()
	{
		if (Application.platform != RuntimePlatform.Android)
        {
			return;			
        }
        Handheld.Vibrate();
	}
}
