/*
 * Builds the default table of value ranges per sport and difficulty, with one serializable entry
 * per sport keyed by its name string. Each of the five entries gives a minimum and a maximum for
 * hard, medium and easy.
 */
using System;
using UnityEngine;

[Serializable]
public class DefaultsData
{
	public SportDefaultData[] sportDefaults = null;

	public DefaultsData ()
	{		
	}
	
	public static DefaultsData CreateDefaultData ()
    {
		DefaultsData defaultData = new DefaultsData();
		// The array has exactly five slots, filled in order, so adding a sport needs a larger size
		// here as well as a new block.
		defaultData.sportDefaults = new SportDefaultData[5];
		defaultData.sportDefaults[0] = new SportDefaultData();
		// Hard ranges lie above easy ones for ARCHERY and CLUBTHROW but below them for SPRINT,
		// SWIMMING and CYCLING, so code reading this table cannot assume one direction for all
		// sports.
		defaultData.sportDefaults[0].sport = "ARCHERY";
		defaultData.sportDefaults[0].hardMinimum = 85.0f;
		defaultData.sportDefaults[0].hardMaximum = 95.0f;
		defaultData.sportDefaults[0].mediumMinimum = 82.0f;
		defaultData.sportDefaults[0].mediumMaximum = 92.0f;
		defaultData.sportDefaults[0].easyMinimum = 75.0f;
		defaultData.sportDefaults[0].easyMaximum = 85.0f;
		defaultData.sportDefaults[1] = new SportDefaultData();
		defaultData.sportDefaults[1].sport = "SPRINT";
		defaultData.sportDefaults[1].hardMinimum = 10.5f;
		defaultData.sportDefaults[1].hardMaximum = 11.5f;
		defaultData.sportDefaults[1].mediumMinimum = 11.6f;
		defaultData.sportDefaults[1].mediumMaximum = 12.5f;
		defaultData.sportDefaults[1].easyMinimum = 12.5f;
		defaultData.sportDefaults[1].easyMaximum = 13.5f;
		defaultData.sportDefaults[2] = new SportDefaultData();
		// Neighbouring ranges may overlap; for SWIMMING, medium runs from 15.0 to 16.8, reaching
		// into both hard (up to 15.2) and easy (from 16.5).
		defaultData.sportDefaults[2].sport = "SWIMMING";
		defaultData.sportDefaults[2].hardMinimum = 14.6f;
		defaultData.sportDefaults[2].hardMaximum = 15.2f;
		defaultData.sportDefaults[2].mediumMinimum = 15.0f;
		defaultData.sportDefaults[2].mediumMaximum = 16.8f;
		defaultData.sportDefaults[2].easyMinimum = 16.5f;
		defaultData.sportDefaults[2].easyMaximum = 18.5f;
		defaultData.sportDefaults[3] = new SportDefaultData();
		defaultData.sportDefaults[3].sport = "CLUBTHROW";
		defaultData.sportDefaults[3].hardMinimum = 25.95f;
		defaultData.sportDefaults[3].hardMaximum = 26.4f;
		defaultData.sportDefaults[3].mediumMinimum = 25.5f;
		defaultData.sportDefaults[3].mediumMaximum = 26.1f;
		defaultData.sportDefaults[3].easyMinimum = 24.8f;
		defaultData.sportDefaults[3].easyMaximum = 25.6f;
		defaultData.sportDefaults[4] = new SportDefaultData();
		defaultData.sportDefaults[4].sport = "CYCLING";
		defaultData.sportDefaults[4].hardMinimum = 24.0f;
		defaultData.sportDefaults[4].hardMaximum = 30.0f;
		defaultData.sportDefaults[4].mediumMinimum = 32.0f;
		defaultData.sportDefaults[4].mediumMaximum = 38.0f;
		defaultData.sportDefaults[4].easyMinimum = 35.0f;
		defaultData.sportDefaults[4].easyMaximum = 40.0f;
		return defaultData;
	}
	
	[Serializable]
	public class SportDefaultData
	{
		public string sport;
		public float hardMinimum;
		public float hardMaximum;
		public float mediumMinimum;
		public float mediumMaximum;
		public float easyMinimum;
		public float easyMaximum;
	}
}
