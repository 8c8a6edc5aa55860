/*
 * Holds shared static settings: available languages, resolutions, banner method and position,
 * orientation, and a loaded flag; nothing here assigns them.
 */
using UnityEngine;
using System;



namespace DraviRa
{
	internal static class CyvoDex
	{
		/// <summary>
		/// Banner coordinates are kept as strings rather than numbers.
		/// </summary>
		[System.Serializable] public struct banPos
		{
			public string x;
			public string y;
		}
		
		public static string[] availableLanguages;

		public static string[] resolutions;
		
		//bannerMethod
		public static string bannerMethod;
		
		//bannerPosition
		public static banPos bannerPosition = new banPos ();
		
		//orientation
		public static string orientation;
		
		
		public static bool _loaded;

	}

	[System.Serializable] public enum TypeJson
	{
		ProjectInfo,
		BuildParams
	}
	
}
