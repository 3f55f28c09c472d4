/*
 * Registers the Title, Lobby and LanguageReset scene builders and the lobby prefabs with the
 * Engine. Each scene is built by creating root objects, attaching the game's components and
 * filling their inspector fields in code. The path helpers at the top address children from a root
 * by slash-separated paths and are shared with LobbyPrefabs. BuildTitle creates VerifyManager with
 * every list and array presized, along with the other service objects. BuildLobby creates the
 * manager and UI objects, wires the screen managers to each other and hides every screen except
 * the main panel. Counts set here (characters 10/10/4, five team slots, nine stage lists) recur
 * across the builders and must agree.
 */
using System.Collections.Generic;
using UnityEngine;

// Builders for the "Title", "Lobby" and "LanguageReset" scenes: what the Unity scenes would hold.
// That is the game's components on their objects, inspector references, list and array sizes, and
// the button handlers the code leaves to the inspector. Objects made here are placeholders, so the
// children and NGUI/engine components the code looks up by path appear on demand; only objects that
// must exist, be inactive or carry a game component beforehand are made explicitly.
public static class LobbyScenes
{
    public static void Register()
    {
        Engine.RegisterScene("Title", BuildTitle);
        Engine.RegisterScene("Lobby", BuildLobby);
        Engine.RegisterScene("LanguageReset", BuildLanguageReset);
        // The prefabs register through this same call, so loading any lobby prefab by path works
        // only after Register has run.
        LobbyPrefabs.Register();
    }

    // ---- helpers (paths are relative to root; "" is the root itself) ----
    internal static GameObject At(GameObject root, string path)
    {
        // An empty path returns root; otherwise FindChild resolves the whole slash path at once,
        // e.g. "CenterAnchor/Panel" below root.
        return path.Length == 0 ? root : root.transform.FindChild(path).gameObject;
    }

    internal static T Get<T>(GameObject root, string path) where T : Component
    {
        return At(root, path).GetComponent<T>();
    }

    internal static T Add<T>(GameObject root, string path) where T : Component
    {
        // AddComponent adds a new component on every call, so calling Add twice on one path gives
        // two components.
        return At(root, path).AddComponent<T>();
    }

    internal static GameObject Off(GameObject root, string path)
    {
        // Returns the hidden object so that a field can be filled and the object hidden in one
        // call. The builders still look up children of objects hidden this way, as BuildSetting
        // does with ConfirmWindow.
        GameObject go = At(root, path);
        go.SetActive(false);
        return go;
    }

    internal static UIButton Bind(GameObject root, string path, EventDelegate.Callback handler)
    {
        UIButton button = Get<UIButton>(root, path);
        // The collider is only looked up; the result is dropped.
        Get<BoxCollider>(root, path);
        // Appends to onClick, so binding the same path twice runs both handlers.
        button.onClick.Add(new EventDelegate(handler));
        return button;
    }

    // One slide tween that stays put (from = to = origin), enough for the code that plays them.
    internal static TweenPosition[] Tween(GameObject root, string path)
    {
        TweenPosition tween = Add<TweenPosition>(root, path);
        tween.from = Vector3.zero;
        tween.to = Vector3.zero;
        tween.duration = 0.5f;
        // Disabled so the tween does not play when created; it moves only when the game code
        // starts it.
        tween.enabled = false;
        // Returned as a one-entry array because the manager fields hold arrays.
        return new TweenPosition[] { tween };
    }

    internal static GameObject Prefab(string path)
    {
        // Resources.Load returns null when nothing is at the path, and the as-cast yields null for
        // an asset that is not a GameObject.
        return Resources.Load(path) as GameObject;
    }

    // Set by the host's --debug option: the title scene is built as a debug build's.
    public static bool DebugBuild;

