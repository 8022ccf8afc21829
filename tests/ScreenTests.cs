/*
 * Plays free-mode and menu scenes to check quests and their prizes, the pause menu and its panels,
 * Evolve upgrades, the map and the buy and settings popups. It uses PlayTest helpers such as Use,
 * Kill, All and OpenPause on top of the GameTest world. Quests here is the QuestManager on the
 * LevelManager object. Values read after Restart come from UserPrefs and UserCareerPrefs, which is
 * how saving is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Mode = GameManager.GameMode;

public class ScreenTests : PlayTest
{
    static QuestManager Quests { get { return Find<QuestManager>("LevelManager"); } }

    [Fact]
    public void QuestsCountTheFirstOpenOneOfAKindAndPayTheirPrize()
    {
        StartGame(Mode.FreeMode);
        // Meat and milk each count once, in their own eat quest.
        Use(All("Meat")[0], "Eat");
        Use(All("Milk")[0], "Eat");
        Assert.Equal(new[] { 1, 1 }, Quests.EatObj.Select(q => q.EatNumber));
        Kill(All("StreetCat")[0]);
        Assert.Equal(1, Quests.KillObjects[0].killNumberOfObject);
        int xp = UserPrefs.CurrentLevelXP;
        // Digging the fish bowl completes that quest: one gem over StartGems, Fish Bowl leaves the
        // quest text, the mouse quest shows 1, and three seconds later a Quest Complete popup of
        // 20 adds 20 XP.
        Use(All("FishBowl")[0], "Dig");
        Assert.Equal(Constants.StartGems + 1, UserCareerPrefs.Gems);
        string shown = Find<QuestStats>("QuestStats").QuestText.text;
        Assert.DoesNotContain("Fish Bowl", shown);
        Assert.Contains("Chase a Mouse : 1", shown);
        Run(3f);
        Assert.Equal(20, Find<PopUp>("Quest Complete").Value);
        Assert.Equal(xp + 20, UserPrefs.CurrentLevelXP);

        // After the restart, Mouse leads the task quests, and the eat count of 1 and the extra gem
        // are kept.
        Restart();
        StartGame(Mode.FreeMode);
        Assert.Equal("Mouse", Quests.TaskObj[0].Name);
        Assert.Equal(1, Quests.EatObj[0].EatNumber);
        Assert.Equal(Constants.StartGems + 1, UserCareerPrefs.Gems);

        // A saved bag quest is written back once when another quest completes.
        UserPrefs.QuestData += "Attack,1,Bag,False,10,Find a Bag|";
        UserPrefs.Save();
        Restart();
        StartGame(Mode.FreeMode);
        // The appended entry uses the saved comma-separated fields and ends with the "|"
        // separator; eating meat then brings Bag in after Mouse.
        Use(All("Meat")[0], "Eat");
        Assert.Equal(new[] { "Mouse", "Bag" }, Quests.TaskObj.Select(q => q.Name));
    }

    [Fact]
    public void QuestPrizeWaitsForOpenPopUpsAndComesOnce()
    {
        StartGame(Mode.FreeMode);
        // A Buy popup is opened first so the quest popup has to wait behind it.
        Find<ControllerUi>("InGameHud").OnLockButtonPress("PowerAttack");
        Kill(All("StreetCat")[0]);
        Kill(All("StreetCat")[1]);
        // The two kills complete the street cat quest, but no Quest Complete appears while Buy is
        // open. Five seconds after Buy closes, exactly one shows, petCat leads, and music stays
        // muted until that popup closes.
        Run(5f);
        Assert.Null(Find("Quest Complete"));
        Find<PopUp>("Buy").onButtonPress("Close");
        Run(5f);
        Assert.Single(All("Quest Complete(Clone)"));
        Assert.Equal("petCat", Quests.KillObjects[0].KillObjectName);
        AudioSource music = SingletonForScripts<SoundManager>.Instance.GetComponent<AudioSource>();
        Assert.True(music.mute);
        Find<PopUp>("Quest Complete").onButtonPress("Close");
        Assert.False(music.mute);
    }

    [Fact]
    public void EvolveShowsTheStatsAndSellsAnUpgrade()
    {
        StartGame(Mode.FreeMode);
        Evolve evolve = OpenPause().Evolove.GetComponent<Evolve>();
        // Seven values, one per line. Upgrading agility turns the first line from 50 to 45 and the
        // sixth from 1.5 to 3, and after the restart agility is 5 with 45 gems.
        Assert.Equal("50\n1\n0\n100\n10\n1.5\n50", evolve.EvolveValue.text);
        evolve.IncreaseAgility();
        Assert.Equal("45\n1\n0\n100\n10\n3\n50", evolve.EvolveValue.text);
        Restart();
        Assert.Equal((5, 45), (UserPrefs.Agility, UserCareerPrefs.Gems));
    }

    [Fact]
    public void UpgradeCostFollowsTheStatStopsAt19AndNeedsTheGems()
    {
        // Vitality starts at 18, with gems for exactly one vitality step at Vitality_Cost[14] and
        // one dexterity step at Dexterity_Cost[0].
        UserPrefs.vitality = 18;
        UserPrefs.Save();
        UserCareerPrefs.Gems = Constants.Vitality_Cost[14] + Constants.Dexterity_Cost[0];
        UserCareerPrefs.Save();
        StartGame(Mode.FreeMode);
        Evolve evolve = OpenPause().Evolove.GetComponent<Evolve>();
        // The second press does nothing: 19 is the cap, its cost text is empty, and only the
        // dexterity money is left.
        evolve.IncreaseVitality();
        evolve.IncreaseVitality();
        Assert.Equal((19, Constants.Dexterity_Cost[0]), (UserPrefs.vitality, UserCareerPrefs.Gems));
        Assert.Equal(("19", ""), (evolve.VitalityVolume.PointText.text, evolve.VitalityVolume.CostText.text));
        // The first dexterity step spends the rest; the second finds 0 gems, opens ShortOfCoins
        // and leaves dexterity at 5.
        evolve.IncreaseDexterity();
        evolve.IncreaseDexterity();
        Assert.Equal((5, 0), (UserPrefs.dexterity, UserCareerPrefs.Gems));
        Assert.NotNull(Find("ShortOfCoins"));
    }

    [Fact]
    public void PauseMenuPausesShowsOnePanelAndResumesOrGoesHome()
    {
        StartGame(Mode.FreeMode);
        AudioSource music = SingletonForScripts<SoundManager>.Instance.GetComponent<AudioSource>();
        MainMenu pause = OpenPause();
        // Pausing stops time, opens Evolve first, mutes the music and hides the HUD.
        Assert.Equal((0f, true, true), (Time.timeScale, pause.Evolove.activeSelf, music.mute));
        Assert.Null(Find("InGameHud"));
        GameObject[] panels = { pause.Evolove, pause.Map, pause.Setting, pause.Customization, pause.Info, pause.Pride, pause.Store };
        // Each button shows its panel alone, and going in reverse ends back on Evolve.
        foreach (GameObject panel in panels.Reverse())
        {
            pause.OnButtonPress(panel.name);
            Assert.Equal(new[] { panel }, panels.Where(p => p.activeSelf));
        }
        Assert.False(Player.transform.FindChild("ColorCamera").gameObject.activeSelf);
        // ExitMenu restores time scale 1, unmutes and hides the pause menu; LoadMainMenu also
        // leaves gameplay with time scale back at 1.
        pause.ExitMenu();
        Assert.Equal((1f, false, false), (Time.timeScale, music.mute, pause.gameObject.activeSelf));
        Assert.NotNull(Find("InGameHud"));

        OpenPause().LoadMainMenu();
        Run(0.1f);
        Assert.NotNull(Find("Main Menu"));
        Assert.NotEqual(GameManager.GameState.GamePlay, Game.GetCurrentGameState());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuOpensTheStoreOrTheMapDirectly()
    {
        StartGame(Mode.FreeMode);
        // The pause menu is inactive, and Find skips inactive objects, so it is taken from
        // Engine.Objects.
        MainMenu pause = Engine.Objects.First(go => go.name == "PauseMenu").GetComponent<MainMenu>();
        pause.DirectOpenShop = true;
        pause.gameObject.SetActive(true);
        // Start is called by hand after activation so DirectOpenShop applies; the shop opens in
        // place of Evolve, and DirectOpenMap does the same with the map.
        pause.Start();
        Assert.Equal((0f, true, false), (Time.timeScale, pause.Store.activeSelf, pause.Evolove.activeSelf));
        Assert.Null(Find("InGameHud"));
        pause.ExitMenu();
        pause.DirectOpenMap = true;
        pause.gameObject.SetActive(true);
        pause.Start();
        Assert.Equal((0f, true, false), (Time.timeScale, pause.Map.activeSelf, pause.Evolove.activeSelf));
    }

    [Fact]
    public void MapPlotsEveryTargetOnceAndFollowsThePlayer()
    {
        StartGame(Mode.FreeMode);
        MainMenu pause = OpenPause();
        pause.OnButtonPress("Map");
        Run(0.1f);
        LevelMap map = pause.Map.GetComponent<LevelMap>();
        // The map holds 24 blips, each scaled to 0.6, and reopening does not add more.
        Assert.Equal(24, Blips(map).Length);
        Assert.All(Blips(map), b => Assert.Equal(0.6f, b.localScale.x));
        pause.ExitMenu();
        Run(0.2f);
        // A player at (175, 0, 125) puts its blip at (350, 250, 0), twice the x and z.
        Player.transform.position = new Vector3(175f, 0f, 125f);
        OpenPause().OnButtonPress("Map");
        Run(0.1f);
        Assert.Equal(24, Blips(map).Length);
        Assert.Equal(new Vector3(350f, 250f, 0f), map.PlayerBlip.localPosition);
    }

    [Fact]
    public void InfoTabsShowTheirPanelAloneAndLightTheirButton()
    {
        StartGame(Mode.FreeMode);
        MainMenu pause = OpenPause();
        pause.OnButtonPress("Info");
        Run(0.1f);
        InfoMenu info = pause.Info.GetComponent<InfoMenu>();
        GameObject[] panels = { info.General, info.Controls, info.Upgrades, info.Bonding, info.Breeding };
        foreach (GameObject panel in panels.Reverse())
        {
            info.OnButtonPress(panel.name);
            Assert.Equal(new[] { panel }, panels.Where(p => p.activeSelf));
            // For the chosen panel, that panel's Tab button wears the sprite named after it plus
            // On and every other button wears Off, so General gives GeneralTabOn.
            Assert.Equal(info.MenuButtons.Select(b => b.name + (b.name == panel.name + "Tab" ? "On" : "Off")),
                info.MenuButtons.Select(b => b.GetComponent<Image>().sprite.name));
        }
    }

    [Fact]
    public void PopUpsSwitchBloodUnlockALevelAndSellAnAttack()
    {
        LoadScene(0);
        MainMenu menu = Find<MainMenu>("Main Menu");
        menu.MainMenuButtonPress("Settings");
        // Blood turns the blood setting on, and Close removes the popup a tenth of a second later.
        Find<PopUp>("Settings").onButtonPress("Blood");
        Assert.True(UserPrefs.isBlood);
        Find<PopUp>("Settings").onButtonPress("Close");
        Run(0.1f);
        Assert.Null(Find("Settings"));

        menu.MainMenuButtonPress("Play");
        Run(0.1f);
        Find<MainMenu>("ModeSelection").MainMenuButtonPress("CareerMode");
        Run(0.1f);
        LoadLevelManager levels = Find<LoadLevelManager>("LevelSelection");
        // Unlocking level 2 sets CurrentGameLevel to 1 and takes LevelUnlockPrice.
        GameObject lockTwo = levels.LevelsArray[1].FindChild("Lock").gameObject;
        levels.OnLockPress(lockTwo);
        Find<PopUp>("LevelUnlock").onButtonPress("Unlock");
        Assert.Equal((1, Constants.StartGems - Constants.LevelUnlockPrice), (UserCareerPrefs.CurrentGameLevel, UserCareerPrefs.Gems));
        Assert.False(lockTwo.activeSelf);

        // The remaining gems buy the power attack down to 0 and swap its lock for the button. The
        // electric attack then fails, and ShortOfCoins opens instead.
        StartGame(Mode.FreeMode);
        ControllerUi hud = Find<ControllerUi>("InGameHud");
        hud.OnLockButtonPress("PowerAttack");
        Find<PopUp>("Buy").onButtonPress("Buy");
        Run(0.1f);
        Assert.Equal((true, 0), (UserPrefs.PowerAttack, UserCareerPrefs.Gems));
        Assert.NotNull(Find("PowerAttack"));
        Assert.Null(Find("PowerAttackLock"));
        hud.OnLockButtonPress("ElectricAttack");
        Find<PopUp>("Buy").onButtonPress("Buy");
        Run(0.1f);
        Assert.False(UserPrefs.ElectricAttack);
        Find<PopUp>("ShortOfCoins").onButtonPress("Close");
        Run(0.1f);
        Assert.Null(Find("ShortOfCoins"));
    }
}
