/*
 * Persists any serializable object in PlayerPrefs: Store binary-serializes it, Base64-encodes the
 * bytes and saves the text under a tag, and Restore reverses those steps.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace RalneNex
{
	public class RalneNexSerilization
	{

		public static BinaryFormatter binaryFormatter = new BinaryFormatter();

		public static void Store(string aTag, System.Object aObj)
		{
			MemoryStream stream = new MemoryStream ();
			binaryFormatter.Serialize(stream,aObj);
			string str = System.Convert.ToBase64String (stream.ToArray ());
			PlayerPrefs.SetString(aTag, str);
		}
		
		public static System.Object Restore(string aTag)
		{
			string str = PlayerPrefs.GetString (aTag);
			if (str != string.Empty) {
				MemoryStream stream = new MemoryStream (System.Convert.FromBase64String (str));
				return binaryFormatter.Deserialize (stream);
			}
			// A missing key reads as an empty string, so an unknown tag yields null.
			return null;
		}
		
	}
}