    // ---- Title: the persistent objects and the title screen ----
    static void BuildTitle()
    {
        // The game's own SingletonDontDestroy services first, so their Awake runs before any
        // Instance lookup could find them unawakened.
        new GameObject("Util").AddComponent<Util>();
        new GameObject("Language").AddComponent<Language>();
        new GameObject("DataTableManager").AddComponent<DataTableManager>();
        new GameObject("GoogleConnet").AddComponent<GoogleConnet>();

        // Every collection on VerifyManager is allocated here, so code reading it finds sized
        // arrays and empty lists rather than null.
        VerifyManager vm = new GameObject("VerifyManager").AddComponent<VerifyManager>();
        // Two teams of five blank members, one member per team slot built in BuildCharacterBatch.
        vm._takeCharacter = Team();
        vm._takeCharacter2 = Team();
        // Ten common, ten rare and four legend entries. CharacterTexture and the test panel use
        // the same 10/10/4 counts.
        vm._commonCharacter = Characters(10);
        vm._rareCharacter = Characters(10);
        vm._legendCharacter = Characters(4);
        vm._star = new int[90];
        vm._stageClearCouponCheck = new bool[9];
        vm._characterUnlock = new bool[4];
        vm._itemStorage = new List<VerifyManager.Storage>();
        vm._commonStorage = new List<VerifyManager.Storage>();
        vm._rareStorage = new List<VerifyManager.Storage>();
        vm._legendStorage = new List<VerifyManager.Storage>();
        // Eight flag arrays of five entries each, all false. Five is also the size of each archive
        // item's _count array.
        vm._zombieKillCheck = new bool[5];
        vm._colleagueCheck = new bool[5];
        vm._starCheck = new bool[5];
        vm._stageCheck = new bool[5];
        vm._levelUpCheck = new bool[5];
        vm._pickUpCheck = new bool[5];
        vm._bossAttackCheck = new bool[5];
        vm._aboriginalRescueCheck = new bool[5];
        vm._googleProductTemplate = new List<GoogleProductTemplate>();
        vm._appleProductTemplate = new List<SA.IOSNative.StoreKit.Product>();
        vm._ver = "1.0.0";
        // Copied from DebugBuild when the scene is built; changing DebugBuild afterwards does not
        // reach this object.
        vm._debug = DebugBuild;
        // The IDs and times start as empty strings rather than null.
        vm._googleID = string.Empty;
        vm._appleID = string.Empty;
        vm._time = string.Empty;
        vm._eventTime = string.Empty;
        // Json keeps no DontDestroyOnLoad of its own; as a child of VerifyManager it survives loads.
        Add<Json>(vm.gameObject, "Json");

        new GameObject("SoundManager").AddComponent<SoundManager>();

        GameObject title = new GameObject("Title");
        LobbyLoad load = title.AddComponent<LobbyLoad>();
        // The label fields come from the StartButton child and from the title root. Both buttons
        // get their handlers from the LobbyLoad on the same root.
        load._gameStartLabel = Get<UILabel>(title, "StartButton/Label");
        load._ver = Get<UILabel>(title, "VerLabel");
        Bind(title, "StartButton", load.GameStart);
        Bind(title, "FaceBookButton", load.FaceBook);
    }

    static List<VerifyManager.TakeCharacter> Team()
    {
        List<VerifyManager.TakeCharacter> team = new List<VerifyManager.TakeCharacter>();
        for (int i = 0; i < 5; i++)
            team.Add(new VerifyManager.TakeCharacter(string.Empty, 0, string.Empty, 0, 0f));
        return team;
    }

    static VerifyManager.Character[] Characters(int n)
    {
        VerifyManager.Character[] list = new VerifyManager.Character[n];
        for (int i = 0; i < n; i++)
            list[i] = new VerifyManager.Character(string.Empty, 0, 0, 0, false);
        return list;
    }

    static void BuildLanguageReset()
    {
        new GameObject("LanguageReset").AddComponent<LanguageReset>();
    }

