// Scene builders for the battle stages Game01..Game90 (what Unity's battle scenes would hold): the
// planet with the landing zone, zombie HQs, mud huts, spawn points and waypoints on its surface, the
// camera, the managers and the HUD root with UISetting + ButtonSetting. Stage NN has UISetting._stage
// = NN-1. Objects are created in the order their Awake must run (RocketPlace before UISetting).
//
// Paths for a driver: tap "Planet/LandingZone" to land; a place for an item: tap any object on the
// visible side of the planet (e.g. "Planet/UnitSpawn", "Planet/ZombieHQs/ZombieHQ1"). HUD buttons
// (made by UISetting/ButtonSetting under "GameUI"): unit buttons
// "GameUI/BottomLeftAnchor/ButtonPanel/LeftScroll View/Grid/UnitActionButton0..4" (second row under
// "LeftScroll View2", swapped by "GameUI/BottomLeftAnchor/ButtonPanel/ChangeButton"), items
// "GameUI/BottomRightAnchor/ButtonPanel/RightScroll View/Grid/ItemActionButton1..3" (heal, cure,
// missile), point level "GameUI/BottomRightAnchor/Panel/LeftLevelUpButton", camera
// "GameUI/TopRightAnchor/Panel/PlaceButton", pause "GameUI/TopLeftAnchor/Panel/PauseSprite" (then
// "GameUI/TopAnchor/Panel/GamePauseLabel/ContinueButton" or ".../GotoLobbyButton"), victory
// "GameUI/TopAnchor/Panel/GameVictory/Button". Game01's tutorial: "GameUI/TutorialBlind(Clone)/
// TutorialNN/Sprite" and the hints "HUDRoot/HUDTextTutorialNN(Clone)/TutorialUINN(Clone)".
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class BattleScenes
{
    public static void Register()
    {
        for (int n = 1; n <= 90; n++)
        {
            int stage = n;
            Engine.RegisterScene($"Game{stage:00}", () => Build(stage));
        }
        RegisterPrefabs();
    }

    // Point on the planet at polar angle theta (degrees from the top, where the landing zone is) and
    // azimuth phi (degrees from +x towards +z; +z is the top of the screen), h above the ground.
    static Vector3 Surface(float theta, float phi, float h = 0f)
    {
        float t = theta * Mathf.Deg2Rad, p = phi * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(t) * Mathf.Cos(p), Mathf.Cos(t), Mathf.Sin(t) * Mathf.Sin(p)) * (PlanetRadius + h);
    }

    // A building that takes hits (zombie HQ, mud hut): tagged, with a box collider standing on the
    // ground, HP, ApproachId, bars and floating text.
    static HP Building(string name, Transform parent, float theta, float phi, string tag, Vector3 size)
    {
        GameObject go = OnPlanet(name, parent, theta, phi);
        go.tag = tag;
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.center = new Vector3(0, size.y / 2, 0);
        c.size = size;
        HP hp = go.AddComponent<HP>();
        go.AddComponent<ApproachId>();
        Bars(go);
        FloatingText(go);
        return hp;
    }

    // An object standing on the planet (its up is the surface normal), child of parent.
    static GameObject OnPlanet(string name, Transform parent, float theta, float phi, float h = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        Vector3 pos = Surface(theta, phi, h);
        go.transform.position = pos;
        go.transform.rotation = Quaternion.FromToRotation(Vector3.up, pos.normalized);
        return go;
    }

    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.position = Vector3.zero;
        return go;
    }

    static int HQCount(int stage) { return Math.Min(5, 1 + (stage - 1) % 10 / 4 + (stage - 1) / 30); }

    static int HutCount(int stage) { return 1 + (stage - 1) % 10 / 5; }

    // Azimuths of the HQs, huts, boss entry and out-attack entry: HQs and huts alternate, then the two
    // entries, evenly around the planet, so no structure stands on another's road to the landing zone.
    // The first HQ is at +x.
    static void Azimuths(int hqs, int huts, out float[] hq, out float[] hut, out float boss, out float outAttack)
    {
        int slots = hqs + huts + 2, k = 0;
        hq = new float[hqs];
        hut = new float[huts];
        for (int i = 0; i < Math.Max(hqs, huts); i++)
        {
            if (i < hqs) hq[i] = 360f * k++ / slots;
            if (i < huts) hut[i] = 360f * k++ / slots;
        }
        boss = 360f * k++ / slots;
        outAttack = 360f * k / slots;
    }

    static int PeopleNumber(int stage)
    {
        if (TBL.DataTable.Planet.map != null && TBL.DataTable.Planet.map.ContainsKey(stage))
            return TBL.DataTable.Planet.map[stage].PeopleNumber;
        return 3;
    }

    static void Build(int stage)
    {
        // Camera rig: CameraRoot (ButtonSetting._camRoot) holds the main camera 55 above the planet
        // centre, looking down at the landing zone, with PinchZoom orbiting it about the planet (its
        // _earth is this pivot, which ButtonSetting eases back and the tutorial turns).
        GameObject camRoot = Root("CameraRoot");
        GameObject camGo = Child(camRoot, "Main Camera", new Vector3(0, 55, 0));
        camGo.tag = "MainCamera";
        camGo.transform.localRotation = Quaternion.Euler(90, 0, 0);
        camGo.AddComponent<Camera>();
        GameObject collisionGrp = Child(camGo, "Collision_grp");
        collisionGrp.SetActive(false);
        PinchZoom pinch = camGo.AddComponent<PinchZoom>();
        Set(pinch, "_earth", camRoot);

        // The planet (SpawnPosition.geoSphere): everything on the ground is its child.
        GameObject planet = Root("Planet");
        planet.tag = "Planet";
        planet.layer = GroundLayer;
        planet.AddComponent<GravityAttractor>();
        planet.AddComponent<SphereCollider>().radius = PlanetRadius;

        // Landing zone (tag RocketPlace, on the ground layer, standing 1 above the ground so a tap's
        // ray meets it before the planet) with RocketPlace, which must wake before UISetting.
        GameObject landing = OnPlanet("LandingZone", planet.transform, 0, 0);
        landing.tag = "RocketPlace";
        landing.layer = GroundLayer;
        BoxCollider landingCollider = landing.AddComponent<BoxCollider>();
        landingCollider.center = new Vector3(0, 0.5f, 0);
        landingCollider.size = new Vector3(6, 1, 6);
        RocketPlace rocketPlace = landing.AddComponent<RocketPlace>();
        rocketPlace._collision = landingCollider;
        rocketPlace._spawnPosition = OnPlanet("UnitSpawn", planet.transform, 6, 270, 0.2f).transform;
        rocketPlace.warkPosition = new Transform[0];

        GameObject units = Child(planet, "Units");
        GameObject fx = Child(planet, "Fx");

        // Zombie HQs (tag Zombie, so units target them) around the planet, each with its waypoint path
        // to the landing zone in RocketPlace.zombieWarkPosition{,1..4}.
        int hqCount = HQCount(stage), hutCount = HutCount(stage), people = PeopleNumber(stage);
        Azimuths(hqCount, hutCount, out float[] hqPhi, out float[] hutPhi, out float bossPhi, out float outPhi);
        GameObject hqRoot = Child(planet, "ZombieHQs");
        List<ZombieHQ> hqs = new List<ZombieHQ>();
        Transform[][] paths = new Transform[5][];
        GameObject waypoints = Child(planet, "Waypoints");
        for (int i = 0; i < 5; i++)
        {
            paths[i] = new Transform[0];
            if (i >= hqCount) continue;
            float phi = hqPhi[i];
            HP hp = Building($"ZombieHQ{i + 1}", hqRoot.transform, 55, phi, "Zombie", new Vector3(3, 3, 3));
            GameObject hq = hp.gameObject;
            ZombieHQ z = hq.AddComponent<ZombieHQ>();
            z._hp = hp;
            z._object = new[] { Child(hq, "Mesh", new Vector3(0, 1.5f, 0)).AddComponent<MeshRenderer>() };
            z._spawnPosition = OnPlanet("SpawnPoint", hq.transform, 55 - 9, phi, 0.2f).transform;
            z._fxPosition = Child(hq, "FxPosition", new Vector3(0, 2, 0)).transform;
            z._unit = units.transform;
            z._wayPoint = i;
            z._zombieHQRoot = hqRoot.transform;
            hqs.Add(z);
            List<Transform> path = new List<Transform>();
            foreach (float theta in new[] { 40f, 28f, 16f, 6f })
                path.Add(OnPlanet($"HQ{i + 1}Waypoint{path.Count + 1}", waypoints.transform, theta, phi).transform);
            paths[i] = path.ToArray();
        }
        rocketPlace.zombieWarkPosition = paths[0];
        rocketPlace.zombieWarkPosition1 = paths[1];
        rocketPlace.zombieWarkPosition2 = paths[2];
        rocketPlace.zombieWarkPosition3 = paths[3];
        rocketPlace.zombieWarkPosition4 = paths[4];

        // Mud huts (tag MudHut) between the HQs, with one native position per native of the stage.
        GameObject hutRoot = Child(planet, "MudHuts");
        for (int j = 0; j < hutCount; j++)
        {
            float phi = hutPhi[j];
            HP hp = Building($"MudHut{j + 1}", hutRoot.transform, 30, phi, "MudHut", new Vector3(2.5f, 2, 2.5f));
            GameObject hut = hp.gameObject;
            MudHutAI m = hut.AddComponent<MudHutAI>();
            m._hp = hp;
            m._object = new[] { Child(hut, "Mesh", new Vector3(0, 1, 0)).AddComponent<MeshRenderer>() };
            m._fxPosition = Child(hut, "FxPosition", new Vector3(0, 1.5f, 0)).transform;
            m._mudHutRoot = hutRoot.transform;
            int count = people / hutCount + (j < people % hutCount ? 1 : 0);
            Transform[] spots = new Transform[count];
            for (int k = 0; k < count; k++)
                spots[k] = OnPlanet($"PeoplePosition{k + 1}", hut.transform, 30 - 5, phi + (k - (count - 1) / 2f) * 6, 0.2f).transform;
            m._peoplePosition = spots;
        }

        // Boss and out-attack entry points, beyond the horizon.
        rocketPlace._bossSpawnPosition = new[] { OnPlanet("BossSpawn", planet.transform, 75, bossPhi, 0.2f).transform };
        GameObject outAttack = Root("OutAttackManager");
        outAttack.AddComponent<OutAttackManager>()._spawnPosition = new[] {
            OnPlanet("OutAttackSpawn1", planet.transform, 70, outPhi - 10, 0.2f).transform,
            OnPlanet("OutAttackSpawn2", planet.transform, 70, outPhi + 10, 0.2f).transform };

        // Managers.
        GameManager gm = Root("GameManager").AddComponent<GameManager>();
        gm._gameState = GameState.Ready;
        gm._zombieChek = new bool[5];
        for (int i = 0; i < hqCount; i++) gm._zombieChek[i] = true;
        gm._zombieHQ = hqs;
        PlayerManager pm = Root("PlayerManager").AddComponent<PlayerManager>();
        pm._commonUnit = new List<GameObject>();
        pm._rareUnit = new List<GameObject>();
        pm._legendUnit = new List<GameObject>();
        pm._bossUnit = new List<GameObject>();
        units.AddComponent<UnitManager>();
        fx.AddComponent<FxManager>();

        // HUD: HUDRoot (floating texts), then the HUD root GameUI with UISetting and ButtonSetting.
        GameObject hudRoot = Root("HUDRoot");
        hudRoot.AddComponent<HUDRoot>();
        HUDRoot.go = hudRoot;
        GameObject ui = Root("GameUI");
        ui.layer = 5;
        UIPanel hudPanel = ui.AddComponent<UIPanel>();
        GameObject hand = Child(ui, "Hand");
        UISetting uiSetting = ui.AddComponent<UISetting>();
        uiSetting._stage = stage - 1;
        ButtonSetting buttons = ui.AddComponent<ButtonSetting>();
        buttons._pinchZoom = pinch;
        buttons._camRoot = camRoot.transform;
        buttons._bottomRCount = 4;
        buttons._second = false;

        SpawnPosition spawn = Root("SpawnPosition").AddComponent<SpawnPosition>();
        spawn.geoSphere = planet.transform;
        spawn._buttonSetting = buttons;
        spawn.touchInputMask = 1 << GroundLayer;
        spawn._hand = hand;

        if (stage == 1) Tutorial(planet, hutPhi[0], pinch, hudPanel);
    }

    // Game01's TutorialManager: the blind and hint prefabs, the hint anchors (objects with floating
    // text: a spot over the first mud hut and three spots by the landing zone), the item spawn point.
    static void Tutorial(GameObject planet, float hutPhi, PinchZoom pinch, UIPanel hudPanel)
    {
        TutorialManager tm = Root("TutorialManager").AddComponent<TutorialManager>();
        tm._blindTutor = Resources.Load(TutorialBlindPath) as GameObject;
        tm.tutorialUI05 = Resources.Load(TutorialHintPath + "05") as GameObject;
        tm.tutorialUI09 = Resources.Load(TutorialHintPath + "09") as GameObject;
        tm.tutorialUI10 = Resources.Load(TutorialHintPath + "10") as GameObject;
        tm.tutorialUI11 = Resources.Load(TutorialHintPath + "11") as GameObject;
        // The mud-hut hint hangs on a marker above the hut, which outlives the hut if units break it first.
        GameObject t05 = OnPlanet("TutorialSpot05", planet.transform, 30, hutPhi, 2.5f);
        FloatingText(t05, TutorialHudPath + "05");
        tm._tutorial05 = t05.transform;
        GameObject t09 = OnPlanet("TutorialSpot09", planet.transform, 12, 200);
        GameObject t10 = OnPlanet("TutorialSpot10", planet.transform, 12, 240);
        GameObject t11 = OnPlanet("TutorialSpot11", planet.transform, 12, 300);
        FloatingText(t09, TutorialHudPath + "09");
        FloatingText(t10, TutorialHudPath + "10");
        FloatingText(t11, TutorialHudPath + "11");
        tm._tutorial09 = t09.transform;
        tm._tutorial10 = t10.transform;
        tm._tutorial11 = t11.transform;
        tm._SpawnParticle = OnPlanet("TutorialItemSpot", planet.transform, 10, 270, 0.2f).transform;
        tm._cam = pinch;
        tm._hudPanel = hudPanel;
    }
}
