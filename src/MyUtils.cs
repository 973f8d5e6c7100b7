/*
 * Provides thin static wrappers over PlayerPrefs, storing booleans as the int 1 or 0.
 */
using UnityEngine;

public class MyUtils : MonoBehaviour {

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetString (string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}

	public static string GetString (string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void SetBool (string key, bool value)
	{
		if(value)
			PlayerPrefs.SetInt (key, 1);
		else 
			PlayerPrefs.SetInt (key, 0);
	}

	/// <summary>
	/// Only an exact 1 reads as true; a missing key reads as 0, so an unset flag is false.
	/// </summary>
	public static bool GetBool (string key)
	{
		int value = PlayerPrefs.GetInt(key);
		if(value == 1)
			return true;
		return false;
	}
}
