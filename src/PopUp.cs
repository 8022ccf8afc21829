/*
 * Each button passes a word to onButtonPress; the two Buy flags choose what Buy grants, and Buy
 * and Unlock both charge Value gems through Pay.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup window: shows its Value (a prize, or the price of what it offers) and answers its
/// buttons.
/// </summary>
public class PopUp : MonoBehaviour
{
    public int Value;
    public Text ValueText;
    public bool BuyPowerAttack;
    public bool BuyElectricAttack;

    void Start()
    {
        ValueText.text = Value.ToString();
    }

    public void onButtonPress(string source)
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        switch (source)
        {
            case "Close":
                // Matched by prefix because an instantiated popup's name carries a "(Clone)"
                // suffix.
                if (name.StartsWith("Quest Complete"))
                {
                    SingletonForScripts<SoundManager>.Instance.UnMuteMusicForPause();
                }
                Destroy(gameObject);
                break;
            case "Buy":
                if (Pay())
                {
                    // The |= means a purchase can only add an attack, never clear one already
                    // owned.
                    UserPrefs.PowerAttack |= BuyPowerAttack;
                    UserPrefs.ElectricAttack |= BuyElectricAttack;
                    UserPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
                }
                break;
            case "Unlock":
                if (Pay())
                {
                    UserCareerPrefs.CurrentGameLevel++;
                    UserCareerPrefs.Save();
                    FindObjectOfType<LoadLevelManager>().OnEnable();
                }
                break;
            case "Blood":
                UserPrefs.isBlood = !UserPrefs.isBlood;
                UserPrefs.Save();
                break;
            case "Home":
                SingletonForScripts<GameManager>.Instance.OnHomeButtonPress(0);
                break;
        }
    }

    /// <summary>
    /// Closes the popup and spends Value gems, or shows ShortOfCoins where there are too few.
    /// </summary>
    bool Pay()
    {
        // The popup closes whether or not the gems suffice; Destroy takes effect at the end of the
        // frame, so the rest of this method and its caller still run.
        Destroy(gameObject);
        if (UserCareerPrefs.Gems < Value)
        {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
            return false;
        }
        // Example: 50 gems and Value 30 leave 20; with Value 60 nothing is taken and ShortOfCoins
        // opens.
        UserCareerPrefs.Gems -= Value;
        UserCareerPrefs.Save();
        return true;
    }
}
