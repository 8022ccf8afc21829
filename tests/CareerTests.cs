/*
 * Career-mode play tests drive a level through a player's own entry points: they start a level,
 * close its briefing, walk the player into item triggers and press HUD buttons. They then check
 * the level manager's counts, the saved career progress and which screens are shown. PlayTest's
 * helpers build on inherited scene, lookup and clock calls, and Run advances simulated time so
 * frame-driven steps finish before each assert.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;
using Mode = GameManager.GameMode;

/// <summary>Helpers of the career and screen tests: play through the HUD and the pause menu.</summary>
public abstract class PlayTest : GameTest
{
    /// <summary>
    /// The name must match exactly, so spawned copies are found only under their "(Clone)" name,
    /// and inactive objects are skipped; the tests index into the result in Engine.Objects order.
    /// </summary>
    protected static GameObject[] All(string name)
    {
        return Engine.Objects.Where(go => go.activeInHierarchy && go.name == name).ToArray();
    }

    /// <summary>A career level started, its briefing closed.</summary>
    protected static LevelSystemManager Career(int level)
    {
        StartGame(Mode.CareerMode, level);
        Find<MissionBriefing>("MissionBriefing").onButtonPress("Ok");
        Run(0.1f);
        return Find<LevelSystemManager>("LevelManager");
    }

    /// <summary>The player walks up to the item and presses the HUD button ("Eat", "Dig").</summary>
    protected static void Use(GameObject item, string button)
    {
        // The player is placed in the item's trigger first, because the HUD press is expected to
        // act on the item being touched.
        Engine.Enter(Player, item);
        Find<ControllerUi>("InGameHud").onButtonPress(button);
    }

    /// <summary>Two deadly hits, a second apart: the spare life, then death.</summary>
    protected static void Kill(GameObject creature)
    {
        Charactor charactor = creature.GetComponent<Charactor>();
        charactor.gethit(999f);
        Run(1.1f);
        charactor.gethit(999f);
    }

    /// <summary>The HUD's pause button: the menu activated and started.</summary>
    protected static MainMenu OpenPause()
    {
        // PauseMenu starts inactive, so it is searched for among all objects rather than with All.
        // Start is then called by hand after activation.
        MainMenu pause = Engine.Objects.First(go => go.name == "PauseMenu").GetComponent<MainMenu>();
        pause.gameObject.SetActive(true);
        pause.Start();
        Run(0.1f);
        return pause;
    }

    /// <summary>The blips that the open map plotted, the player's left out.</summary>
    protected static Transform[] Blips(LevelMap map)
    {
        Transform parent = map.MapParentReferance.transform;
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(t => t != map.PlayerBlip).ToArray();
    }
}

public class CareerTests : PlayTest
{
    [Fact]
    public void LevelStartsWithTheChosenPetAndTypesItsGoal()
    {
        UserCareerPrefs.SelectedPlayerID = 1;
        UserCareerPrefs.Save();
        Game.CurrentModeSelected = Mode.CareerMode;
        LoadScene(1);
        Run(0.8f);
        MissionBriefing briefing = Find<MissionBriefing>("MissionBriefing");
        string goal = "Find 1 Pack of Fish in the City";
        // At 0.8 s the briefing is still being typed: the text is a nonempty proper prefix of the
        // goal, and the HUD stays hidden until Ok is pressed.
        Assert.InRange(briefing.BriefingText.text.Length, 1, goal.Length - 1);
        Assert.StartsWith(briefing.BriefingText.text, goal);
        Assert.Null(Find("InGameHud"));
        Run(2f);
        Assert.Equal(goal, briefing.BriefingText.text);

        LevelSystemManager level = Find<LevelSystemManager>("LevelManager");
        // The manager agrees with the briefing: an EatFish level with fishCount and TargetCount
        // both 1.
        Assert.Equal((LevelSystemManager.LevelType.EatFish, 1, 1), (level.CurrentLevelType, level.fishCount, level.TargetCount));
        Assert.Equal("Max", Player.name);
        Assert.Equal(Find("PlayerStart").transform.position, Player.transform.position);
        Assert.Same(Player.transform.FindChild("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);

        briefing.onButtonPress("Ok");
        Run(0.1f);
        Assert.Null(Find("MissionBriefing"));
        Assert.NotNull(Find("InGameHud"));
    }

    [Fact]
    public void OnlyTheLevelsTargetsCountAndTheMapMarksOnlyThem()
    {
        LevelSystemManager level = Career(13);
        // Level 13 needs one milk and one mouse, yet the scene holds two of each. The map plots
        // all four, each at x scale 0.8.
        Assert.Equal((LevelSystemManager.LevelType.chaseMouseAndDrinkMilk, 1, 1), (level.CurrentLevelType, level.milkCount, level.mouseCount));
        MainMenu pause = OpenPause();
        pause.OnButtonPress("Map");
        Run(0.1f);
        Transform[] blips = Blips(pause.Map.GetComponent<LevelMap>());
        // Names lose "(Clone)" and are sorted, so spawn order does not matter.
        Assert.Equal(new[] { "MilkBlip", "MilkBlip", "MouseBlip", "MouseBlip" }, blips.Select(b => b.name.Replace("(Clone)", "")).OrderBy(n => n));
        Assert.All(blips, b => Assert.Equal(0.8f, b.localScale.x));
        pause.ExitMenu();

        // None of these is a target here: other foods, the fish bowl and the street cat must leave
        // the counts untouched.
        foreach (string food in new[] { "Water", "Meat", "Food" }) Use(All(food)[0], "Eat");
        Use(All("FishBowl")[0], "Dig");
        Kill(All("StreetCat")[0]);
        Use(All("Milk")[0], "Eat");
        Use(All("Milk")[1], "Eat");
        // milkCount went from 1 to 0 on the first milk and stayed at 0 on the second. mouseCount
        // is still 1, so the level is not done and the saved level stays 0.
        Assert.Equal((0, 1), (level.milkCount, level.mouseCount));
        Assert.Null(Find("LevelComplete"));
        Assert.Equal(0, UserCareerPrefs.CurrentGameLevel);

        // Two mice from a mouseCount of 1 end at 0 and complete the level.
        Kill(All("Mouse")[0]);
        Kill(All("Mouse")[1]);
        Assert.Equal(0, level.mouseCount);
        Assert.NotNull(Find("LevelComplete"));
    }

    [Fact]
    public void BagLevelIsDoneWhenItsTargetCountIsDown()
    {
        LevelSystemManager level = Career(12);
        // Only bags count: after the fish bowl and one bag TargetCount is 1, and the second bag
        // completes the level.
        Use(All("FishBowl")[0], "Dig");
        Use(All("Bag")[0], "Dig");
        Assert.Equal(1, level.TargetCount);
        Assert.Null(Find("LevelComplete"));
        Use(All("Bag")[1], "Dig");
        Assert.NotNull(Find("LevelComplete"));
    }

    [Fact]
    public void FinishedLevelUnlocksTheNextRewardsAndSaves()
    {
        Career(0);
        Use(All("FishBowl")[0], "Dig");
        // Finishing level 0 saves 1 as the current level and adds LevelCompleteGems to StartGems,
        // while the popup shows only the reward.
        Assert.Equal(1, UserCareerPrefs.CurrentGameLevel);
        Assert.Equal(Constants.StartGems + Constants.LevelCompleteGems, UserCareerPrefs.Gems);
        Assert.Equal(Constants.LevelCompleteGems, Find<PopUp>("LevelComplete").Value);
        // After Restart the same values are read back, so they were saved and not merely held in
        // memory.
        Restart();
        Assert.Equal((1, Constants.StartGems + Constants.LevelCompleteGems), (UserCareerPrefs.CurrentGameLevel, UserCareerPrefs.Gems));
    }

    [Fact]
    public void ReplayedLevelPaysOnceAndNeverLowersTheSavedLevel()
    {
        UserCareerPrefs.CurrentGameLevel = 5;
        UserCareerPrefs.Save();
        Career(0);
        Use(All("FishBowl")[0], "Dig");
        // A second bowl after completion must not pay again or spawn another popup, and the saved
        // level 5 is not lowered to 1.
        Use(All("FishBowl")[1], "Dig");
        Assert.Equal(5, UserCareerPrefs.CurrentGameLevel);
        Assert.Equal(Constants.StartGems + Constants.LevelCompleteGems, UserCareerPrefs.Gems);
        Assert.Single(All("LevelComplete(Clone)"));
    }

    [Fact]
    public void DigTargetShowsTheGrabCallOutOnLevelZeroAndLeavingItEndsTheTutorial()
    {
        Career(0);
        Assert.NotNull(Find("StartCallOut"));
        GameObject bowl = All("FishBowl")[0];
        Engine.Enter(Player, bowl);
        Assert.NotNull(Find("GrabCallOut"));
        Assert.Null(Find("StartCallOut"));
        Engine.Exit(Player, bowl);
        Assert.Null(Find("GrabCallOut"));
        // Once restarted, level 0 no longer shows the start call-out, so leaving the grab trigger
        // ended the tutorial in saved state.
        Restart();
        Career(0);
        Assert.Null(Find("StartCallOut"));
    }

    [Fact]
    public void LastLevelDoneUnlocksNothingBeyondIt()
    {
        LevelSystemManager level = Career(23);
        // Level 23 is the last: two street cats and two meat complete it, and CurrentGameLevel
        // stays 23 instead of moving to 24.
        Assert.Equal((2, 2), (level.streetCatCount, level.meatCount));
        Kill(All("StreetCat")[0]);
        Kill(All("StreetCat")[1]);
        Use(All("Meat")[0], "Eat");
        Use(All("Meat")[1], "Eat");
        Assert.NotNull(Find("LevelComplete"));
        Assert.Equal(23, UserCareerPrefs.CurrentGameLevel);
    }
}
