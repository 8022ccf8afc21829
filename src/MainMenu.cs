/*
 * Drives one menu prefab that serves several screens: the front menu, mode and level selection,
 * the loading screen and the in-game pause panels. Start picks a path from its inspector flags and
 * the current game state, and its gameplay paths pause the game with Time.timeScale 0 and hide the
 * HUD until ExitMenu resumes it. MainMenuButtonPress swaps whole menu prefabs loaded from
 * Resources, while OnButtonPress switches panels inside this object through ResetAll and the
 * sprite helpers. Update maps the Escape key onto the same back actions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenu : MonoBehaviour
{

    public GameObject Controll;
    public GameObject InGameHud;
    public GameObject Evolove;
    public GameObject Map;
    public GameObject Setting;
    public GameObject Customization;
    public GameObject Info;
    public GameObject Pride;
    public GameObject Store;
    public Text CurrentLevelText;
    /// <summary>
    /// Tab buttons whose names are matched by substring against panel IDs and sprite names.
    /// </summary>
    public Button[] MenuButtons;
    /// <summary>
    /// Idle and chosen tab sprites; a lookup returns the first sprite whose name contains the
    /// searched text.
    /// </summary>
    public Sprite[] UnSelected;
    public Sprite[] Selected;
    public Text Cash;
    GameObject Cam2;
    public bool isLoadingScreen;
    public Text LoadingScreenText;
    public bool DirectOpenShop;
    public bool DirectOpenMap;
    public bool isMainMenu;
    /// <summary>
    /// When true, the next MainMenuButtonPress call plays no click and clears the flag; Start sets
    /// it after opening the Evolve panel during gameplay.
    /// </summary>
    public bool Skip;

    
    /// <summary>
    /// Start This Instance.
    /// </summary>
    public void Start()
    {
        // The shop and map shortcuts pause the game, open one panel and return early, so the
        // loading-screen and gameplay checks below are skipped; each flag is cleared after use.
        if (DirectOpenShop)
        {
            Time.timeScale = 0;
            OnButtonPress("Store");
            SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            // Levels are stored zero-based, so a stored CurrentLevel of 0 shows as "Lvl : 1".
            CurrentLevelText.text = "Lvl : "+(UserPrefs.CurrentLevel + 1);
            DirectOpenShop = false;//For Main menu store
            return;
		}

        else if (isMainMenu)
        {
            UserCareerPrefs.Load();
            
            if (!UserCareerPrefs.IsFirstTime)
            {
                UserCareerPrefs.Save();
            }
            Cash.text = UserCareerPrefs.Gems.ToString();
            SingletonForScripts<AdsManager>.Instance.DisplayAd();

        }
        // This check is outside the else chain, so it is also reached after the main-menu branch,
        // and a map shortcut takes over before the loading and gameplay checks.
        if (DirectOpenMap)
        {
            Time.timeScale = 0;
            OnButtonPress("Map");
            SingletonForScripts<UIReferenceManager>.Instance.HideHud();
            CurrentLevelText.text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
            DirectOpenMap = false;
            return;
        }

        if (isLoadingScreen)
        {
            SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Loading");
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Length - 1 and every tip can be picked.
            LoadingScreenText.text = Constants.Game_Tips[UnityEngine.Random.Range(0, Constants.Game_Tips.Length)];
        }
        else
        {
            // Opened while the game state is GamePlay, the menu acts as a pause screen: time
            // stops, music is muted for the popup and the Evolve panel opens first.
            if (SingletonForScripts<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GamePlay)
            {

                Time.timeScale = 0;
                OnButtonPress("Evolve");                
                SingletonForScripts<UIReferenceManager>.Instance.HideHud();
                //ForSound
                SingletonForScripts<SoundManager>.Instance.MuteMusicOnPopups();
                CurrentLevelText.text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
                Skip = true;
            }
        }      
       

    }
    
    /// <summary>
    /// "Main menu Button Pressed".
    /// <param name="ButtonID">Button I.</param>
    public void MainMenuButtonPress(string ButtonID)
    {
        if (!Skip)
        {
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        }

        if (Skip)
        {
            Skip = false;
        }
        switch(ButtonID)
        {
            case "Play":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("PlayerSelection:Play");
                // Destroy takes effect at the end of the frame, so the Instantiate after it still
                // runs and the new prefab replaces this menu.
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/ModeSelection"));
                break;
            case "MoreGames":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MoreGames");
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games+Studio");
                break;
            case "facebook":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("facebook");
                Application.OpenURL("https://www.facebook.com/SampleGamesStudio");
                break;
            case "twitter":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("twitter");
                Application.OpenURL("https://twitter.com/SampleGamesStudio");
                break;
            case "Settings":
                // Any open PopUp-tagged object is removed first so only one popup is shown.
                if (GameObject.FindWithTag("PopUp")) Destroy(GameObject.FindWithTag("PopUp"));
                Instantiate(Resources.Load("UI/Settings"));
                break;
            case "FreeMode":
                SingletonForScripts<GameManager>.Instance.CurrentModeSelected = GameManager.GameMode.FreeMode;
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:FreeMode");
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/PlayerSelection"));
                break;
            case "CareerMode":
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("MainMenu:CareerMode");
                SingletonForScripts<GameManager>.Instance.CurrentModeSelected = GameManager.GameMode.CareerMode;
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/LevelSelection"));
                break;
            case "CareerModeBack":
                GameObject ss = Instantiate(Resources.Load("UI/Main Menu")) as GameObject;
                ss.SetActive(true);
                Destroy(gameObject);
                break;
            case "ModeSelectionBack":
                GameObject ss2 = Instantiate(Resources.Load("UI/Main Menu")) as GameObject;
                ss2.SetActive(true);
                Destroy(gameObject);
                break;
            case "PlayerSelectioBack":
                // Back from player selection returns to the screen that led there: level selection
                // in career mode, the main menu otherwise.
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                    Instantiate(Resources.Load("UI/LevelSelection"));
                else
                {
                    GameObject s = Instantiate(Resources.Load("UI/Main Menu")) as GameObject;
                    s.SetActive(true);
                }
                Destroy(gameObject);
                break;
            // Goes straight to player selection in career mode, keeping whatever
            // CurrentCareerLevel already holds.
            case "LoadCurrentLevel":
                SingletonForScripts<GameManager>.Instance.CurrentModeSelected = GameManager.GameMode.CareerMode;
                Destroy(gameObject);
                Instantiate(Resources.Load("UI/PlayerSelection"));
                break;
        }
       
    }

    public void SetCurrentCareerLevel(int Number)
    {
        // Buttons pass one-based level numbers and GameManager keeps them zero-based; pressing
        // level 5 stores 4, and the logged event shows 4.
        SingletonForScripts<GameManager>.Instance.CurrentCareerLevel = Number - 1;
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("LevelSelection:LevelSelected:   " + SingletonForScripts<GameManager>.Instance.CurrentCareerLevel);
    }

    /// <summary>
    /// Undoes the gameplay pause from Start: shows the HUD, restores normal time, unmutes music and
    /// hides this menu instead of destroying it. The ColorCamera child of the Player-tagged object,
    /// which the Customization panel turns on, is switched off as well.
    /// </summary>
    public void ExitMenu()
    {
       SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
       Time.timeScale = 1;
        SingletonForScripts<SoundManager>.Instance.UnMuteMusicForPause();
        gameObject.SetActive(false);
        if(GameObject.FindWithTag("Player").transform.FindChild("ColorCamera"))
        {
            GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(false);
        }
    }
    public void LoadMainMenu()
    {
        // Shows an ad before handing control to GameManager's home-button handling with argument
        // 0.
        SingletonForScripts<AdsManager>.Instance.DisplayAd();
        SingletonForScripts<GameManager>.Instance.OnHomeButtonPress(0);
        
        
    }
    /// <summary>
    /// Update This Instance.
    /// </summary>
    void Update()
    {
       // Escape acts as a back button, and it does nothing while a PopUp-tagged object exists.
       if(Input.GetKeyDown(KeyCode.Escape))
       {
            if (GameObject.FindWithTag("PopUp"))
            {
                return;
            }
            // Instantiated prefabs carry names such as "LevelSelection(Clone)", so the screen is
            // recognised with Contains on the InGameHud-tagged object's name; from level
            // selection, Escape rebuilds the main menu through the ModeSelectionBack case.
            if (GameObject.FindWithTag("InGameHud").name.Contains("LevelSelection"))
            {
                MainMenuButtonPress("ModeSelectionBack");
            }
            if (GameObject.FindWithTag("InGameHud").name.Contains("PlayerSelection"))
            {
                // In career mode Escape returns to level selection through the CareerMode case;
                // otherwise it rebuilds the main menu.
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    MainMenuButtonPress("CareerMode");
                }
                else
                {
                    Destroy(gameObject);
                    Instantiate(Resources.Load("UI/Main Menu"));
                }
            }
            // The click plays on every Escape press outside popups, even when no screen name
            // matched.
            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");


        }

        
    }

    /// <summary>
    /// Opens the menu panel for the pressed button.
    /// </summary>
    /// <param name="ButtonID">Button I.</param>

    public void OnButtonPress(string ButtonID)
    {
        // ResetAll hides the panels and resets the button sprites first, so only the chosen panel
        // stays open.
        ResetAll();
        SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
        // An unknown ID leaves every panel closed because ResetAll already ran; "Play" loads level
        // 1 instead of opening a panel.
        switch(ButtonID)
        {
            case "Play":
                SingletonForScripts<GameManager>.Instance.LoadLevel(1);
                break;
            case "Evolve":
                Evolove.SetActive(true);
                Evolove.GetComponent<Evolve>().setEvolve();
                setSelectedImage("Evolve");
                break;
            case "Map":
                Map.SetActive(true);
                setSelectedImage("Map");
                break;
            case "Customization":
                Customization.SetActive(true);
                setSelectedImage("Customization");

                // Customization turns on the player's ColorCamera child; ResetAll and ExitMenu are
                // where it is turned back off.
                if (GameObject.FindWithTag("Player").transform.FindChild("ColorCamera"))
                {
                    GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(true);
                }
                
                break;
            case "Store":
                Store.SetActive(true);
                setSelectedImage("Store");
                break;
            case "Settings":
                Setting.SetActive(true);
                setSelectedImage("Settings");
                break;
            case "Info":
                Info.SetActive(true);
                setSelectedImage("Info");
                break;
            case "Pride" :
                Pride.SetActive(true);
                setSelectedImage("Pride");
                break;
            default:
                break;

        }

    }

    /// <summary>
    /// Gives the selected sprite to the first button whose name contains the ID and stops there; if
    /// no selected sprite's name contains the ID, that button's sprite becomes null.
    /// </summary>
    private void setSelectedImage(string name)
    {
        foreach (Button b in MenuButtons)
        {
            if (b.name.Contains(name))
            {
                b.GetComponent<Image>().sprite = GetSelectedSpriteByName(name);
                break;
            }
        }
    }

    /// <summary>
    /// Linear search returning the first sprite whose name contains the text, or null when none
    /// does, so array order decides between several matches.
    /// </summary>
    private Sprite GetUnSelectedSpriteByName(string name)
    {
        foreach (Sprite s  in UnSelected)
        {
            if (s.name.Contains(name))
            {
                return s;
            }
        }
        return null;
    }

    private Sprite GetSelectedSpriteByName(string name)
    {
        foreach (Sprite s in Selected)
        {
            if (s.name.Contains(name))
            {
                return s;
            }
        }
        return null;
    }

    private void ResetAll()
    {
        foreach (Button b in MenuButtons)
        {
            // The whole button name is the search text here, so each unselected sprite's name must
            // contain its button's full name, while selection only needs the ID.
            b.GetComponent<Image>().sprite = GetUnSelectedSpriteByName(b.name);
        }
        Evolove.SetActive(false);
        Map.SetActive(false);
        Setting.SetActive(false);
        Info.SetActive(false);
        // Checked before Customization is hidden, since afterwards activeSelf would be false; the
        // camera is switched off only when that panel was the open one.
        if (Customization.activeSelf && GameObject.FindWithTag("Player").transform.FindChild("ColorCamera"))
        {
            GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(false);
        }
        Customization.SetActive(false);
        Store.SetActive(false);
        Pride.SetActive(false);
    }
}