    // ---- Lobby ----
    static void BuildLobby()
    {
        GameObject managers = new GameObject("LobbyManagers");
        // CharacterTexture's arrays are sized, but every entry stays null because nothing here
        // assigns a texture.
        CharacterTexture texture = managers.AddComponent<CharacterTexture>();
        texture._commonCharacters = new Texture2D[10];
        texture._rareCharacters = new Texture2D[10];
        texture._legendCharacters = new Texture2D[4];
        texture._coinTexture = new Texture2D[5];
        texture._couponTexture = new Texture2D[4];
        texture._gemTexture = new Texture2D[9];
        texture._planetTexture = new Texture2D[10];
        texture._ItemTexture = new Texture2D[6];
        managers.AddComponent<TimeCheckManager>();
        managers.AddComponent<Notification>();
        managers.AddComponent<ArchivementCounter>();
        managers.AddComponent<StageClearCouponManager>();
        managers.AddComponent<StarterPackTime>();
        // Kept in a local so the gem shop can receive it below.
        UnityAds ads = managers.AddComponent<UnityAds>();
        // The scrolling backdrop; its BackgroundRenderer also puts time back to normal speed after a
        // battle left from the pause menu (time scale 0).
        GameObject background = new GameObject("Background");
        // The same statement adds the MeshRenderer and hands it to BackgroundRenderer's renderer
        // field.
        background.AddComponent<BackgroundRenderer>().renderer = background.AddComponent<MeshRenderer>();

        GameObject ui = new GameObject("UI");
        UIManager um = ui.AddComponent<UIManager>();
        // The lobby starts in the Main state with "Common" as the kind.
        um._uiState = UIState.Main;
        um._instantKind = "Common";
        // Loading is stored on UIManager and starts hidden.
        um._loading = Off(ui, "Loading");
        Off(ui, "LockPanel/CenterAnchor/OnedayPanel");
        Off(ui, "LockPanel/CenterAnchor/Panel");
        // The component is attached while the object is still active, and the object is hidden
        // afterwards. The StageClearCoupon line below follows the same order.
        Add<LockManager>(ui, "LockPanel/CenterAnchor/LockPanel").gameObject.SetActive(false);
        Add<StageClearCoupon>(ui, "LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(false);

        // Each screen manager sits on its own named child of UI.
        MainPanelManager main = Add<MainPanelManager>(ui, "MainPanel");
        PowerUpManager powerUp = Add<PowerUpManager>(ui, "PowerUp");
        CharacterBatchManager batch = Add<CharacterBatchManager>(ui, "CharacterBatch");
        CommonCharacterChooseManager commonChoose = Add<CommonCharacterChooseManager>(ui, "CommonChoose");
        RareCharacterChooseManager rareChoose = Add<RareCharacterChooseManager>(ui, "RareChoose");
        DepositoryManager depository = Add<DepositoryManager>(ui, "Depository");
        ItemManager itemShop = Add<ItemManager>(ui, "ItemShop");
        GemManager gemShop = Add<GemManager>(ui, "GemShop");
        PlanetManager planet = Add<PlanetManager>(ui, "Planet");
        RocketInfo rocket = Add<RocketInfo>(ui, "RocketInfo");
        SettingManager setting = Add<SettingManager>(ui, "Setting");
        ArchivementManager archive = Add<ArchivementManager>(ui, "Archive");
        TestManager test = Add<TestManager>(ui, "Test");
        // Every screen except MainPanel starts hidden, so the lobby opens on the main menu.
        foreach (MonoBehaviour screen in new MonoBehaviour[] { powerUp, batch, commonChoose, rareChoose, depository, itemShop, gemShop, planet, rocket, setting, archive, test })
            screen.gameObject.SetActive(false);

        // UIManager holds every manager except TestManager. Only MainPanelManager reaches the test
        // panel, and it holds it as a GameObject.
        um._archivementManager = archive;
        um._powerUpManager = powerUp;
        um._mainPanelManager = main;
        um._characterBatchManager = batch;
        um._commonCharacterChooseManager = commonChoose;
        um._rareCharacterChooseManager = rareChoose;
        um._depositoryManager = depository;
        um._itemManager = itemShop;
        um._planetManager = planet;
        um._gemManager = gemShop;
        um._rocketInfo = rocket;
        um._settingManager = setting;

        // Main menu
        main._rocketInfoButton = Get<UIButton>(ui, "LockPanel/BottomAnchor/Panel/RocketInfoButton");
        main._powerUpManager = powerUp;
        main._characterBatchManager = batch;
        main._depositoryManager = depository;
        main._itemManager = itemShop;
        main._planetManager = planet;
        main._test = test.gameObject;
        // The item-shop button is addressed from MainPanel's own root, under its RightAnchor.
        Bind(main.gameObject, "RightAnchor/Panel/ItemShopButton", main.ItemShopButton);

        BuildPowerUp(powerUp, depository);
        BuildCharacterBatch(batch, main);
        BuildChoose(commonChoose.gameObject, false);
        commonChoose._mainPanelManager = main;
        commonChoose._powerUpManager = powerUp;
        // Each choose screen gets two tweens: one on CenterAnchor and one on its Panel child. The
        // rare screen below is wired the same way.
        commonChoose._tweenPosition = Tween(commonChoose.gameObject, "CenterAnchor");
        commonChoose._tweenChoose = Tween(commonChoose.gameObject, "CenterAnchor/Panel");
        BuildChoose(rareChoose.gameObject, true);
        rareChoose._mainPanelManager = main;
        rareChoose._powerUpManager = powerUp;
        rareChoose._tweenPosition = Tween(rareChoose.gameObject, "CenterAnchor");
        rareChoose._tweenChoose = Tween(rareChoose.gameObject, "CenterAnchor/Panel");

        // Storage
        depository._classLabel = Get<UILabel>(depository.gameObject, "CenterAnchor/ConfirmPanel/ClassLabel");
        depository._mainPanelManager = main;
        depository._powerUpManager = powerUp;
        depository._tweenPosition = Tween(depository.gameObject, "CenterAnchor");
        depository._depositoryItem = Prefab(LobbyPrefabs.DepositoryItemPath);
        // Four empty lists, one per storage kind, mirroring VerifyManager's four Storage lists.
        depository._itemStorage = new List<GameObject>();
        depository._commonStorage = new List<GameObject>();
        depository._rareStorage = new List<GameObject>();
        depository._legendStorage = new List<GameObject>();
        Off(depository.gameObject, "CenterAnchor/ConfirmPanel");
        // Exit is bound on a button inside the panel that was just hidden, so it takes clicks only
        // after the panel is shown.
        Bind(depository.gameObject, "CenterAnchor/ConfirmPanel/ExitButton", depository.Exit);

        // Coin and coupon shop (9 rows of the Shop table), gem shop (ad + 8 store products)
        itemShop._mainPanelManager = main;
        itemShop._tweenPosition = Tween(itemShop.gameObject, "CenterAnchor");
        itemShop._shopItemObject = Prefab(LobbyPrefabs.ShopItemPath);
        itemShop._shopNumber = 9;
        Off(itemShop.gameObject, "CenterAnchor/ConfirmPanel");
        gemShop._mainPanelManager = main;
        gemShop._unityAds = ads;
        gemShop._tweenPosition = Tween(gemShop.gameObject, "CenterAnchor");
        gemShop._gemItemObject = Prefab(LobbyPrefabs.GemItemPath);
        gemShop._gemNumber = 9;

        // Planet map and the nine stage lists
        planet._mainPanelManager = main;
        // Only the planet panel gets a tween. The energy, need-energy and stage panels start
        // hidden.
        planet._tweenPosition = Tween(planet.gameObject, "CenterAnchor/PlanetPanel");
        Off(planet.gameObject, "CenterAnchor/EnergyPanel");
        Off(planet.gameObject, "CenterAnchor/NeedEnergyPanel");
        Off(planet.gameObject, "CenterAnchor/StagePanel");
        for (int i = 0; i < 9; i++)
        {
            // i runs from 0 to 8. For example, i = 0 gives "Planet01ItemScrollView" with _stageId
            // 0, and i = 8 gives "Planet09ItemScrollView" with _stageId 8.
            PlanetStage stage = Add<PlanetStage>(planet.gameObject, string.Format("CenterAnchor/StagePanel/Planet{0:00}ItemScrollView", i + 1));
            stage._stageId = i;
            stage._planetItem = Prefab(LobbyPrefabs.GamePlanetItemPath);
            // Each stage list starts hidden inside the StagePanel, which is already hidden.
            stage.gameObject.SetActive(false);
        }

        // Rocket upgrades: the new-item card and the 32 entries revealed one by one
        rocket._newItem = Off(rocket.gameObject, "BottomAnchor/Panel").transform;
        rocket._showItem = new GameObject[32];
        for (int i = 0; i < 32; i++)
            rocket._showItem[i] = Off(rocket.gameObject, string.Format("CenterAnchor/ShowItem/Item{0:00}", i));
        rocket._kind = string.Empty;
        Off(rocket.gameObject, "CenterAnchor/ConfirmPanel");

        BuildSetting(setting);
        BuildTest(test);

        // Store callbacks reach UIManager, StarterPack and GemManager, so billing starts last.
        new GameObject("GoogleBillingManager").AddComponent<GoogleBillingManager>();
    }

    static void BuildPowerUp(PowerUpManager powerUp, DepositoryManager depository)
    {
        GameObject go = powerUp.gameObject;
        // The info window starts hidden, while its close button is bound now.
        powerUp._infoWindow = Off(go, "CenterAnchor/InfoWindow");
        Bind(go, "CenterAnchor/InfoWindow/CloseButton", powerUp.CloseInfoWindow);
        powerUp._powerUpItem = Prefab(LobbyPrefabs.PowerUpItemPath);
        powerUp._descriptLabel = Get<UILabel>(go, "BottomAnchor/Panel/DescriptLabel");
        powerUp._newCard = Off(go, "BottomAnchor/Panel/NewCard");
        powerUp._confirmButton = Get<UIButton>(go, "BottomAnchor/Panel/ConfirmButton");
        powerUp._cancelButton = Get<UIButton>(go, "BottomAnchor/Panel/CancelButton");
        // Confirm and cancel are stored first, then hidden through their GameObjects.
        powerUp._confirmButton.gameObject.SetActive(false);
        powerUp._cancelButton.gameObject.SetActive(false);
        powerUp._tweenPosition = Tween(go, "CenterAnchor");
        powerUp._depositoryManager = depository;
        // The kind and the storage key start empty rather than null.
        powerUp._characterKind = string.Empty;
        powerUp._storageKey = string.Empty;
        // Tab group 1 differs from the batch screen's group 2. NGUI keeps one toggle on per group,
        // so the two screens' tabs do not switch each other off.
        Tabs(go, 1, "TopAnchor/Panel/", "CenterAnchor/CommonScrollView", "CenterAnchor/RareScrollView", "CenterAnchor/LegendScrollView");
    }

    // Common/Rare/Legend tab toggles (hidden until the code shows them), each showing its list.
    static void Tabs(GameObject go, int group, string tabs, string common, string rare, string legend)
    {
        string[] names = { "CommonButton", "RareButton", "LegendButton" };
        string[] lists = { common, rare, legend };
        for (int i = 0; i < 3; i++)
        {
            UIToggle toggle = Get<UIToggle>(go, tabs + names[i]);
            toggle.group = group;
            // Only the Common tab starts on; the other two toggles in the group start off.
            toggle.value = i == 0;
            // The toggle's activate list gets the matching list, so turning a tab on activates
            // that list.
            Get<UIToggledObjects>(go, tabs + names[i]).activate.Add(At(go, lists[i]));
            // The tab buttons themselves start hidden.
            Off(go, tabs + names[i]);
            // The Common list (i = 0) stays active to match the tab that starts on; the Rare and
            // Legend lists start hidden.
            if (i > 0)
                Off(go, lists[i]);
        }
    }

    static void BuildCharacterBatch(CharacterBatchManager batch, MainPanelManager main)
    {
        GameObject go = batch.gameObject;
        // The keys are the registered paths plus the kind's name, e.g.
        // "Lobby/CharacterBatchItemCommon".
        batch._commonItem = Prefab(LobbyPrefabs.BatchItemPath + "Common");
        batch._rareItem = Prefab(LobbyPrefabs.BatchItemPath + "Rare");
        batch._legendItem = Prefab(LobbyPrefabs.BatchItemPath + "Legend");
        batch.commonPrefab = Prefab(LobbyPrefabs.BatchSlotPath + "Common");
        batch.rarePrefab = Prefab(LobbyPrefabs.BatchSlotPath + "Rare");
        batch.legendPrefab = Prefab(LobbyPrefabs.BatchSlotPath + "Legend");
        // Five null entries rather than an empty list, so the game code can set slot i by index.
        batch._takeUnitObject = new List<GameObject> { null, null, null, null, null };
        batch._takeUnitObject2 = new List<GameObject> { null, null, null, null, null };
        batch._dragDropCharacterSurface = new DragDropCharacterSurface[5];
        batch._dragDropCharacterSurface2 = new DragDropCharacterSurface[5];
        for (int i = 0; i < 5; i++)
        {
            // Slot i of Team1 and slot i of Team2 share id i; the second flag tells the two teams
            // apart.
            batch._dragDropCharacterSurface[i] = Slot(go, "CenterAnchor/Panel/Team1/Slot" + i, i, false);
            batch._dragDropCharacterSurface2[i] = Slot(go, "CenterAnchor/Panel/Team2/Slot" + i, i, true);
        }
        batch._mainPanelManager = main;
        batch._tweenPosition = Tween(go, "CenterAnchor");
        Tabs(go, 2, "BottomAnchor/Panel/", "CenterAnchor/CommonContainer", "CenterAnchor/RareContainer", "CenterAnchor/LegendContainer");
    }

    static DragDropCharacterSurface Slot(GameObject go, string path, int id, bool second)
    {
        DragDropCharacterSurface surface = Add<DragDropCharacterSurface>(go, path);
        surface._id = id;
        surface.second = second;
        // The collider and sprite on the slot object are only looked up.
        Get<BoxCollider>(go, path);
        Get<UISprite>(go, path);
        return surface;
    }

    // Summon screens: result panels hidden until a draw, the rare one with its "Legend" banner.
    static void BuildChoose(GameObject go, bool rare)
    {
        Off(go, "TopAnchor/Panel");
        Off(go, "BottomAnchor/Panel");
        Off(go, "CenterAnchor/ConfirmPanel");
        Off(go, "CenterAnchor/NotEnoughPanel");
        Off(go, "CenterAnchor/Panel/CharacterTexture");
        if (rare)
            Off(go, "TopAnchor/Panel/Legend");
    }

    static void BuildSetting(SettingManager setting)
    {
        GameObject go = setting.gameObject;
        setting._idLabel = Get<UILabel>(go, "BackSprite/IdLabel");
        // The window is hidden first, and its children are fetched after that.
        setting._confirmWindow = Off(go, "ConfirmWindow");
        setting._confirmNameLabel = Get<UILabel>(go, "ConfirmWindow/NameLabel");
        setting._confirmLabel = Get<UILabel>(go, "ConfirmWindow/Label");
        setting._confirmOK = Get<UIButton>(go, "ConfirmWindow/OKButton");
        Bind(go, "ConfirmWindow/CancelButton", setting.ConfirmClose);
        setting._languageItem = Prefab(LobbyPrefabs.LanguageItemPath);
        setting._languageCount = LanguageCount();
        // Starts with no language entries.
        setting.lang = new GameObject[0];
        // Items 1-4 and 9 take the captions StringLocal(110..114); 5/6 music and sound, 7/8 save and load.
        EventDelegate.Callback[] items = { setting.LeaderBordOpen, setting.AchiveOpen, setting.FaceBookOpen, setting.Like,
            setting.BGM, setting.Sound, setting.DataSave, setting.DataLoad, setting.LanguageChange };
        // i = 0 binds Panel/Item1 to LeaderBordOpen, and i = 8 binds Panel/Item9 to
        // LanguageChange; the array order is the item order.
        for (int i = 0; i < items.Length; i++)
            Bind(go, "Panel/Item" + (i + 1), items[i]);
        Bind(go, "ExitButton", setting.Close);
        Bind(go, "BackButton", setting.SettingBakButton);
        Bind(go, "LanguagePanel/ConfirmButton", setting.LanguageReset);
        Bind(go, "LanguagePanel/CancelButton", setting.LanguageCancel);
    }

    static int LanguageCount()
    {
        try
        {
            // Any exception while reading the table gives the fallback count of 2.
            return TBL.DataTable.Language.map.Count;
        }
        catch (System.Exception)
        {
            return 2;
        }
    }

    // Debug panel: 10 common, 10 rare and 4 legend level-up buttons.
    static void BuildTest(TestManager test)
    {
        GameObject go = test.gameObject;
        string[] groups = { "CommonCharacterButton", "RareCharacterButton", "LegendCharacterButton" };
        int[] counts = { 10, 10, 4 };
        // The paths run Button01 to Button10 for common and rare, and Button01 to Button04 for
        // legend. The lookups' results are unused.
        for (int g = 0; g < 3; g++)
            for (int i = 0; i < counts[g]; i++)
                Get<UIButton>(go, string.Format("LeftAnchor/Panel/{0}/Button{1:00}", groups[g], i + 1));
        Bind(go, "ExitButton", test.Exit);
    }
}
