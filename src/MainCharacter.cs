/*
 * Stores the chosen character ID in PlayerPrefs under CharID; it reads 0 until set.
 */
using UnityEngine;

public class MainCharacter {

	public static class StaticParams {

		public static int GetCharID () {
			return PlayerPrefs.GetInt("CharID", 0);
		}

		public static void SetCharID (int id) {
			PlayerPrefs.SetInt("CharID", id);
		}
	}
}
