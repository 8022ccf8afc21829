/*
 * Shows the player's stat summary and lets them spend gems to raise agility, dexterity and
 * vitality. setEvolve, run from Start, rebuilds the two text columns from UserPrefs and
 * UserCareerPrefs and pushes each stat into its VolumeSetting bar. Each Increase method checks the
 * cap and the gem cost, then writes the stat back to UserPrefs, saves both preference stores and
 * redraws the summary, so the text, the bars and the saved data stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Evolve : MonoBehaviour
{

    public string EvolveString;
    public string EvolveValueString;


    public Text EvolveText;
    public Text EvolveValue;

    public VolumeSetting AgilityVolume;
    public VolumeSetting DexterityVolume;
    public VolumeSetting VitalityVolume;

    /// <summary>
    /// Local copies of the three stats; Start resets them to 0, and setEvolve then overwrites them
    /// from UserPrefs.
    /// </summary>
    public int CurrentAgility;


    public int CurrentDexterity;


    public int CurrentVitality;


    void Start()
    {

        CurrentAgility = 0;

        CurrentDexterity = 0;

        CurrentVitality = 0;

        setEvolve();
    }

    public void setEvolve()
    {
        // Reads UserPrefs directly rather than the Current fields, so it can run before they are
        // copied.
        Update_EvolveData();
        CurrentAgility = UserPrefs.Agility;
        CurrentDexterity = UserPrefs.dexterity;
        CurrentVitality = UserPrefs.vitality;

        SetAgility();

        SetDexterity();

        SetVitality();
    }

    void Update_EvolveData()
    {
        // Each label line pairs with one newline-separated value in EvolveValueString, so both
        // strings must keep the same order and number of lines.
        EvolveString = "Gems : \t\nLevel : \t\nXp : \t\nHealth : \t\nAttack : \t\nSpeed : \t\nEnergy : \t";


        // Damage and speed scale by level + 1 plus the stat's excess over 4. For example, level 0
        // with dexterity 4 gives PlayerMakeDamage × 1, and dexterity 6 gives × 3. Energy adds
        // vitality − 4 to the level's stamina entry times 100. Both Constants tables are indexed
        // by the raw CurrentLevel, while the displayed level is one higher.
        EvolveValueString = UserCareerPrefs.Gems + "\n" +
                          (UserPrefs.CurrentLevel + 1) + "\n" +
                          UserPrefs.CurrentLevelXP + "\n" +
                          Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel] + "\n" +
                          Constants.PlayerMakeDamage * (UserPrefs.CurrentLevel + 1 + (UserPrefs.dexterity - 4)) + "\n" +
                          Constants.PlayerRunSpeed * (UserPrefs.CurrentLevel + 1 + (UserPrefs.Agility - 4)) + "\n" +
                          (Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel] * 100f + (UserPrefs.vitality - 4));

        EvolveText.text = EvolveString;
        EvolveValue.text = EvolveValueString;
    }

    //AGILITY
    void SetAgility()
    {
        // The bar is only updated for values up to 19, the highest value the Increase methods can
        // reach.
        if (CurrentAgility <= 19)
        {

            AgilityVolume.isAgility = true;		

            AgilityVolume.CurrentVolume = CurrentAgility;
            AgilityVolume.SetStartVolume();
            AgilityVolume.ShowUpgradPoint();
        }
    }

    public void IncreaseAgility()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        // The sound plays even when the stat is capped; at 19 nothing else happens, so 19 is the
        // ceiling.
        if(CurrentAgility > 18)
        {
            return;
        }
        // Costs are indexed by stat − 4, so a stat of 4 pays the first entry and a stat of 18 pays
        // entry 14.
        if (UserCareerPrefs.Gems >= Constants.Agility_Cost[UserPrefs.Agility - 4])
        {
            UserCareerPrefs.Gems -= Constants.Agility_Cost[UserPrefs.Agility - 4];

            CurrentAgility++;
            UserPrefs.Agility = CurrentAgility;
            SetAgility();
            // Both stores are saved because the stat lives in UserPrefs and the gems live in
            // UserCareerPrefs.
            UserPrefs.Save();
            UserCareerPrefs.Save();

            Update_EvolveData();

            return;
        }
        else
        {
            // With too few gems, a popup prefab is spawned and nothing is charged.
            Instantiate(Resources.Load("UI/ShortOfCoins"));
            return;
        }


    }

    //DEXTERITY
    void SetDexterity()
    {
        if (CurrentDexterity <= 19)
        {
            DexterityVolume.isDexterity = true;
            DexterityVolume.CurrentVolume = CurrentDexterity;
            DexterityVolume.SetStartVolume();
            DexterityVolume.ShowUpgradPoint();
        }

    }

    public void IncreaseDexterity()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        if (CurrentDexterity > 18)
        {
            return;
        }
        if (UserCareerPrefs.Gems >= Constants.Dexterity_Cost[UserPrefs.dexterity - 4])
        {
            UserCareerPrefs.Gems -= Constants.Dexterity_Cost[UserPrefs.dexterity - 4];

            CurrentDexterity++;
            UserPrefs.dexterity = CurrentDexterity;
            SetDexterity();
            UserPrefs.Save();
            UserCareerPrefs.Save();

            Update_EvolveData();

            return;
        }
        else
        {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
            return;
        }

    }

    //VITALITY
    void SetVitality()
    {
        if (CurrentVitality <= 19)
        {
            VitalityVolume.isVitality = true;
            VitalityVolume.CurrentVolume = CurrentVitality;
            VitalityVolume.SetStartVolume();
            VitalityVolume.ShowUpgradPoint();
        }
    }

    public void IncreaseVitality()
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
        if (CurrentVitality > 18)
        {
            return;
        }
        // Same cap, cost indexing and save order as agility, using the vitality cost table.
        if (UserCareerPrefs.Gems >= Constants.Vitality_Cost[UserPrefs.vitality - 4])
        {
            UserCareerPrefs.Gems -= Constants.Vitality_Cost[UserPrefs.vitality - 4];

            CurrentVitality++;
            UserPrefs.vitality = CurrentVitality;
            SetVitality();
            UserPrefs.Save();
            UserCareerPrefs.Save();

            Update_EvolveData();

            return;
        }
        else
        {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
            return;
        }
    }
}
