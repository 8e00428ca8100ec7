/*
 * Loads achievement definitions from the achievements JSON resource and offers small int array
 * helpers. populateAchievements returns the English entries as the master list and also registers
 * each language's entries with the language handler, so texts can later be fetched by language and
 * id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace RalneNex
{
	public class achievementUtils
	{

		//Helper methods

		public static int[] CloneIntArray(int[] array)
		{
			int[] newArray = new int[array.Length]; 
			// BlockCopy counts bytes, so the element count is multiplied by the size of an int.
			Buffer.BlockCopy(array, 0, newArray, 0, array.Length * (sizeof(int)));
			return newArray;
		}

		public static bool contains(int[] arr, int value)
		{
			for(int i = 0; i < arr.Length;i++)
			{
				if(arr[i] == value)
					return true;
			}
			return false;
		}

		public static void AddOrReplace(int[] arr, int value)
		{
			bool found = false;
			for(int i = 0; i < arr.Length;i++)
			{
				if(arr[i] == value)
				{
					arr[i] = value;
					found = true;
					break;
				}
			}
			
			if(!found)
			{
				arr[value] = value;
			}

		}

		//Personal methods

		public List<ralneNexItem> populateAchievements(ralneNexLanguageHandler aLanguageHandler)
		{
			List<ralneNexItem> items = new List<ralneNexItem>();

			try {
				// Any failure here, such as a missing resource or a non-numeric id, is caught
				// below and leaves a partial or empty list.
				TextAsset textAsset = Resources.Load("achievementsdata/achievements") as TextAsset;
				var N = JSON.Parse(textAsset.text);
				var langs = N["languages"];

				var engLang = langs["English"];
				for(int i=0;i<engLang.Count;i++)
				{
					ralneNexItem item = new ralneNexItem();
					item.achievementText = engLang[i]["txt"]; 
					item.achievementURL = engLang[i]["url"];
					item.achievementImageURL = string.Empty;
					item.achievementID = int.Parse(engLang[i]["id"]);

					items.Add(item);
				}
				
				for(int k=0;k<langs.Count;k++)
				{

					List<ralneNexItem> items2 = new List<ralneNexItem>();

					for(int i=0;i<langs[k].Count;i++)
					{
						ralneNexItem item = new ralneNexItem();
						item.achievementText = langs[k][i]["txt"]; 
						item.achievementURL = langs[k][i]["url"];
						item.achievementImageURL = string.Empty;
						item.achievementID = int.Parse(langs[k][i]["id"]);

						items2.Add(item);
					}

					// The handler key is read from the lang field of the first entry of each
					// language.
					aLanguageHandler.addLanguage(langs[k][0]["lang"],items2);
				}
				
				
			} catch(System.Exception e)
			{
				Debug.Log("Failed to parse achievements source data: " + e.Message);
			}

			return items;

		}
	}
}
