/*
 * Builds the game's prefabs and both scenes from code and registers each under the Resources path
 * or scene index that the scripts load, so Register must run before any load. Prefabs are
 * registered as builder methods. The pet and creature loops each capture their own loop variable,
 * so every path builds its own animal. Scene 1 instantiates its creatures through those same
 * prefab paths. It then builds the LevelManager, loading packs, HUD and pause menu, filling the
 * fields, tags and names that GameManager, Controller and the menus read. Small helpers make
 * named, tagged, parented or inactive objects, text labels and UI rects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using UnityStandardAssets.Utility;

/// <summary>
/// The project's prefabs, under the paths that the scripts load, and its two scenes: 0 the main
/// menu, 1 the game. Each holds just the objects, components, tags and names that the scripts look
/// up or bind; there is no art.
/// </summary>
public static class GameAssets
{
    /// <summary>
    /// Each name is also the prefab's path under WolfPrefabsRagdoll and, with "Area", its walk
    /// area; area i is placed at x = 50 + 80i, so Squirrel (5) stands at x 450.
    /// </summary>
    static readonly string[] Creatures = { "StreetCat", "Mouse", "Rabbit", "kittenCat", "petCat", "Squirrel", "Chicken", "PetDog" };
    /// <summary>
    /// The index picks the one EatObject flag that is set (0 Milk, 1 Meat, 2 Food, 3 water) and the
    /// item's x = 100 + 100i.
    /// </summary>
    static readonly string[] Foods = { "Milk", "Meat", "Food", "Water" };

    public static void Register()
    {
        Engine.RegisterPrefab("UI/Main Menu", MainMenuScreen);
        Engine.RegisterPrefab("UI/ModeSelection", () => Menu("ModeSelection").gameObject);
        Engine.RegisterPrefab("UI/LevelSelection", LevelSelection);
        Engine.RegisterPrefab("UI/PlayerSelection", PlayerSelection);
        Engine.RegisterPrefab("UI/Loading", LoadingScreen);
        Engine.RegisterPrefab("UI/MissionBriefing", MissionBriefingScreen);
        // The Buy and LevelUnlock windows carry their price as PopUp.Value, taken from Constants'
        // SpecialAttackPrice and LevelUnlockPrice.
        Engine.RegisterPrefab("UI/Buy", () => Window(Constants.SpecialAttackPrice));
        Engine.RegisterPrefab("UI/LevelUnlock", () => Window(Constants.LevelUnlockPrice));
        foreach (string popUp in new[] { "Quest Complete", "Settings", "ShortOfCoins", "Unlocked Successfully", "LevelComplete" })
        {
            // The other pop-ups get value 0; every window, whatever its path, is named and tagged
            // PopUp.
            Engine.RegisterPrefab("UI/" + popUp, () => Window(0));
        }
        Engine.RegisterPrefab("UIPrefabs/EnemyHealthBar", EnemyHealthBar);
        foreach (string pet in new[] { "Player_Dalmation_Dog", "Player_German_Dog", "Player_Sheep_Dog" })
        {
            // A foreach variable is fresh on each pass in C#, so each lambda builds the pet of its
            // own path.
            Engine.RegisterPrefab("Prefabs/" + pet, () => Pet(pet));
        }
        foreach (string creature in Creatures)
        {
            Engine.RegisterPrefab("WolfPrefabsRagdoll/" + creature, () => Creature(creature));
        }
        Engine.RegisterPrefab("WolfPrefabsRagdoll/WolfMalePartner", () => Partner(false));
        Engine.RegisterPrefab("WolfPrefabsRagdoll/WolfFemalePartner", () => Partner(true));
        Engine.RegisterScene(0, MenuScene);
        Engine.RegisterScene(1, GameScene);
    }

    /// <summary>
    /// Components are added as the object is made, and the active flag is set last; a null parent
    /// leaves the node at the root.
    /// </summary>
    static GameObject Node(string name, GameObject parent = null, bool active = true, params System.Type[] components)
    {
        GameObject node = new GameObject(name, components);
        if (parent)
        {
            node.transform.SetParent(parent.transform);
        }
        node.SetActive(active);
        return node;
    }

    static GameObject Node(string name, string tag)
    {
        GameObject node = Node(name);
        node.tag = tag;
        return node;
    }

    static Text Label(string name, GameObject parent)
    {
        return Node(name, parent).AddComponent<Text>();
    }

    static RectTransform Blip(string name, GameObject parent)
    {
        // Passing RectTransform at creation replaces the plain Transform, which makes this cast
        // hold.
        return (RectTransform)Node(name, parent, true, typeof(RectTransform)).transform;
    }

    /// <summary>
    /// Every menu screen is tagged InGameHud, as MainMenu.Update reads that tag on Escape.
    /// </summary>
    static MainMenu Menu(string name)
    {
        return Node(name, "InGameHud").AddComponent<MainMenu>();
    }

    /// <summary>
    /// Tab buttons "&lt;name&gt;Tab", with the sprites "&lt;name&gt;TabOff" and "&lt;name&gt;TabOn".
    /// </summary>
    static Button[] Tabs(GameObject parent, string[] names, out Sprite[] unselected, out Sprite[] selected)
    {
        // The three arrays are parallel, with index i of each being one tab: "Map" gives MapTab
        // with MapTabOff and MapTabOn. The sprites are bare and hold only names.
        unselected = names.Select(name => new Sprite { name = name + "TabOff" }).ToArray();
        selected = names.Select(name => new Sprite { name = name + "TabOn" }).ToArray();
        return names.Select(name =>
        {
            GameObject tab = Node(name + "Tab", parent);
            tab.AddComponent<Image>();
            return tab.AddComponent<Button>();
        }).ToArray();
    }

    static GameObject MainMenuScreen()
    {
        MainMenu menu = Menu("Main Menu");
        menu.isMainMenu = true;
        menu.Cash = Label("Cash", menu.gameObject);
        return menu.gameObject;
    }

    static GameObject LevelSelection()
    {
        MainMenu menu = Menu("LevelSelection");
        LoadLevelManager levels = menu.gameObject.AddComponent<LoadLevelManager>();
        GameObject scroll = Node("SCORLLRECT", menu.gameObject);
        levels.VerticalScrollRect = scroll.AddComponent<ScrollRect>();
        // Level buttons "1" to "24" go 100 units left per index, so level 24 sits at x -2300, the
        // LastPosition set here.
        levels.LastPosition = 2300f;
        levels.LevelsArray = new RectTransform[24];
        levels.glowArray = new Transform[24];
        for (int i = 0; i < 24; i++)
        {
            levels.LevelsArray[i] = Blip((i + 1).ToString(), scroll);
            levels.LevelsArray[i].localPosition = new Vector3(-100f * i, 0f, 0f);
            // Each level gets a Lock child left active and a Glow child made inactive.
            Node("Lock", levels.LevelsArray[i].gameObject);
            levels.glowArray[i] = Node("Glow", levels.LevelsArray[i].gameObject, false).transform;
        }
        return menu.gameObject;
    }

    static GameObject PlayerSelection()
    {
        // The cards sit on a child of their own: their OnButtonPress is not the menu's.
        GameObject screen = Menu("PlayerSelection").gameObject;
        GameObject cardsNode = Node("Cards", screen);
        PlayerSelctionSystem cards = cardsNode.AddComponent<PlayerSelctionSystem>();
        cards.CurrencyText = Label("Gems", cardsNode);
        cards.Card1 = Card("Card1", cardsNode);
        cards.Card2 = Card("Card2", cardsNode);
        cards.Card3 = Card("Card3", cardsNode);
        ModeSelectionManager modes = screen.AddComponent<ModeSelectionManager>();
        // All four mode nodes start inactive under the screen, beside the cards.
        modes.CareerMode = Node("CareerMode", screen, false);
        modes.CareerModeUI = Node("CareerModeUI", screen, false);
        modes.FreeMode = Node("FreeMode", screen, false);
        modes.FreeModeUI = Node("FreeModeUI", screen, false);
        return screen;
    }

    static GameObject Card(string name, GameObject parent)
    {
        GameObject card = Node(name, parent);
        Node("UnlockWithGems", card);
        Node("UnlockWithVideo", card);
        // A card starts with both unlock buttons shown and Play hidden.
        Node("Play", card, false);
        return card;
    }

    static GameObject LoadingScreen()
    {
        MainMenu loading = Menu("Loading");
        // Like the main menu, this screen differs from the other MainMenu screens only by a flag
        // and a label.
        loading.isLoadingScreen = true;
        loading.LoadingScreenText = Label("Tip", loading.gameObject);
        return loading.gameObject;
    }

    static GameObject MissionBriefingScreen()
    {
        GameObject screen = Node("MissionBriefing");
        screen.AddComponent<MissionBriefing>().BriefingText = Label("BriefingText", screen);
        return screen;
    }

    static GameObject Window(int value)
    {
        GameObject window = Node("PopUp", "PopUp");
        PopUp popUp = window.AddComponent<PopUp>();
        popUp.Value = value;
        popUp.ValueText = Label("Value", window);
        return window;
    }

    static GameObject EnemyHealthBar()
    {
        GameObject bar = Node("EnemyHealthBar");
        GameObject fill = Node("Bar", bar);
        // HealthSystem sits on the Bar child with the Image it fills, and the lives label is Bar's
        // child.
        HealthSystem health = fill.AddComponent<HealthSystem>();
        health.HealthBar = fill.AddComponent<Image>();
        health.HealthPackText = Label("Lives", fill);
        return bar;
    }

    static GameObject Body(string name, string tag)
    {
        GameObject body = Node(name, tag);
        // These are the body components that every pet, creature and partner shares; only the name
        // and tag differ.
        body.AddComponent<Animator>();
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<CapsuleCollider>();
        body.AddComponent<Rigidbody>();
        return body;
    }

    static GameObject Pet(string name)
    {
        // Pets are tagged Player, the tag GameManager.LoadDataAfterUserPrefLoad finds. Controller
        // comes after Body's Animator, which its Awake reads, and PlayerCollisionSystem is what
        // Controller's button handlers query.
        GameObject pet = Body(name, "Player");
        pet.AddComponent<Controller>();
        pet.AddComponent<PlayerCollisionSystem>();
        Node("FollowTarget", pet);
        Node("ColorCamera", pet, false);
        return pet;
    }

    /// <summary>
    /// A creature that roams its "&lt;name&gt;Area"; the PetDog also carries a Controller, so once
    /// defeated it can join the pack.
    /// </summary>
    static GameObject Creature(string name)
    {
        GameObject creature = Body(name, "Untagged");
        creature.AddComponent<BehaviorTree>();
        creature.GetComponent<CapsuleCollider>().enabled = false;
        Charactor charactor = creature.AddComponent<Charactor>();
        charactor.Health = 30;
        charactor.HealthPack = 1;
        charactor.damge = 5;
        charactor.speed = 2;
        // For "Mouse" this gives "MouseArea", an area the game scene creates.
        charactor.WalkAreaName = name + "Area";
        if (name == "PetDog")
        {
            creature.AddComponent<Controller>();
            // The second BehaviorTree goes on a child, apart from the root's, and is held as
            // EnemeyAI.
            charactor.EnemeyAI = Node("EnemyAI", creature).AddComponent<BehaviorTree>();
        }
        return creature;
    }

    static GameObject Partner(bool female)
    {
        GameObject partner = Body(female ? "WolfFemalePartner" : "WolfMalePartner", "PlayerPartner");
        partner.AddComponent<Controller>().isFemale = female;
        return partner;
    }

    static GameObject MainCamera()
    {
        // The MainCamera tag is what Unity's Camera.main looks up.
        GameObject camera = Node("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static void MenuScene()
    {
        MainCamera();
        // The copy is renamed from "Main Menu(Clone)" to the prefab's name.
        Object.Instantiate(Resources.Load("UI/Main Menu")).name = "Main Menu";
    }

    /// <summary>
    /// The city is 700 by 500 units from the Terrain's corner, as LevelMap draws it.
    /// </summary>
    static void GameScene()
    {
        MainCamera().AddComponent<SmoothFollow>();
        GameObject terrain = Node("Terrain");
        GameObject start = Node("PlayerStart");
        // The player start is the city's centre, half of 700 by 500.
        start.transform.position = new Vector3(350f, 0f, 250f);
        // Cub Area sits 10 units short of the start on both x and z.
        Node("Cub Area").transform.position = new Vector3(340f, 0f, 240f);

        // Two of each creature, item and dig target, so that a career goal of two can be met.
        GameObject animals = Node("AllAnimals", null, false);
        // AllAnimals is built inactive, so every creature parented to it stays inactive in the
        // hierarchy until it is switched on.
        for (int i = 0; i < Creatures.Length; i++)
        {
            GameObject area = Node(Creatures[i] + "Area");
            area.transform.position = new Vector3(50f + 80f * i, 0f, 100f);
            Node("Point", area).transform.localPosition = new Vector3(10f, 0f, 10f);
            for (int n = 0; n < 2; n++)
            {
                // For Mouse (1), the area is at x 130 and its two creatures at x 130 and 135; each
                // is renamed to drop "(Clone)" and moved under AllAnimals.
                Object creature = Object.Instantiate(Resources.Load("WolfPrefabsRagdoll/" + Creatures[i]), area.transform.position + new Vector3(5f * n, 0f, 0f), Quaternion.identity);
                creature.name = Creatures[i];
                ((GameObject)creature).transform.SetParent(animals.transform);
            }
        }
        // EatItems and DigItems start inactive and become Loading's first two packs.
        GameObject eatItems = Node("EatItems", null, false);
        GameObject digItems = Node("DigItems", null, false);
        for (int n = 0; n < 2; n++)
        {
            for (int i = 0; i < Foods.Length; i++)
            {
                GameObject item = Node(Foods[i], eatItems);
                item.tag = "Dead";
                // Water (3) in the second round (n 1) lands at (400, 0, 350).
                item.transform.position = new Vector3(100f + 100f * i, 0f, 300f + 50f * n);
                item.AddComponent<CapsuleCollider>();
                Node("Bowl", item);
                EatObject food = item.AddComponent<EatObject>();
                food.Milk = i == 0;
                food.Meat = i == 1;
                food.Food = i == 2;
                food.water = i == 3;
            }
            foreach (string target in new[] { "FishBowl", "Bag" })
            {
                GameObject dig = Node(target, digItems);
                // FishBowls stand at x 500 and Bags at 600, at z 400 and 450.
                dig.transform.position = new Vector3(target == "Bag" ? 600f : 500f, 0f, 400f + 50f * n);
                dig.AddComponent<CapsuleCollider>();
                FindObject find = dig.AddComponent<FindObject>();
                find.Fish = target == "FishBowl";
                find.Bag = target == "Bag";
            }
        }
        // The inactive Den becomes Loading's third pack.
        GameObject den = Node("Den", null, false);
        den.AddComponent<DenScript>();

        // Controller.SaveData finds this object by the LevelManager tag and takes its
        // PlyerSaveData.
        GameObject manager = Node("LevelManager", "LevelManager");
        PlyerSaveData saveData = manager.AddComponent<PlyerSaveData>();
        saveData.PlayerStartPosition = start.transform;
        saveData.AllAnimals = animals;
        manager.AddComponent<LevelSystemManager>();
        manager.AddComponent<LevelManager>();
        QuestManager quests = manager.AddComponent<QuestManager>();
        Loading loading = Node("Loading").AddComponent<Loading>();
        loading.PackOne = new[] { eatItems };
        loading.PackTwo = new[] { digItems };
        loading.PackThree = new[] { den };
        // Tagged EffectManager; its Awake sets EffectManager.instance.
        Node("EffectManager", "EffectManager").AddComponent<EffectManager>();
        GameObject overlay = Node("TutorialOverlay");
        GameObject grab = Node("GrabCallOut", overlay, false);
        TutorialManager tutorial = Node("TutorialManager", "TutorialManager").AddComponent<TutorialManager>();
        // The array lists StartCallOut before GrabCallOut, though GrabCallOut was made first; both
        // start hidden.
        tutorial.CallOuts = new[] { Node("StartCallOut", overlay, false), grab };

        GameObject canvas = Node("Canvas");
        GameObject hud = Node("InGameHud", canvas);
        // The HUD is a child of the canvas, so it is tagged here rather than through the tag
        // overload, which makes root nodes.
        hud.tag = "InGameHud";
        UIReferenceManager ui = canvas.AddComponent<UIReferenceManager>();
        ui.Hud = hud;
        string[] shown = { "Attack", "PowerAttackLock", "ElectricAttackLock", "MapButton", "CareerMapButton", "QuestButton", "PauseButton" };
        string[] hidden = { "Eat", "Dig", "JoinClan", "PowerAttack", "ElectricAttack", "MapButtonGlow", "CareerMapButtonGlow" };
        // The shown buttons come first and start active, and the hidden ones follow inactive.
        // GameManager asks ui for PowerAttack, ElectricAttack and their Lock buttons by these
        // names.
        ui.Buttons = shown.Select(name => Node(name, hud)).Concat(hidden.Select(name => Node(name, hud, false))).ToArray();
        // Icon and Icon2 go under the Dig button, which is fetched through ui once Buttons is set.
        Node("Icon", ui.GetButtonReferance("Dig"));
        Node("Icon2", ui.GetButtonReferance("Dig"));
        ControllerUi controls = hud.AddComponent<ControllerUi>();
        controls.fMode_mapBtn = ui.GetButtonReferance("MapButton");
        controls.fMode_mapCBtn = ui.GetButtonReferance("MapButtonGlow");
        controls.cMode_mapBtn = ui.GetButtonReferance("CareerMapButton");
        controls.cMode_mapCBtn = ui.GetButtonReferance("CareerMapButtonGlow");
        // Both map buttons get an Animator; their glow buttons do not.
        controls.fMode_mapBtn.AddComponent<Animator>();
        controls.cMode_mapBtn.AddComponent<Animator>();
        quests.QuestButton = ui.GetButtonReferance("QuestButton");
        GameObject questStats = Node("QuestStats", hud);
        questStats.AddComponent<QuestStats>().QuestText = Label("QuestText", questStats);

        MainMenu pause = Menu("PauseMenu");
        // Menu makes a root node, so the pause menu is moved under the canvas and then hidden.
        pause.transform.SetParent(canvas.transform);
        pause.gameObject.SetActive(false);
        GameObject menu = pause.gameObject;
        // Seven tabs, with the sprite arrays filled straight into the menu's UnSelected and
        // Selected fields.
        pause.MenuButtons = Tabs(menu, new[] { "Evolve", "Map", "Settings", "Customization", "Info", "Pride", "Store" }, out pause.UnSelected, out pause.Selected);
        pause.CurrentLevelText = Label("LevelText", menu);
        pause.Evolove = EvolvePanel(menu);
        pause.Map = MapPanel(menu, terrain);
        pause.Info = InfoPanel(menu);
        // Every pause panel, whether built here or by a helper, starts inactive.
        pause.Setting = Node("Settings", menu, false);
        pause.Customization = Node("Customization", menu, false);
        pause.Pride = Node("Pride", menu, false);
        pause.Store = Node("Store", menu, false);
    }

    static GameObject EvolvePanel(GameObject parent)
    {
        GameObject panel = Node("Evolve", parent, false);
        Evolve evolve = panel.AddComponent<Evolve>();
        evolve.EvolveText = Label("EvolveText", panel);
        evolve.EvolveValue = Label("EvolveValue", panel);
        evolve.AgilityVolume = Volume("Agility", panel);
        evolve.DexterityVolume = Volume("Dexterity", panel);
        // Each stat bar is a VolumeSetting with Points and Cost labels.
        evolve.VitalityVolume = Volume("Vitality", panel);
        return panel;
    }

    static VolumeSetting Volume(string name, GameObject parent)
    {
        GameObject bar = Node(name, parent);
        VolumeSetting volume = bar.AddComponent<VolumeSetting>();
        volume.PointText = Label("Points", bar);
        volume.CostText = Label("Cost", bar);
        return volume;
    }

    /// <summary>
    /// The map image is 1400 by 1000 inside a scroll view; the blip templates sit beside it.
    /// </summary>
    static GameObject MapPanel(GameObject parent, GameObject terrain)
    {
        GameObject panel = Node("Map", parent, false);
        LevelMap map = panel.AddComponent<LevelMap>();
        map.TerrainObject = terrain.transform;
        GameObject scroll = Node("MapScroll", panel);
        scroll.AddComponent<ScrollRect>();
        map.Map = Blip("MapImage", scroll);
        // At 1400 by 1000, the map is twice the 700 by 500 city on each axis.
        map.Map.sizeDelta = new Vector2(1400f, 1000f);
        map.MapParentReferance = map.Map.gameObject;
        // The player blip and its Arrow child sit on the map image itself.
        map.PlayerBlip = Blip("PlayerBlip", map.MapParentReferance);
        Blip("Arrow", map.PlayerBlip.gameObject);
        // The other blips are templates under Blips, beside the scroll view rather than on the
        // map.
        GameObject blips = Node("Blips", panel);
        map.waterblip = Blip("WaterBlip", blips);
        map.MilkBlip = Blip("MilkBlip", blips);
        map.MeatBlip = Blip("MeatBlip", blips);
        map.FoodBlip = Blip("FoodBlip", blips);
        map.FishBlip = Blip("FishBlip", blips);
        map.MouseBlip = Blip("MouseBlip", blips);
        map.RabbitBlip = Blip("RabbitBlip", blips);
        map.ChickenBlip = Blip("ChickenBlip", blips);
        map.SquirrelBlip = Blip("SquirrelBlip", blips);
        map.kittenBlip = Blip("kittenBlip", blips);
        map.StreetCatBlip = Blip("StreetCatBlip", blips);
        map.petCatBlip = Blip("petCatBlip", blips);
        return panel;
    }

    static GameObject InfoPanel(GameObject parent)
    {
        GameObject panel = Node("Info", parent, false);
        InfoMenu info = panel.AddComponent<InfoMenu>();
        // The info panel has five tabs, built like the pause menu's, and its panels start
        // inactive.
        info.MenuButtons = Tabs(panel, new[] { "General", "Controls", "Upgrades", "Bonding", "Breeding" }, out info.UnSelected, out info.Selected);
        info.General = Node("General", panel, false);
        info.Controls = Node("Controls", panel, false);
        info.Upgrades = Node("Upgrades", panel, false);
        info.Bonding = Node("Bonding", panel, false);
        info.Breeding = Node("Breeding", panel, false);
        return panel;
    }
}
