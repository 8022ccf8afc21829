using UnityEngine;

/// <summary>
/// The free mode's experience: past the XP a level needs, the player rises a level and keeps
/// what is left over.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public void IncreaseInXp (int xp)
	{
		UserPrefs.CurrentLevelXP += xp;
		while (UserPrefs.CurrentLevel < Constants.LevelUpXp.Length - 1 && UserPrefs.CurrentLevelXP >= Constants.LevelUpXp [UserPrefs.CurrentLevel]) {
			UserPrefs.CurrentLevelXP -= Constants.LevelUpXp [UserPrefs.CurrentLevel];
			UserPrefs.CurrentLevel++;
		}
		UserPrefs.Save ();
	}
}
