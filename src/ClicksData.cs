/*
 * Keeps the last ten click times for each menu screen, averages them, and stores the whole set
 * through PlayerPrefsManager. On first use, GetClicksData seeds the stored data with every
 * MenuState filled with the default time, then reads it back. Screens are matched by the enum name
 * as a string, and a screen with no entry gets a default-filled one appended on first lookup.
 */
using System;
using UnityEngine;

[Serializable]
public class ClicksData
{
	private static float defaultClickTime = 5.0f;
	public ClickTimeData[] clickTimesData = null;

	public ClicksData ()
	{		
	}

	/// <summary>
	/// Requires clickTimesData to be set; for an entry holding ten default times, the result is
	/// 5.0.
	/// </summary>
	public float GetClickAverage (MenuState menuState)
	{
		ClickTimeData clickTimeData = null;
		for (int i = 0, length = clickTimesData.Length; i < length; i++)
		{
			if (clickTimesData[i].screen == menuState.ToString())
			{
				clickTimeData = clickTimesData[i];
				break;
			}
		}
		// The entry appended here lives only in this object; it is stored only when SaveClickTime
		// next persists.
		if (clickTimeData == null)
		{
			clickTimeData = CreateNewClickTimeData(menuState);
			ClickTimeData[] newClickTimesData = new ClickTimeData[clickTimesData.Length + 1];
			for (int i = 0, length = clickTimesData.Length; i < length; i++)
			{
				newClickTimesData[i] = clickTimesData[i];
			}
			newClickTimesData[clickTimesData.Length] = clickTimeData;
			clickTimesData = newClickTimesData;
		}
		float totalTime = 0.0f;
		for (int i = 0, length = clickTimeData.times.Length; i < length; i++)
		{
			totalTime += clickTimeData.times[i];
		}
		return totalTime / clickTimeData.times.Length;
	}
	
	public void SaveClickTime (MenuState menuState, float time, bool adShown, bool adClicked)
	{
		float saveTime = time;
		// Jeśli reklama została wyświetlona i kliknęła w nią ignoruj wynik
		if (adShown && adClicked)
        {
			return;
        }
		// Jeśli reklama została wyświetlona ale nie kliknęła w nią ustaw defaultowy czas
        if (adShown)
        {
			saveTime = defaultClickTime;
        }
		ClickTimeData clickTimeData = null;
		for (int i = 0, length = clickTimesData.Length; i < length; i++)
		{
			if (clickTimesData[i].screen == menuState.ToString())
			{
				clickTimeData = clickTimesData[i];
				break;
			}
		}
		if (clickTimeData == null)
		{
			clickTimeData = CreateNewClickTimeData(menuState);
			ClickTimeData[] newClickTimesData = new ClickTimeData[clickTimesData.Length + 1];
			for (int i = 0, length = clickTimesData.Length; i < length; i++)
			{
				newClickTimesData[i] = clickTimesData[i];
			}
			newClickTimesData[clickTimesData.Length] = clickTimeData;
			clickTimesData = newClickTimesData;
		}
		// Shifts the history one place so the newest time sits at index 0 and the oldest falls
		// off; [a, b, ..., j] becomes [t, a, ..., i].
		for (int i = clickTimeData.times.Length - 1; i > 0; i--)
		{
			clickTimeData.times[i] = clickTimeData.times[i - 1];
		}
		clickTimeData.times[0] = saveTime;
		// Every save writes the whole object back, including any entries added by earlier lookups.
		PlayerPrefsManager.SetConfigsClicks(this);
	}

	public static ClicksData GetClicksData ()
	{
		if (!PlayerPrefsManager.IsConfigsClicks())
		{
			PlayerPrefsManager.SetConfigsClicks(CreateClicksData());
		}
		return PlayerPrefsManager.GetConfigsClicks();
	}
	
	private static ClicksData CreateClicksData ()
	{
		MenuState[] menuStates = (MenuState[]) Enum.GetValues(typeof(MenuState));
		ClicksData clicksData = new ClicksData();
		clicksData.clickTimesData = new ClickTimeData[menuStates.Length];
		for (int i = 0, length = menuStates.Length; i < length; i++)
		{
			clicksData.clickTimesData[i] = CreateNewClickTimeData(menuStates[i]);
		}
		return clicksData;
	}
	
	private static ClickTimeData CreateNewClickTimeData (MenuState menuState)
    {
		ClickTimeData clickTimeData = new ClickTimeData();
		clickTimeData.screen = menuState.ToString();
		clickTimeData.times = new float[10];
		for (int i = 0, length = clickTimeData.times.Length; i < length; i++)
        {
			clickTimeData.times[i] = defaultClickTime;
		}
		return clickTimeData;
	}
	
	[Serializable]
	public class ClickTimeData
	{
		public string screen;
		public float[] times;
	}
}
