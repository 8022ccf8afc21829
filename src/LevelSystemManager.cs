/*
 * Runs one career level from start to reward. InitializeData must run first: it picks the row of
 * Levels at GameManager's CurrentCareerLevel, copies its counts into the matching counter fields,
 * spawns the saved pet and switches the game to GamePlay. CheckLevelComplete only reads the
 * counters. The first time they are all down to zero, it raises the saved career level, pays
 * LevelCompleteGems and opens the LevelComplete popup.
 */
using UnityEngine;

/// <summary>
/// The career: the 24 levels, each a goal with its counts, the counters that the goal's targets
/// lower, and the reward once they are all down to zero.
/// </summary>
public class LevelSystemManager : MonoBehaviour
{
	public enum LevelType
	{
		EatFish,
		EatMeat,
		EatFood,
		DrinkMilk,
		DrinkWater,
		FightStreetCat,
		FightpetCat,
		ChaseMouse,
		ChaseChicken,
		ChaseSquirrel,
		ChaseRabbit,
		Fightkitten,
		FindBag,
		chaseMouseAndDrinkMilk,
		ChaseRabbitAndDrinkWater,
		FightStreetCatEatMeat,
		FightpetCatEatFish,
		EatMeatDrinkWater
	}

	/// <summary>
	/// One row a level: its type, the count of its first goal and of its second one.
	/// </summary>
	struct Level
	{
		public LevelType Type;
		public int Count;
		public int SecondCount;

		public Level (LevelType type, int count, int secondCount = 0)
		{
			Type = type;
			Count = count;
			SecondCount = secondCount;
		}
	}

	/// <summary>
	/// Row i is career level i (24 rows, 0 to 23), and saved level numbers index it directly, so
	/// inserting or reordering rows changes which goal each saved level gets.
	/// </summary>
	static readonly Level[] Levels = {
		new Level (LevelType.EatFish, 1),
		new Level (LevelType.EatMeat, 1),
		new Level (LevelType.DrinkMilk, 1),
		new Level (LevelType.FightStreetCat, 1),
		new Level (LevelType.ChaseMouse, 1),
		new Level (LevelType.EatFood, 1),
		new Level (LevelType.DrinkWater, 1),
		new Level (LevelType.FightpetCat, 1),
		new Level (LevelType.ChaseChicken, 1),
		new Level (LevelType.ChaseSquirrel, 1),
		new Level (LevelType.ChaseRabbit, 1),
		new Level (LevelType.Fightkitten, 1),
		new Level (LevelType.FindBag, 2),
		new Level (LevelType.chaseMouseAndDrinkMilk, 1, 1),
		new Level (LevelType.ChaseRabbitAndDrinkWater, 1, 1),
		new Level (LevelType.FightStreetCatEatMeat, 1, 1),
		new Level (LevelType.FightpetCatEatFish, 1, 1),
		new Level (LevelType.EatMeatDrinkWater, 1, 1),
		new Level (LevelType.EatMeat, 2),
		new Level (LevelType.DrinkMilk, 2),
		new Level (LevelType.FightStreetCat, 2),
		new Level (LevelType.EatFish, 2),
		new Level (LevelType.chaseMouseAndDrinkMilk, 2, 2),
		new Level (LevelType.FightStreetCatEatMeat, 2, 2)
	};

	/// <summary>
	/// Indexed by UserCareerPrefs.SelectedPlayerID, so only IDs 0 to 2 are valid here; the same ID
	/// plus one picks the spawned object's name from Constants.Lion_Names.
	/// </summary>
	static readonly string[] Pets = { "Prefabs/Player_Dalmation_Dog", "Prefabs/Player_German_Dog", "Prefabs/Player_Sheep_Dog" };

	public LevelType CurrentLevelType;
	public int fishCount;
	public int meatCount;
	public int catFoodCount;
	public int milkCount;
	public int waterCount;
	public int streetCatCount;
	public int petCatCount;
	public int mouseCount;
	public int chikenCount;
	public int squirrelCount;
	public int rabbitCount;
	public int kittenCount;
	/// <summary>
	/// Set to the row's Count for every level, but CheckLevelComplete reads it only on a FindBag
	/// level.
	/// </summary>
	public int TargetCount;

	/// <summary>
	/// Guards the reward: nothing in this class clears it once set, so one component pays out at
	/// most once.
	/// </summary>
	bool isLevelComplete;

