/*
 * Drives free-mode play in the GameTest world. Each test starts a game in free mode, puts the
 * player in reach of an object with Engine.Enter, presses HUD buttons and advances simulated time
 * with Run, then checks health, quest counters, saved records and respawns. The helpers wrap
 * repeated input: Hits spaces attacks past the one-second gap, PowerAttacks presses six times with
 * no wait, and Eat enters, eats and leaves. State carried between steps sits in UserPrefs,
 * UserCareerPrefs and the QuestManager singleton. Restart between phases shows what a reload
 * keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>
    /// Looked up on every access, so it follows whichever scene is loaded; Find only matches active
    /// objects, so with no active InGameHud the GetComponent call throws.
    /// </summary>
    static ControllerUi Hud { get { return Find<ControllerUi>("InGameHud"); } }

    /// <summary>
    /// Tests read its KillObjects, EatObj and TaskObj lists, where the first open entry of a kind
    /// is the one that counts.
    /// </summary>
    static QuestManager Quests { get { return SingletonForScripts<QuestManager>.Instance; } }

    /// <summary>
    /// The returned button may be inactive, which is why tests read its activeSelf to see whether
    /// it is shown.
    /// </summary>
    static GameObject Button(string name)
    {
        return UIReferenceManager.Instance.GetButtonReferance(name);
    }

    static void StartFree()
    {
        // StartGame loads scene 1 and then runs two seconds, so the player, the packs and the HUD
        // exist before a test acts.
        StartGame(GameManager.GameMode.FreeMode);
    }

    /// <summary>Presses the HUD attack, each time a little over a second after the last.</summary>
    static void Hits(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The 1.1 second wait comes before the press, so even the first press lands past the
            // attack gap since any earlier attack.
            Run(1.1f);
            Hud.AttackButton();
        }
    }

    /// <summary>Six presses of the HUD power attack: enough to kill a creature in reach.</summary>
    static void PowerAttacks()
    {
        for (int i = 0; i < 6; i++)
        {
            // No time passes between presses, so these hits do not wait out the gap that Hits
            // spaces.
            Hud.onButtonPress("PowerAttack");
        }
    }

    static void Eat(GameObject item)
    {
        // Enter puts the item in reach so Eat applies to it; Exit afterwards keeps the next Eat
        // from reaching this item again.
        Engine.Enter(Player, item);
        Hud.onButtonPress("Eat");
        Engine.Exit(Player, item);
    }

    [Fact]
    public void LoadingShowsATipMakesThePlayerAndTurnsOnThePacksATenthOfASecondApart()
    {
        // Sets the mode and loads scene 1 without StartGame's two-second run, so the load can be
        // watched step by step.
        Game.CurrentModeSelected = GameManager.GameMode.FreeMode;
        LoadScene(1);
        Assert.Contains(Find<MainMenu>("Loading(Clone)").LoadingScreenText.text, Constants.Game_Tips);
        Assert.NotNull(Player);
        // At 0.05 s no pack is on yet; each further 0.1 s turns on the next, in the order
        // EatItems, DigItems, Den.
        Run(0.05f);
        foreach (string pack in new[] { "EatItems", "DigItems", "Den" })
        {
            GameObject packObject = Engine.Objects.First(go => go.name == pack);
            Assert.False(packObject.activeSelf);
            Run(0.1f);
            Assert.True(packObject.activeSelf);
        }
        // By the time all three packs are on, the loading screen is gone.
        Assert.Null(Find("Loading(Clone)"));
        int count = Engine.Objects.Count();
        // Showing an effect adds exactly one object to the world.
        EffectManager.instance.ShowEffect(EffectManager.EffectType.Death, Vector3.zero);
        Assert.Equal(count + 1, Engine.Objects.Count());
    }

    [Fact]
    public void FirstStartSavesTheNewPetAndTheNextStartRebuildsThePackFromTheRecords()
    {
        // Record "1" holds the new pet: Alpha plus a number from 1 to 14, its kind, sex M, the
        // start position (350, 0, 250) and an empty last field.
        StartFree();
        string record = (string)UserPrefs.PlayerRecord["1"];
        Assert.Matches(@"^Alpha([1-9]|1[0-4])\|Alpha\|M\|\(350\.0, 0\.0, 250\.0\)\|$", record);
        PlyerSaveData save = Find<PlyerSaveData>("LevelManager");
        // The first write reuses the player's record name with a new position; the count of four
        // shows it replaced record 1 rather than adding a fifth.
        save.SaveUnit(record.Split('|')[0], "Alpha", "M", new Vector3(10, 0, 20), "");
        save.SaveUnit("Rex13", "Rex", "M", new Vector3(1, 0, 2), "");
        save.SaveUnit("Luna4", "Luna", "F", new Vector3(3, 0, 4), "");
        save.SaveUnit("Rex1", "Max", "M", new Vector3(5, 0, 6), "");
        Assert.Equal(4, UserPrefs.PlayerRecord.Count);

        Restart();
        StartFree();
        // After the restart the player stands at the saved (10, 0, 20), and partners come from the
        // Rex and Luna records as a male and a female wolf; the record of kind Max makes no
        // partner.
        Assert.Equal("(10.0, 0.0, 20.0)", Player.transform.position.ToString());
        Assert.Equal(new[] { "WolfMalePartner(Clone) (1.0, 0.0, 2.0)", "WolfFemalePartner(Clone) (3.0, 0.0, 4.0)" },
            GameObject.FindGameObjectsWithTag("PlayerPartner").Select(p => p.name + " " + p.transform.position));
    }

    [Fact]
    public void AGrownCubBecomesAPartnerBesideThePlayerOnce()
    {
        // Level 6 with a cub saved is the setup under which the cub grows up on start.
        UserPrefs.CurrentLevel = 6;
        UserPrefs.hasCub = true;
        UserPrefs.Save();
        StartFree();
        // The grown cub stands at (365, 0, 235), 15 along x and -15 along z from the (350, 0, 250)
        // start.
        Assert.Equal("(365.0, 0.0, 235.0)", GameObject.FindWithTag("PlayerPartner").transform.position.ToString());
        Restart();
        // The flags read back after the restart are flipped: hasCub off and isGrownCubUp on.
        Assert.False(UserPrefs.hasCub);
        Assert.True(UserPrefs.isGrownCubUp);
    }

    [Fact]
    public void AttackButtonHitsOnceASecondUntilTheCreatureDiesOnceAndIsRemoved()
    {
        StartFree();
        Charactor cat = Find<Charactor>("StreetCat");
        Engine.Enter(Player, cat.gameObject);
        Hud.AttackButton();
        Hud.AttackButton();
        Assert.Equal(20, cat.getHealth());
        Assert.Equal(20f / 30f, Find<HealthSystem>("Bar").HealthBar.fillAmount, 3);
        // Health grows back 0.01 every half second after a hit, so a third hit leaves a little.
        Hits(2);
        Assert.InRange(cat.getHealth(), 0.03f, 0.05f);
        Hits(1);
        // The third spaced hit brings the reading to 30 and empties the health pack.
        Assert.Equal(30, cat.getHealth());
        Assert.Equal(0, cat.getHealthPack());
        Hits(4);
        Assert.True(cat.IsDeath);
        int xp = UserPrefs.CurrentLevelXP;
        // Kill XP lies between XpKillAnimal plus 24 and XpKillAnimal plus 48, that is 8 for each
        // of three to six hits on top of the kill bonus.
        Assert.InRange(xp, 8 * 3 + Constants.XpKillAnimal, 8 * 6 + Constants.XpKillAnimal);
        Assert.Equal(1, Quests.KillObjects[0].killNumberOfObject);

        // A hit on the dead cat adds less than a kill's XP and leaves the kill count at 1.
        Hits(1);
        Assert.InRange(UserPrefs.CurrentLevelXP - xp, 0, Constants.XpKillAnimal - 1);
        Assert.Equal(1, Quests.KillObjects[0].killNumberOfObject);
        // Assert.True on a Unity object is false once it is destroyed: the body is still there at
        // 6.5 s and gone by 7.1 s.
        Run(6.5f);
        Assert.True(cat);
        Run(0.6f);
        Assert.False(cat);
    }

    [Fact]
    public void PowerAttackLandsEveryHitAndItsKillRespawnsNearTheArea()
    {
        StartFree();
        Charactor chicken = Find<Charactor>("Chicken");
        Engine.Enter(Player, chicken.gameObject);
        // Six presses with no waiting kill the chicken.
        PowerAttacks();
        Assert.True(chicken.IsDeath);
        // A snapshot of the world, so the respawned chicken can be told apart from the chickens
        // already there.
        GameObject[] before = Engine.Objects.ToArray();
        Run(3.9f);
        // No new chicken exists at 3.9 s, and exactly one exists at 4.1 s.
        Assert.DoesNotContain(Engine.Objects.Except(before), go => go.name == "Chicken");
        Run(0.2f);
        GameObject fresh = Engine.Objects.Except(before).Single(go => go.name == "Chicken");
        Vector3 offset = fresh.transform.position - GameObject.Find("ChickenArea").transform.position;
        // The new chicken lies within x -20 to 19 and z -40 to 39 of ChickenArea.
        Assert.InRange(offset.x, -20, 19);
        Assert.InRange(offset.z, -40, 39);

        // Hit before it has looked up the level manager, the copy still dies.
        Engine.Enter(Player, fresh);
        PowerAttacks();
        Assert.True(fresh.GetComponent<Charactor>().IsDeath);
    }

    [Fact]
    public void ElectricAttackKillsAtOnceAndACreatureAttackHurtsThePlayer()
    {
        StartFree();
        Charactor cat = Find<Charactor>("petCat");
        Engine.Enter(Player, cat.gameObject);
        // The cat's hit takes its damge value off the player's 100 health.
        cat.Attack();
        Assert.Equal(100 - cat.damge, Player.GetComponent<Controller>().getHealth());
        // One electric attack kills outright and leaves health at 0.
        Hud.onButtonPress("ElectricAttack");
        Assert.True(cat.IsDeath);
        Assert.Equal(0, cat.getHealth());
        // The petCat quest is open but second in line: only the first kill quest counts.
        Assert.Equal(new[] { 2, 1 }, Quests.KillObjects.Select(q => q.killNumberOfObject));

        // Killing every street cat completes the first kill quest; it pays one gem and leaves only
        // the petCat quest, still holding the earlier petCat kill.
        int gems = UserCareerPrefs.Gems;
        foreach (GameObject streetCat in Engine.Objects.Where(go => go.name == "StreetCat"))
        {
            Engine.Enter(Player, streetCat);
            Hud.onButtonPress("ElectricAttack");
        }
        Assert.Equal(gems + 1, UserCareerPrefs.Gems);
        Assert.Equal("petCat 1", Quests.KillObjects.Single().KillObjectName + " " + Quests.KillObjects[0].killNumberOfObject);
    }

    [Fact]
    public void XpRaisesTheLevelAtItsThresholdCarriesTheRestAndIsSaved()
    {
        // A bare LevelManager with no scene, so only the XP logic runs.
        LevelManager levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        // One point short of the first threshold stays at level 0. The one missing point plus the
        // whole second threshold then reaches level 2 with 0 left; with thresholds 100 and 200
        // that is 99, then 201.
        levels.IncreaseInXp(Constants.LevelUpXp[0] - 1);
        Assert.Equal(0, UserPrefs.CurrentLevel);
        levels.IncreaseInXp(1 + Constants.LevelUpXp[1]);
        Restart();
        Assert.Equal(2, UserPrefs.CurrentLevel);
        Assert.Equal(0, UserPrefs.CurrentLevelXP);

        // The top level is never passed, so the per-level tables stay in range.
        int top = Constants.LevelUpXp.Length - 1;
        // Restart cleared the world, so a new LevelManager has to be made.
        UserPrefs.CurrentLevel = top;
        levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        levels.IncreaseInXp(100000);
        Assert.Equal(top, UserPrefs.CurrentLevel);
    }

    [Fact]
    public void ADefeatedPetDogJoinsThePackAsASavedPartnerOfItsSex()
    {
        StartFree();
        GameObject dog = Find("PetDog");
        // Made female so that the partner's sex can be checked after it joins.
        dog.GetComponent<Controller>().isFemale = true;
        Engine.Enter(Player, dog);
        // In reach but undefeated, the JoinClan button stays off. After defeat the dog is retagged
        // JoinClan, and the button appears only when the player enters reach again.
        Assert.False(Button("JoinClan").activeSelf);
        PowerAttacks();
        Assert.Equal("JoinClan", dog.tag);
        Engine.Exit(Player, dog);
        Engine.Enter(Player, dog);
        Assert.True(Button("JoinClan").activeSelf);

        // Record 1 is saved with the player's position at join time.
        Player.transform.position = new Vector3(5, 0, 5);
        Hud.onButtonPress("JoinClan");
        // A tenth of a second after joining, the dog is destroyed, the button is hidden and a
        // female partner exists.
        Run(0.1f);
        Assert.False(dog);
        Assert.False(Button("JoinClan").activeSelf);
        Assert.True(GameObject.FindWithTag("PlayerPartner").GetComponent<Controller>().isFemale);
        // Respawned copies keep the name: fifteen more that join are fifteen more records.
        for (int i = 0; i < 15; i++)
        {
            // Each copy has the same name, as a respawned dog would.
            GameObject copy = (GameObject)Object.Instantiate(Resources.Load("WolfPrefabsRagdoll/PetDog"));
            copy.name = "PetDog";
            copy.GetComponent<Charactor>().JoinClan();
        }
        Restart();
        // There are 17 records: the player, the first dog and fifteen copies, so the same name did
        // not overwrite. Record 2 carries PetDog followed by hex digits and dashes.
        Assert.Equal(17, UserPrefs.PlayerRecord.Count);
        Assert.Matches(@"^PetDog[0-9a-f-]+\|\w+\|F\|", (string)UserPrefs.PlayerRecord["2"]);
        Assert.Contains("|(5.0, 0.0, 5.0)|", (string)UserPrefs.PlayerRecord["1"]);
    }

    [Fact]
    public void EatingHidesTheItemReportsTheQuestOnceAndBringsItBackAfter25Seconds()
    {
        StartFree();
        // The bowl child shows whether the item is there, and the item's tag marks its state.
        GameObject meat = Find("Meat");
        GameObject bowl = meat.transform.GetChild(0).gameObject;
        Engine.Enter(Player, meat);
        Assert.True(Button("Eat").activeSelf);
        // Eating hides the button and the bowl and untags the item; the second press adds nothing,
        // so the quest count stays 1.
        Hud.onButtonPress("Eat");
        Assert.False(Button("Eat").activeSelf);
        Assert.False(bowl.activeSelf);
        Assert.Equal("Untagged", meat.tag);
        Hud.onButtonPress("Eat");
        Assert.Equal(1, Quests.EatObj[0].EatNumber);

        // The bowl is still hidden at 24.5 s and back at 25.5 s, with the tag Dead.
        Run(24.5f);
        Assert.False(bowl.activeSelf);
        Run(1f);
        Assert.True(bowl.activeSelf);
        Assert.Equal("Dead", meat.tag);
    }

    [Fact]
    public void OnlyTheFirstEatQuestCountsAndItsCompletionPaysGemsAndPrizeXp()
    {
        StartFree();
        int gems = UserCareerPrefs.Gems;
        // Here Milk counts in the second eat quest, EatObj[1].
        Eat(Find("Milk"));
        Assert.Equal(1, Quests.EatObj[1].EatNumber);
        // Eating every meat completes the meat quest at the head of the list. Milk moves first,
        // gems rise by 2, and three seconds later a popup of 15 shows, which is then all of the
        // level's XP.
        foreach (GameObject meat in Engine.Objects.Where(go => go.name == "Meat"))
        {
            Eat(meat);
        }
        Assert.Equal(gems + 2, UserCareerPrefs.Gems);
        Assert.Equal("Milk", Quests.EatObj[0].EatName);
        Run(3f);
        Assert.Equal(15, GameObject.FindWithTag("PopUp").GetComponent<PopUp>().Value);
        Assert.Equal(15, UserPrefs.CurrentLevelXP);
    }

    [Fact]
    public void DiggingShowsTheItemsIconReportsTheFindAndLeavingHidesTheButton()
    {
        StartFree();
        // FishBowl lights the dig button's Icon child, and Bag lights Icon2.
        GameObject fish = Find("FishBowl");
        GameObject bag = Find("Bag");
        GameObject dig = Button("Dig");
        Engine.Enter(Player, fish);
        Assert.True(dig.activeSelf);
        Assert.True(dig.transform.FindChild("Icon").gameObject.activeSelf);
        Assert.False(dig.transform.FindChild("Icon2").gameObject.activeSelf);
        // Digging moves Mouse to the head of the task quests; the bowl is still there at 0.9 s and
        // gone by 1.1 s.
        Hud.onButtonPress("Dig");
        Assert.Equal("Mouse", Quests.TaskObj[0].Name);
        Run(0.9f);
        Assert.True(fish);
        Run(0.2f);
        Assert.False(fish);
        // A mouse caught counts toward the task quests, now led by the mouse.
        Engine.Enter(Player, Find("Mouse"));
        Hud.onButtonPress("ElectricAttack");
        // The electric kill of the mouse empties the task list.
        Assert.Empty(Quests.TaskObj);

        Engine.Enter(Player, bag);
        Assert.False(dig.transform.FindChild("Icon").gameObject.activeSelf);
        Assert.True(dig.transform.FindChild("Icon2").gameObject.activeSelf);
        // Leaving the bag hides the button, and a Dig press after that leaves the bag in place.
        Engine.Exit(Player, bag);
        Assert.False(dig.activeSelf);
        Hud.onButtonPress("Dig");
        Run(1.1f);
        Assert.True(bag);
    }

    [Fact]
    public void LockedAttackButtonsOfferToBuyThatAttackOnePopupAtATime()
    {
        StartFree();
        // The electric request waits behind the open power popup and opens 1.1 s after that popup
        // closes, with no second press.
        Hud.OnLockButtonPress("PowerAttack");
        Hud.OnLockButtonPress("ElectricAttack");
        PopUp buy = GameObject.FindWithTag("PopUp").GetComponent<PopUp>();
        Assert.True(buy.BuyPowerAttack && !buy.BuyElectricAttack);
        Assert.Single(GameObject.FindGameObjectsWithTag("PopUp"));
        buy.onButtonPress("Close");
        Run(1.1f);
        buy = GameObject.FindWithTag("PopUp").GetComponent<PopUp>();
        Assert.True(buy.BuyElectricAttack && !buy.BuyPowerAttack);
    }

    [Fact]
    public void MapHintStartsAfter25SecondsWhileTheTutorialRunsAnd13After()
    {
        // Each pass restarts with the tutorial flag saved. After StartGame's two seconds, the map
        // animator turns on between 23.5 and 24.5 s while the tutorial runs and between 11.5 and
        // 12.5 s once it is finished.
        foreach (bool finished in new[] { false, true })
        {
            Restart();
            UserPrefs.IsTutorialFinished = finished;
            UserPrefs.Save();
            StartFree();
            Animator hint = Find<Animator>("MapButton");
            Run(finished ? 11.5f : 23.5f);
            Assert.False(hint.enabled);
            Run(1f);
            Assert.True(hint.enabled);
        }
    }
}
