/*
 * Reads and writes whether a named gun is owned, stored as 1 or 0 under the key name plus
 * "_OWNED".
 */
using UnityEngine;

// a gun's profile, kept in PlayerPrefs
public class ProfileGunData
{
	private string name;

	public static ProfileGunData GetGunData (string name)
	{
		return new ProfileGunData { name = name };
	}

	public bool isOwned {
		get { return PlayerPrefs.GetInt (name + "_OWNED", 0) == 1; }
		set { PlayerPrefs.SetInt (name + "_OWNED", value ? 1 : 0); }
	}
}
