using UnityEngine;

/// <summary>
/// The career's saved progress and the gems and pets shared by both modes, kept in PlayerPrefs.
/// </summary>
public static class UserCareerPrefs
{
	public static int CurrentGameLevel;
	public static bool IsTutorialFinished;
	public static int Gems;
	public static bool IsFirstTime;
	public static bool Player1;
	public static bool Player2;
	public static bool Player3;
	public static int SelectedPlayerID;

	/// <summary>
	/// What is saved is read before the first use.
	/// </summary>
	static UserCareerPrefs ()
	{
		Load ();
	}

	public static void Load ()
	{
		IsFirstTime = !PlayerPrefs.HasKey ("Gems");
		CurrentGameLevel = PlayerPrefs.GetInt ("CurrentGameLevel", 0);
		IsTutorialFinished = PlayerPrefs.GetInt ("CareerTutorialFinished", 0) == 1;
		Gems = PlayerPrefs.GetInt ("Gems", Constants.StartGems);
		// The first pet is free.
		Player1 = PlayerPrefs.GetInt ("Player1", 1) == 1;
		Player2 = PlayerPrefs.GetInt ("Player2", 0) == 1;
		Player3 = PlayerPrefs.GetInt ("Player3", 0) == 1;
		SelectedPlayerID = PlayerPrefs.GetInt ("SelectedPlayerID", 0);
	}

	public static void Save ()
	{
		PlayerPrefs.SetInt ("CurrentGameLevel", CurrentGameLevel);
		PlayerPrefs.SetInt ("CareerTutorialFinished", IsTutorialFinished ? 1 : 0);
		PlayerPrefs.SetInt ("Gems", Gems);
		PlayerPrefs.SetInt ("Player1", Player1 ? 1 : 0);
		PlayerPrefs.SetInt ("Player2", Player2 ? 1 : 0);
		PlayerPrefs.SetInt ("Player3", Player3 ? 1 : 0);
		PlayerPrefs.SetInt ("SelectedPlayerID", SelectedPlayerID);
		PlayerPrefs.Save ();
		IsFirstTime = false;
	}
}
