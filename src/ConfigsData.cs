/*
 * Holds the ads and Facebook switches: both are off for a plain instance and both are on from
 * CreateConfigsData.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigsData
{
	public bool ads = false;
	public bool fb = false;
	
	public ConfigsData()
    {
	}

	public static ConfigsData CreateConfigsData ()
	{
		ConfigsData configsData = new ConfigsData();
		configsData.ads = true;
		configsData.fb = true;
		return configsData;
	}
}
