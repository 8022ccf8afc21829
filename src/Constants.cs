/// <summary>
/// Fixed numbers and names of the game. Per-level tables hold one entry a player level
/// (0-based); the cost tables one entry a stat value from 4 to 18.
/// </summary>
public static class Constants
{
	public static int XpKillAnimal = 20;
	public static int IncreaseEnemyHealthBy = 5;
	public static string[] Lion_Names = { "Rex", "Buddy", "Max", "Rocky", "Bella", "Luna", "Duke", "Daisy" };
	public static string[] Main_Lion_Names = { "Alpha" };

	public static int[] LevelUpXp = { 100, 150, 200, 260, 330, 410, 500, 600, 710, 830, 960, 1100, 1250, 1410, 1580, 1760, 1950, 2150, 2360, 2580 };
	public static float[] IncresePlayerHealthBy = { 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200, 210, 220, 230, 240, 250, 260, 270, 280, 290 };
	public static float[] StaminaDescreaseLevel = { 0.50f, 0.52f, 0.54f, 0.56f, 0.58f, 0.60f, 0.62f, 0.64f, 0.66f, 0.68f, 0.70f, 0.72f, 0.74f, 0.76f, 0.78f, 0.80f, 0.82f, 0.84f, 0.86f, 0.88f };
	public static int PlayerMakeDamage = 10;
	public static float PlayerRunSpeed = 1.5f;

	public static int[] Agility_Cost = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 40 };
	public static int[] Dexterity_Cost = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 40 };
	public static int[] Vitality_Cost = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 40 };

	public static int StartGems = 50;
	public static int SpecialAttackPrice = 30;
	public static int LevelUnlockPrice = 20;
	public static int LevelCompleteGems = 5;

	public static string[] Game_Tips = {
		"Tip: eat and drink to finish your goals faster.",
		"Tip: defeated dogs can join your pack.",
		"Tip: spend gems in Evolve to grow stronger.",
		"Tip: the map shows where your targets are."
	};

	/// <summary>
	/// The pet that a watched rewarded video unlocks: 1 for Player2, 2 for Player3.
	/// </summary>
	public static int selectedIDforVideoAd;
}