	public void InitializeData ()
	{
		UserCareerPrefs.Load ();
		// CurrentCareerLevel must be 0 to 23, or the lookup throws.
		Level level = Levels [SingletonForScripts<GameManager>.Instance.CurrentCareerLevel];
		CurrentLevelType = level.Type;
		TargetCount = level.Count;
		// Only the counters of this level's type are written; the others keep the values they
		// already had.
		SetCounts (level);

		// The chosen pet starts where the free mode's player does, with the camera on it.
		PlyerSaveData saveData = GetComponent<PlyerSaveData> ();
		GameObject player = Instantiate (Resources.Load (Pets [UserCareerPrefs.SelectedPlayerID]), saveData.PlayerStartPosition.position, Quaternion.identity) as GameObject;
		player.name = Constants.Lion_Names [UserCareerPrefs.SelectedPlayerID + 1];
		// The pet prefab needs a direct child named FollowTarget for the camera to have a target.
		Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = player.transform.FindChild ("FollowTarget");
		saveData.AllAnimals.SetActive (true);

		SingletonForScripts<GameManager>.Instance.SetGameState (GameManager.GameState.GamePlay);
		GameObject.FindWithTag ("TutorialManager").GetComponent<TutorialManager> ().Tutorial_Start ();
	}

	void SetCounts (Level level)
	{
		switch (level.Type) {
		case LevelType.EatFish: fishCount = level.Count; break;
		case LevelType.EatMeat: meatCount = level.Count; break;
		case LevelType.EatFood: catFoodCount = level.Count; break;
		case LevelType.DrinkMilk: milkCount = level.Count; break;
		case LevelType.DrinkWater: waterCount = level.Count; break;
		case LevelType.FightStreetCat: streetCatCount = level.Count; break;
		case LevelType.FightpetCat: petCatCount = level.Count; break;
		case LevelType.ChaseMouse: mouseCount = level.Count; break;
		case LevelType.ChaseChicken: chikenCount = level.Count; break;
		case LevelType.ChaseSquirrel: squirrelCount = level.Count; break;
		case LevelType.ChaseRabbit: rabbitCount = level.Count; break;
		case LevelType.Fightkitten: kittenCount = level.Count; break;
		// In two-goal rows Count does not always go to the goal named first: for
		// chaseMouseAndDrinkMilk milk gets Count and mouse gets SecondCount, and EatMeatDrinkWater
		// gives Count to water.
		case LevelType.chaseMouseAndDrinkMilk: milkCount = level.Count; mouseCount = level.SecondCount; break;
		case LevelType.ChaseRabbitAndDrinkWater: waterCount = level.Count; rabbitCount = level.SecondCount; break;
		case LevelType.FightStreetCatEatMeat: streetCatCount = level.Count; meatCount = level.SecondCount; break;
		case LevelType.FightpetCatEatFish: petCatCount = level.Count; fishCount = level.SecondCount; break;
		case LevelType.EatMeatDrinkWater: waterCount = level.Count; meatCount = level.SecondCount; break;
		}
	}

	/// <summary>
	/// Only the level's own counters are ever above zero; a bag level counts down TargetCount.
	/// </summary>
	public void CheckLevelComplete ()
	{
		// Example: level 13, chaseMouseAndDrinkMilk (1, 1), starts with milk 1 plus mouse 1, so
		// left is 2; it reaches 0 once both are down.
		int left = fishCount + meatCount + catFoodCount + milkCount + waterCount + streetCatCount + petCatCount
			+ mouseCount + chikenCount + squirrelCount + rabbitCount + kittenCount;
		// SetCounts has no case for FindBag, so no counter is set and the sum alone would be 0 at
		// once; the bag count, 2 for level 12, decides instead.
		if (CurrentLevelType == LevelType.FindBag) {
			left = TargetCount;
		}
		if (isLevelComplete || left > 0) {
			return;
		}
		isLevelComplete = true;
		// Unlocks the next row but never past the last: from level 5 next is 6, from level 23 it
		// stays 23.
		int next = System.Math.Min (SingletonForScripts<GameManager>.Instance.CurrentCareerLevel + 1, Levels.Length - 1);
		// Max keeps progress from going back when an earlier level is replayed: finishing level 2
		// with 10 saved leaves 10.
		UserCareerPrefs.CurrentGameLevel = System.Math.Max (UserCareerPrefs.CurrentGameLevel, next);
		UserCareerPrefs.Gems += Constants.LevelCompleteGems;
		UserCareerPrefs.Save ();
		GameObject popUp = Instantiate (Resources.Load ("UI/LevelComplete")) as GameObject;
		// Set right after Instantiate, before the popup's Start copies Value into its text.
		popUp.GetComponent<PopUp> ().Value = Constants.LevelCompleteGems;
	}

	public void ShowMissionDiscription ()
	{
		SingletonForScripts<UIReferenceManager>.Instance.HideHud ();
		Instantiate (Resources.Load ("UI/MissionBriefing"));
	}

	public void HideMissionDiscription ()
	{
		SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
	}
}
