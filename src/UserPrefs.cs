/*
 * The static fields are the live copy of the free mode's progress, filled once by the static
 * constructor and overwritten field by field by each Load. Changes reach PlayerPrefs only through
 * Save, or through SaveQuest for QuestData alone. Bools are stored as 0 or 1 through GetBool and
 * SetBool.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The free mode's saved progress, kept in PlayerPrefs. Load reads it all, Save writes it all.
/// </summary>
public static class UserPrefs
{
	public static bool isBlood;
	public static bool IsTutorialFinished;
	public static int Agility;
	public static int dexterity;
	public static int vitality;
	public static int CurrentLevel;
	public static int CurrentLevelXP;
	public static bool FirstTimeGameRun;
	public static bool hasCub;
	public static bool isGrownCubUp;
	/// <summary>
	/// Save reads records back by the string keys "1" up to Count, so entries must use exactly
	/// those keys.
	/// </summary>
	public static Hashtable PlayerRecord = new Hashtable ();
	public static string QuestData;
	public static int QuestCompleted;
	public static bool PowerAttack;
	public static bool ElectricAttack;

	/// <summary>
	/// What is saved is read before the first use.
	/// </summary>
	static UserPrefs ()
	{
		Load ();
	}

	public static void Load ()
	{
		isBlood = GetBool ("isBlood");
		IsTutorialFinished = GetBool ("IsTutorialFinished");
		// Stats start at 4, the lowest value VolumeSetting's cost tables cover.
		Agility = PlayerPrefs.GetInt ("Agility", 4);
		dexterity = PlayerPrefs.GetInt ("dexterity", 4);
		vitality = PlayerPrefs.GetInt ("vitality", 4);
		CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel", 0);
		CurrentLevelXP = PlayerPrefs.GetInt ("CurrentLevelXP", 0);
		FirstTimeGameRun = GetBool ("FirstTimeGameRun");
		hasCub = GetBool ("hasCub");
		isGrownCubUp = GetBool ("isGrownCubUp");
		QuestData = PlayerPrefs.GetString ("QuestData", string.Empty);
		QuestCompleted = PlayerPrefs.GetInt ("QuestCompleted", 0);
		PowerAttack = GetBool ("PowerAttack");
		ElectricAttack = GetBool ("ElectricAttack");
		// Records are kept one a key, "PlayerRecord1" up to the count.
		PlayerRecord = new Hashtable ();
		// Example: PlayerRecordCount 2 loads PlayerRecord1 and PlayerRecord2 under the keys "1"
		// and "2".
		for (int i = 1; i <= PlayerPrefs.GetInt ("PlayerRecordCount", 0); i++) {
			PlayerRecord.Add (i.ToString (), PlayerPrefs.GetString ("PlayerRecord" + i, string.Empty));
		}
	}

	public static void Save ()
	{
		SetBool ("isBlood", isBlood);
		SetBool ("IsTutorialFinished", IsTutorialFinished);
		PlayerPrefs.SetInt ("Agility", Agility);
		PlayerPrefs.SetInt ("dexterity", dexterity);
		PlayerPrefs.SetInt ("vitality", vitality);
		PlayerPrefs.SetInt ("CurrentLevel", CurrentLevel);
		PlayerPrefs.SetInt ("CurrentLevelXP", CurrentLevelXP);
		SetBool ("FirstTimeGameRun", FirstTimeGameRun);
		SetBool ("hasCub", hasCub);
		SetBool ("isGrownCubUp", isGrownCubUp);
		PlayerPrefs.SetString ("QuestData", QuestData);
		PlayerPrefs.SetInt ("QuestCompleted", QuestCompleted);
		SetBool ("PowerAttack", PowerAttack);
		SetBool ("ElectricAttack", ElectricAttack);
		// Shrinking the table leaves the old higher PlayerRecord keys in PlayerPrefs, but Load
		// stops at the count and never reads them.
		PlayerPrefs.SetInt ("PlayerRecordCount", PlayerRecord.Count);
		for (int i = 1; i <= PlayerRecord.Count; i++) {
			PlayerPrefs.SetString ("PlayerRecord" + i, PlayerRecord [i.ToString ()].ToString ());
		}
		PlayerPrefs.Save ();
	}

	public static void SaveQuest ()
	{
		PlayerPrefs.SetString ("QuestData", QuestData);
		PlayerPrefs.Save ();
	}

	static bool GetBool (string key)
	{
		// A missing key or any stored value other than 1 reads as false.
		return PlayerPrefs.GetInt (key, 0) == 1;
	}

	static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}
}
