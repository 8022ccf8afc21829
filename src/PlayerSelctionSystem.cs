/*
 * Player selection screen with three character cards. OnEnable shows the gem balance and turns
 * each unlocked card's unlock buttons into a Play button; gem purchases and video unlocks change
 * UserCareerPrefs, save, and call OnEnable again to refresh. Pressing an unlocked card stores its
 * player ID and loads level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelctionSystem : MonoBehaviour
{
    public GameObject Card1;
    public GameObject Card2;
    public GameObject Card3;

    public Text CurrencyText;

    void OnEnable()
    {
        CurrencyText.text = UserCareerPrefs.Gems.ToString();
        SetCard();
    }

    void Update()
    {

    }

    /// <summary>
    /// Only hides the unlock buttons and shows Play; a locked card keeps the state its prefab gives
    /// it.
    /// </summary>
    public void SetCard()
    {
        if (UserCareerPrefs.Player1)
        {
            Card1.transform.FindChild("UnlockWithGems").gameObject.SetActive(false);
            Card1.transform.FindChild("UnlockWithVideo").gameObject.SetActive(false);
            Card1.transform.FindChild("Play").gameObject.SetActive(true);
        }
        if (UserCareerPrefs.Player2)
        {
            Card2.transform.FindChild("UnlockWithGems").gameObject.SetActive(false);
            Card2.transform.FindChild("UnlockWithVideo").gameObject.SetActive(false);
            Card2.transform.FindChild("Play").gameObject.SetActive(true);
        }
        if (UserCareerPrefs.Player3)
        {
            Card3.transform.FindChild("UnlockWithGems").gameObject.SetActive(false);
            Card3.transform.FindChild("UnlockWithVideo").gameObject.SetActive(false);
            Card3.transform.FindChild("Play").gameObject.SetActive(true);
        }
    }
    public void OnButtonPress(string ID)
    {
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        switch (ID)
        {
            case "Card1":
                // Locked cards only play the click; Card1, Card2 and Card3 store SelectedPlayerID
                // 0, 1 and 2, saved before the level load.
                if (UserCareerPrefs.Player1)
                {
                    UserCareerPrefs.SelectedPlayerID = 0;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection StreetCat");
                }
                break;
            case "Card2":
                if (UserCareerPrefs.Player2)
                {
                    UserCareerPrefs.SelectedPlayerID = 1;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection KittenCat");
                }
                break;
            case "Card3":
                if (UserCareerPrefs.Player3)
                {
                    UserCareerPrefs.SelectedPlayerID = 2;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection PetCat");
                }
                break;
            case "VideoCard1":

                // The rewarded ad is requested and the card is recorded in
                // Constants.selectedIDforVideoAd; the values 1 and 2 match the cases of
                // UnlockWithVideo, which unlock Player2 and Player3.
                UnityAdsHelper.ShowAd("rewardedVideo");
                Constants.selectedIDforVideoAd = 1;
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:WatchVideoFor KittenCat");
                break;
            case "VideoCard2":

                UnityAdsHelper.ShowAd("rewardedVideo");
                Constants.selectedIDforVideoAd = 2;
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:WatchVideoFor PetCat");
                break;
        }
    }


    public void PurchaseWithCoin(string ID)
    {
        // Each unlock costs 25 gems: with 30 gems the check passes and 5 remain, while 24 gems
        // fail it.
        if (UserCareerPrefs.Gems >= 25)
        {
            UserCareerPrefs.Gems = UserCareerPrefs.Gems - 25;
            switch (ID)
            {
                case "Player2":
                    UserCareerPrefs.Player2 = true;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:BuyWithCoin KittenCat");
                    break;
                case "Player3":
                    UserCareerPrefs.Player3 = true;
                    UserCareerPrefs.Save();
                    SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:BuyWithCoin PetCat");
                    break;
            }
            // OnEnable refreshes the gem text and card buttons once the success popup is shown.
            Instantiate(Resources.Load("UI/Unlocked Successfully"));
            OnEnable();
        }
        else
        {
            // An existing PopUp-tagged object is destroyed first so the short-of-gems popup is the
            // only one.
            if (GameObject.FindWithTag("PopUp")) { Destroy(GameObject.FindWithTag("PopUp")); }
            Instantiate(Resources.Load("UI/ShortOfCoins"));

        }
    }

    /// <summary>
    /// Takes the ID stored when the ad was started; 1 unlocks Player2, 2 unlocks Player3, and any
    /// other value only refreshes the screen.
    /// </summary>
    public void UnlockWithVideo(int ID)
    {
        switch (ID)
        {
            case 1:
                UserCareerPrefs.Player2 = true;
                UserCareerPrefs.Save();
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:UlockedFromVideo KittenCat");
                break;
            case 2:
                UserCareerPrefs.Player3 = true;
                UserCareerPrefs.Save();
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:UlockedFromVideo PetCat");
                break;
        }
        OnEnable();
    }
}
