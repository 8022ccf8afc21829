/*
 * Drives the main menu scene through its buttons, the Escape key and the pet cards, checking which
 * menu screens are open after each step. Screens reads every object tagged InGameHud, so that tag
 * marks an open menu screen; Go and Escape act, wait a tenth of a second, then compare. Printed
 * captures console output, where these tests find ad requests and opened links. Gem purchases and
 * pet choices land in UserCareerPrefs, and Restart checks that they persist.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>The names of the open menu screens, without "(Clone)".</summary>
    static string Screens()
    {
        // The names are joined with commas, so two open screens read as a list rather than one
        // name.
        return string.Join(",", GameObject.FindGameObjectsWithTag("InGameHud").Select(go => go.name.Replace("(Clone)", "")));
    }

    /// <summary>Presses a button of the open screen and checks which screen follows.</summary>
    static void Go(string button, string next)
    {
        // The press goes to the MainMenu component of the first InGameHud-tagged object, which is
        // the open screen.
        GameObject.FindWithTag("InGameHud").GetComponent<MainMenu>().MainMenuButtonPress(button);
        Run(0.1f);
        Assert.Equal(next, Screens());
    }

    static void Escape(string next)
    {
        Engine.PressKey(KeyCode.Escape);
        Run(0.1f);
        Assert.Equal(next, Screens());
    }

    /// <summary>The names of the active children.</summary>
    static string Shown(GameObject parent)
    {
        // Only direct children are read, and by activeSelf, so a child counts as shown even under
        // an inactive parent.
        return string.Join(",", Enumerable.Range(0, parent.transform.childCount)
            .Select(i => parent.transform.GetChild(i).gameObject).Where(go => go.activeSelf).Select(go => go.name));
    }

    static string Printed(Action action)
    {
        // The console writer is restored in finally, so an action that throws does not leave later
        // output captured.
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return text.ToString();
    }

    static PlayerSelctionSystem OpenFreeModeCards()
    {
        LoadScene(0);
        Go("Play", "ModeSelection");
        Go("FreeMode", "PlayerSelection");
        return Find<PlayerSelctionSystem>("Cards");
    }

    static LoadLevelManager OpenLevelMap()
    {
        LoadScene(0);
        Go("Play", "ModeSelection");
        Go("CareerMode", "LevelSelection");
        return Find<LoadLevelManager>("LevelSelection");
    }

    static GameObject Lock(LoadLevelManager map, int number)
    {
        // Level numbers start at 1 while LevelsArray starts at 0.
        return map.LevelsArray[number - 1].transform.FindChild("Lock").gameObject;
    }

    [Fact]
    public void MainMenuShowsTheSavedGemsAndAsksForAnAd()
    {
        // Set before the scene loads, so the menu reads 42 when it starts.
        PlayerPrefs.SetInt("Gems", 42);

        string printed = Printed(() => LoadScene(0));

        Assert.Equal("42", Find<MainMenu>("Main Menu").Cash.text);
        Assert.Contains("Ads: no ad shown", printed);
    }

    [Fact]
    public void MenuButtonsSwapScreensAndSetTheMode()
    {
        LoadScene(0);
        Go("Play", "ModeSelection");
        Go("ModeSelectionBack", "Main Menu");
        Go("Play", "ModeSelection");
        Go("FreeMode", "PlayerSelection");
        Assert.Equal(GameManager.GameMode.FreeMode, Game.CurrentModeSelected);
        Go("PlayerSelectioBack", "Main Menu");
        Go("Play", "ModeSelection");
        Go("CareerMode", "LevelSelection");
        Assert.Equal(GameManager.GameMode.CareerMode, Game.CurrentModeSelected);
        Go("LoadCurrentLevel", "PlayerSelection");
        Go("PlayerSelectioBack", "LevelSelection");
        Go("CareerModeBack", "Main Menu");

        // Settings opens a popup over the main menu without changing screen, and a second press
        // still leaves only one popup.
        Go("Settings", "Main Menu");
        Go("Settings", "Main Menu");
        Assert.Single(GameObject.FindGameObjectsWithTag("PopUp"));
    }

    [Fact]
    public void SocialButtonsOpenTheirAddresses()
    {
        LoadScene(0);

        string printed = Printed(() =>
        {
            // Each social button keeps the main menu and prints an OpenURL line with its address.
            Go("MoreGames", "Main Menu");
            Go("facebook", "Main Menu");
            Go("twitter", "Main Menu");
        });

        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Games+Studio", printed);
        Assert.Contains("OpenURL https://www.facebook.com/SampleGamesStudio", printed);
        Assert.Contains("OpenURL https://twitter.com/SampleGamesStudio", printed);
    }

    [Fact]
    public void EscapeGoesBackFromTheLevelMapAndThePetCardsButNotOverAPopUp()
    {
        LoadLevelManager map = OpenLevelMap();
        // With the unlock popup open, Escape leaves the level map in place; once it is closed,
        // Escape steps back one screen at a time.
        map.OnLockPress(Lock(map, 2));
        Escape("LevelSelection");
        Find<PopUp>("LevelUnlock").onButtonPress("Close");
        Go("LoadCurrentLevel", "PlayerSelection");
        Escape("LevelSelection");
        Escape("Main Menu");

        Go("Play", "ModeSelection");
        Go("FreeMode", "PlayerSelection");
        Escape("Main Menu");
    }

    [Fact]
    public void LevelMapUnlocksUpToTheSavedLevelGlowsItAndOffersOnlyTheNextLock()
    {
        // With saved level 5, indexes 0 to 5 (levels 1 to 6) are open and the remaining 18 are
        // locked. Of the fifth and sixth glows only the sixth is on, and it is the first child of
        // the scroll content.
        PlayerPrefs.SetInt("CurrentGameLevel", 5);

        LoadLevelManager map = OpenLevelMap();

        Assert.Equal(Enumerable.Range(0, 24).Select(i => i > 5), map.LevelsArray.Select(l => l.transform.FindChild("Lock").gameObject.activeSelf));
        Assert.Equal(new[] { false, true }, map.glowArray.Skip(4).Take(2).Select(g => g.gameObject.activeSelf));
        Assert.Same(GameObject.Find("SCORLLRECT").transform.GetChild(0), map.glowArray[5]);
        Assert.Equal(400f / 2300f, map.VerticalScrollRect.horizontalNormalizedPosition, 4);

        // The level passed in starts at 1, so 3 is stored as 2.
        map.GetComponent<MainMenu>().SetCurrentCareerLevel(3);
        Assert.Equal(2, Game.CurrentCareerLevel);

        // Only the lock just past the open levels offers an unlock: level 8 gives no popup, level
        // 7 does.
        map.OnLockPress(Lock(map, 8));
        Assert.Null(GameObject.FindWithTag("PopUp"));
        map.OnLockPress(Lock(map, 7));
        Assert.NotNull(Find("LevelUnlock"));
    }

    [Fact]
    public void UnlockedPetCardsStartTheGameAndGemsUnlockALockedOne()
    {
        PlayerSelctionSystem cards = OpenFreeModeCards();
        Assert.Equal("Play", Shown(cards.Card1));
        Assert.Equal("UnlockWithGems,UnlockWithVideo", Shown(cards.Card2));

        // A locked card starts nothing, and no LevelManager appears.
        cards.OnButtonPress("Card2");
        Run(0.1f);
        Assert.Null(Find("LevelManager"));

        // Buying Player2 leaves 25 gems, turns its card to Play and shows a success popup.
        cards.PurchaseWithCoin("Player2");
        Assert.Equal("25", cards.CurrencyText.text);
        Assert.Equal("Play", Shown(cards.Card2));
        Assert.NotNull(Find("Unlocked Successfully"));

        // Card2 stores pet id 1, so ids start at 0 with Card1, and the game loads within one
        // frame.
        cards.OnButtonPress("Card2");
        Run(Engine.FrameTime);
        Assert.Equal(1, UserCareerPrefs.SelectedPlayerID);
        Assert.NotNull(Find("LevelManager"));
    }

    [Fact]
    public void TooFewGemsShowShortOfCoinsInsteadOfTheLastPopUpAndSpendNothing()
    {
        // 25 gems buy Player2 and leave 0, so Player3 fails: it stays locked, and ShortOfCoins
        // stands as the only popup in place of the success one.
        PlayerPrefs.SetInt("Gems", 25);
        PlayerSelctionSystem cards = OpenFreeModeCards();

        cards.PurchaseWithCoin("Player2");
        cards.PurchaseWithCoin("Player3");
        Run(0.1f);

        Assert.Equal(0, UserCareerPrefs.Gems);
        Assert.False(UserCareerPrefs.Player3);
        Assert.Equal("UnlockWithGems,UnlockWithVideo", Shown(cards.Card3));
        Assert.Equal("ShortOfCoins(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("PopUp")).name);
    }

    [Fact]
    public void VideoCardsUnlockTheirPetOnlyAfterAWatchedVideo()
    {
        PlayerSelctionSystem cards = OpenFreeModeCards();

        // Without a watched video, the request unlocks nothing. After AnswerNextVideoWatched,
        // VideoCard2 unlocks Player3 and not Player2.
        cards.OnButtonPress("VideoCard1");
        Run(0.2f);
        Assert.False(UserCareerPrefs.Player2);
        Assert.Equal("UnlockWithGems,UnlockWithVideo", Shown(cards.Card2));

        SingletonForScripts<AdsManager>.Instance.AnswerNextVideoWatched();
        cards.OnButtonPress("VideoCard2");
        Run(0.2f);
        Assert.True(UserCareerPrefs.Player3);
        Assert.False(UserCareerPrefs.Player2);
        Assert.Equal("Play", Shown(cards.Card3));
    }

    [Fact]
    public void PetScreenShowsTheChosenModesUi()
    {
        OpenFreeModeCards();
        // The pet screen shows Cards plus the two children of whichever mode was chosen.
        Assert.Equal("Cards,FreeMode,FreeModeUI", Shown(Find("PlayerSelection")));

        Go("PlayerSelectioBack", "Main Menu");
        Go("Play", "ModeSelection");
        Go("CareerMode", "LevelSelection");
        Go("LoadCurrentLevel", "PlayerSelection");
        Assert.Equal("Cards,CareerMode,CareerModeUI", Shown(Find("PlayerSelection")));
    }

    [Fact]
    public void SpentGemsBoughtAndChosenPetSurviveARestart()
    {
        PlayerSelctionSystem cards = OpenFreeModeCards();
        // Restart comes right after the choice, yet the chosen id, the bought card and the spent
        // gems are all read back.
        cards.PurchaseWithCoin("Player3");
        cards.OnButtonPress("Card3");

        Restart();

        Assert.Equal(2, UserCareerPrefs.SelectedPlayerID);
        Assert.Equal("Play", Shown(OpenFreeModeCards().Card3));
        Assert.Equal("25", Find<PlayerSelctionSystem>("Cards").CurrencyText.text);
    }

    [Fact]
    public void FirstRunHasOnlyTheFreePetAndIsFirstTimeUntilSomethingIsSaved()
    {
        // A fresh store has only Player1 and IsFirstTime. Loading the menu alone keeps it first
        // time, while a purchase ends it.
        Assert.True(UserCareerPrefs.IsFirstTime);
        Assert.Equal((true, false, false), (UserCareerPrefs.Player1, UserCareerPrefs.Player2, UserCareerPrefs.Player3));

        LoadScene(0);
        Restart();
        Assert.True(UserCareerPrefs.IsFirstTime);

        OpenFreeModeCards().PurchaseWithCoin("Player2");
        Restart();
        Assert.False(UserCareerPrefs.IsFirstTime);
    }
}
