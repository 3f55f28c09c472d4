// Prefab builders for the battle (what Unity's prefabs under Resources/ would hold): units, zombies,
// bosses and natives with their AI, HP, body collider and rigidbody; projectiles, bombs and item
// zones with their tags and trigger colliders; the rocket; HUD anchors, buttons and texture holder;
// the tutorial blind and hints. Only what the battle code reads is built.
using System;
using System.Reflection;
using UnityEngine;

public static partial class BattleScenes
{
    // Layer of the planet and the landing zone: the one layer SpawnPosition.touchInputMask selects.
    public const int GroundLayer = 8;
    public const float PlanetRadius = 20f;

    // Ranges the AI logic works with (CharacterAI._enemyDistance, ZombieAI/BossAI._playerDistance):
    // a shot covers ShotLength ahead of the attack point, so a target at attack range is inside it.
    const float UnitRange = 4f, ZombieRange = 3f, BossRange = 4f, ShotLength = 5.5f;

    static void RegisterPrefabs()
    {
        // Units: Characters/Game/{Common,Rare,Legend}/<Class>CharacterNN with CommonAINN/RareAINN/LegendAINN.
        for (int i = 1; i <= 10; i++)
        {
            int n = i;
            P($"Characters/Game/Common/CommonCharacter{n:00}", () => Actor($"CommonCharacter{n:00}", "Player", $"CommonAI{n:00}"));
            P($"Characters/Game/Rare/RareCharacter{n:00}", () => Actor($"RareCharacter{n:00}", "Player", $"RareAI{n:00}"));
            if (n <= 4) P($"Characters/Game/Legend/LegendCharacter{n:00}", () => Actor($"LegendCharacter{n:00}", "Player", $"LegendAI{n:00}"));
            P($"Zombie/Common/CommonZombie{n:00}", () => Actor($"CommonZombie{n:00}", "Zombie", $"ZombieCommonAI{n:00}"));
            P($"Zombie/Rare/RareZombie{n:00}", () => Actor($"RareZombie{n:00}", "Zombie", $"ZombieRareAI{n:00}"));
            // Only ZombieLegendAI01..04 exist; legend zombies 05..10 (ids the zombie tables may use) reuse them in turn.
            P($"Zombie/Legend/LegendZombie{n:00}", () => Actor($"LegendZombie{n:00}", "Zombie", $"ZombieLegendAI{(n - 1) % 4 + 1:00}"));
            P($"Zombie/Boss/BossZombie{n:00}", () => Actor($"BossZombie{n:00}", "Zombie", $"BossAI{n:00}"));
        }
        P("People/People", () => Actor("People", "People", "PeopleAI"));
        P("Rocket/Rocket", Rocket);

        // Shots: stationary (Projectile.direction stays zero) with a trigger reaching ShotLength ahead
        // of the attack point along the shooter's facing, removed on the first hit or after _destroyTime.
        foreach (string s in new[] { "", "_Common03", "_Common06", "_Legend1", "_Legend2", "_Legend3", "_Legend4" })
        {
            string suffix = s;
            P("Projectiles/PlayerProjectile" + suffix, () => Shot("PlayerProjectile" + suffix, "PlayerProjectile", suffix, true));
            P("Projectiles/ZombieProjectile" + suffix, () => Shot("ZombieProjectile" + suffix, "ZombieProjectile", suffix, false));
        }
        foreach (string s in new[] { "01", "07", "08", "09" })
        {
            string id = s;
            P("Projectiles/ZombieBossProjectile" + id, () => Shot("ZombieBossProjectile" + id, "ZombieBossBomb", "", false));
        }

        // Effects whose components the code reads.
        P("Effects/3D_Recovery_01", () => Zone("3D_Recovery_01", "Healing"));
        P("Effects/3D_Buff_01", () => Zone("3D_Buff_01", "Infection"));
        P("Effects/MissileBomb", MissileBomb);
        P("Effects/3D_GroundExplode_01", GroundExplode);
        P("Effects/GeoSphereGravity", GeoSphereGravity);
        P("Effects/2D_FireBall_01_Ani", () => { GameObject g = new GameObject("2D_FireBall_01_Ani"); g.AddComponent<Animation>(); return g; });

        // HUD.
        foreach (string a in new[] { "TopLeftAnchor", "TopAnchor", "TopRightAnchor", "BottomLeftAnchor", "BottomRightAnchor" })
        {
            string name = a;
            // The wave alarm (UISetting._exclamation) starts hidden: only the wave coroutines show it.
            P("Game/" + name, () => { GameObject g = new GameObject(name); if (name == "TopAnchor") Child(Child(g, "Panel"), "ExclamationSprite").SetActive(false); return g; });
        }
        P("Game/StartUI", () => { GameObject g = new GameObject("StartUI"); Child(g, "PlaceHelp").AddComponent<UILabel>(); return g; });
        P("Game/GameTexture", GameTextureHolder);
        P("Game/MudHut_Break", () => new GameObject("MudHut_Break"));
        P("Game/ZombieHQ_Break", () => new GameObject("ZombieHQ_Break"));
        P("UI/HUDText", () => HudText("HUDText"));
        P("UI/ActionButtonItem", () => ActionButton("ActionButtonItem", false));
        P("UI/ItemActionButton", () => ActionButton("ItemActionButton", true));
        P("UI/LeftLevelUpButton", LevelUpButton);

        // Tutorial (Game01): inspector-referenced prefabs of TutorialManager, kept as assets here.
        P(TutorialBlindPath, TutorialBlind);
        P(TutorialHintPath + "05", () => TutorialHint("TutorialUI05", "SingTutorial"));
        P(TutorialHintPath + "09", () => TutorialHint("TutorialUI09", "HillingTutorial"));
        P(TutorialHintPath + "10", () => TutorialHint("TutorialUI10", "InfectionTutorial"));
        P(TutorialHintPath + "11", () => TutorialHint("TutorialUI11", "MissileAttackTutorial"));
        foreach (string k in new[] { "05", "09", "10", "11" })
        {
            string id = k;
            P(TutorialHudPath + id, () => HudText("HUDTextTutorial" + id));
        }
    }

    const string TutorialBlindPath = "Game/Tutorial/TutorialBlind";
    const string TutorialHintPath = "Game/Tutorial/TutorialUI";
    const string TutorialHudPath = "Game/Tutorial/HUDText";

    static void P(string path, Func<GameObject> build) { Engine.RegisterPrefab(path, build); }

    // ---------------------------------------------------------------- small helpers

    static GameObject Child(GameObject parent, string name, Vector3 localPos = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPos;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    static Type GameType(string name)
    {
        Type t = typeof(CharacterAI).Assembly.GetType(name);
        if (t == null) throw new InvalidOperationException("no game type " + name);
        return t;
    }

    static Component Add(GameObject go, Type t)
    {
        MethodInfo m = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t);
        return (Component)m.Invoke(go, null);
    }

    static FieldInfo Field(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    static bool Has(object target, string field) { return Field(target, field) != null; }

    // Sets an inspector field by name if the component's class has it (subclass-only fields).
    static void Set(object target, string field, object value)
    {
        FieldInfo f = Field(target, field);
        if (f == null) return;
        if (value is GameObject go && f.FieldType == typeof(Transform)) value = go.transform;
        if (value is Transform tr && f.FieldType == typeof(GameObject)) value = tr.gameObject;
        f.SetValue(target, value);
    }

    // Floating text (ColliderDisplayDamage) over go; the HUD element comes from UI/HUDText unless a
    // tutorial anchor names its own (so the hint hung on it has a path of its own under HUDRoot).
    static void FloatingText(GameObject go, string hudPrefab = "UI/HUDText")
    {
        ColliderDisplayDamage cdd = go.AddComponent<ColliderDisplayDamage>();
        cdd.prefab = Resources.Load(hudPrefab) as GameObject;
        cdd.target = go.transform;
    }

    static GameObject HudText(string name) { GameObject g = new GameObject(name); g.AddComponent<HUDText>(); return g; }

    // Health and infection bars (Energy) over go, with the bar textures its inspector holds.
    static void Bars(GameObject go)
    {
        Energy e = go.AddComponent<Energy>();
        e.Bar_bg = new Texture2D(84, 9) { name = "Bar_bg" };
        e.Bar_hp = new Texture2D(80, 5) { name = "Bar_hp" };
        e.Bar_infection = new Texture2D(80, 5) { name = "Bar_infection" };
    }

    // ---------------------------------------------------------------- actors

    // One builder for the 24 units, 40 zombies, 10 bosses and the native: the AI class comes from the
    // name. Pivot at the feet, body capsule 2 high, rigidbody pulled by the planet (GravityBody).
    static GameObject Actor(string name, string tag, string aiName)
    {
        bool boss = aiName.StartsWith("BossAI");
        float scale = boss ? 1.5f : 1f;
        GameObject go = new GameObject(name);
        go.tag = tag;
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, scale, 0);
        body.height = 2f * scale;
        body.radius = 0.5f * scale;
        HP hp = go.AddComponent<HP>();
        hp._level = 1;
        go.AddComponent<Animation>();
        go.AddComponent<ApproachId>();
        Bars(go);
        FloatingText(go);
        GameObject mesh = Child(go, "Body", new Vector3(0, scale, 0));
        MeshRenderer renderer = mesh.AddComponent<MeshRenderer>();
        GameObject attackPoint = Child(go, "AttackPoint", new Vector3(0, scale, 0.5f * scale + 0.2f));

        Component ai = Add(go, GameType(aiName));
        go.AddComponent<GravityBody>();
        Set(ai, "_hp", hp);
        Set(ai, "_object", renderer);
        Set(ai, "_attackPoint", attackPoint.transform);
        // Subclass fields: muzzle/eye effects by the attack point, thunder strikes (fired from
        // _fxPosition) at attack range, BossAI09's three muzzles, BossAI06's burst size.
        Set(ai, "_fxobj", attackPoint.transform);
        if (Has(ai, "_eyeFire")) Set(ai, "_eyeFire", Child(go, "EyeFire", new Vector3(0, 1.6f * scale, 0.3f)));
        if (Has(ai, "_fxPosition")) Set(ai, "_fxPosition", Child(go, "FxPosition", new Vector3(0, scale, UnitRange - 0.5f)));
        if (Has(ai, "_attackPositionz")) Set(ai, "_attackPositionz", new[] {
            Child(go, "AttackPosition1", new Vector3(-0.8f, scale, 0.9f)).transform,
            Child(go, "AttackPosition2", new Vector3(0, scale, 1.0f)).transform,
            Child(go, "AttackPosition3", new Vector3(0.8f, scale, 0.9f)).transform });
        Set(ai, "damageNumber", 5);

        if (ai is CharacterAI unit)
        {
            unit._enemyDistance = UnitRange;
            unit._enemyAwayDistance = 10f;
            unit.groundedMask = 1 << GroundLayer;
            hp._infection = hp._maxInfection = 30;
        }
        else if (ai is ZombieAI zombie)
        {
            zombie.walkSpeed = 2f;           // HQ spawns keep the prefab speed (ZombieHQ sets none)
            zombie._playerDistance = ZombieRange;
            zombie._playerAwayDistance = 8f;
            zombie._warkPosition = new System.Collections.Generic.List<Transform>();
        }
        else if (ai is BossAI bossAI)
        {
            bossAI._playerDistance = BossRange;
            bossAI._playerAwayDistance = 100f;
        }
        else if (ai is PeopleAI people)
        {
            people.walkSpeed = 2f;
            hp._hp = hp._maxHP = 50;
            hp._infection = hp._maxInfection = 15;
        }
        return go;
    }

    // Rocket/Rocket: the landing base; its child "Rocket" holds HP (SpawnPosition sets it) and is the
    // target zombies go for once no unit is left (tag Player, ApproachId; Energy as on every Player);
    // RocketAI takes the zombies' hits on that HP and ends the battle in defeat at 0.
    static GameObject Rocket()
    {
        GameObject go = new GameObject("Rocket");
        GameObject r = Child(go, "Rocket");
        r.tag = "Player";
        r.AddComponent<HP>();
        r.AddComponent<ApproachId>();
        Bars(r);
        r.AddComponent<RocketAI>();
        BoxCollider c = r.AddComponent<BoxCollider>();
        c.center = new Vector3(0, 2, 0);
        c.size = new Vector3(2, 4, 2);
        c.isTrigger = true;   // natives run into it: PeopleAI counts them as saved
        return go;
    }

    // ---------------------------------------------------------------- shots and areas

    static GameObject Shot(string name, string tag, string suffix, bool player)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        bool area = suffix == "_Legend2" || suffix == "_Legend4";   // placed without the shooter's rotation
        if (area)
        {
            SphereCollider s = go.AddComponent<SphereCollider>();
            s.isTrigger = true;
            s.radius = suffix == "_Legend2" ? ShotLength * 0.8f : 2.5f;
        }
        else
        {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.isTrigger = true;
            b.center = new Vector3(0, 0, ShotLength / 2f);
            b.size = new Vector3(2f, 2.5f, ShotLength);
        }
        if (tag == "ZombieBossBomb") go.AddComponent<BossProjectile>();
        else go.AddComponent<Projectile>();
        // The beam the laser shooters hide after firing.
        if (suffix == "_Common06") Child(go, "PlayerProjectile", new Vector3(0, 0, ShotLength / 2f));
        if (suffix == "_Legend2")
        {
            ProjectileAfterWork after = go.AddComponent<ProjectileAfterWork>();
            after._player = player;
            after._position = new[] {
                Child(go, "Explode1", new Vector3(0, 0, 1.5f)).transform,
                Child(go, "Explode2", new Vector3(0, 0, 3f)).transform,
                Child(go, "Explode3", new Vector3(0, 0, 4.5f)).transform };
        }
        return go;
    }

    // Effects/3D_GroundExplode_01: child "3D_GroundExplode_01" carries the bomb (tag PlayerBomb;
    // ProjectileAfterWork retags zombie blasts ZombieBomb).
    static GameObject GroundExplode()
    {
        GameObject go = new GameObject("3D_GroundExplode_01");
        GameObject bomb = Child(go, "3D_GroundExplode_01");
        bomb.tag = "PlayerBomb";
        Rigidbody rb = bomb.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        SphereCollider s = bomb.AddComponent<SphereCollider>();
        s.isTrigger = true;
        s.radius = 1.5f;
        bomb.AddComponent<BombEffect>()._rootObject = go;
        return go;
    }

    // Effects/MissileBomb: BombEffect on the root (SpawnPosition sets damage and duration), its sphere
    // switched on by MissileBombSet after 0.4 s.
    static GameObject MissileBomb()
    {
        GameObject go = new GameObject("MissileBomb");
        go.tag = "PlayerBomb";
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        SphereCollider s = go.AddComponent<SphereCollider>();
        s.isTrigger = true;
        s.radius = 4f;
        s.enabled = false;
        go.AddComponent<BombEffect>()._rootObject = go;
        go.AddComponent<MissileBombSet>();
        return go;
    }

    // Effects/3D_Recovery_01 and 3D_Buff_01: child of the same name holds Healing/Infection (tagged so
    // units and natives inside get OnTriggerStay) and a particle system (Infection reads the first).
    static GameObject Zone(string name, string tag)
    {
        GameObject go = new GameObject(name);
        GameObject zone = Child(go, name);
        zone.tag = tag;
        SphereCollider s = zone.AddComponent<SphereCollider>();
        s.isTrigger = true;
        s.radius = 4f;
        zone.AddComponent<ParticleSystem>();
        // _duration 5 for the tutorial's zones, which set no duration (SpawnPosition sets the table's).
        if (tag == "Healing")
        {
            Healing h = zone.AddComponent<Healing>();
            h._rootObject = go;
            h._duration = 5f;
        }
        else
        {
            Infection f = zone.AddComponent<Infection>();
            f._rootObject = go;
            f._duration = 5f;
        }
        return go;
    }

    // Effects/GeoSphereGravity: a body the planet turns upright, whose rotation RotationPivot copies.
    static GameObject GeoSphereGravity()
    {
        GameObject go = new GameObject("GeoSphereGravity");
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        go.AddComponent<GravityBody>();
        return go;
    }

    // ---------------------------------------------------------------- HUD prefabs

    static GameObject GameTextureHolder()
    {
        GameObject go = new GameObject("GameTexture");
        GameTexture t = go.AddComponent<GameTexture>();
        t._commonTexture = new Texture2D[10];
        t._commonGrayTexture = new Texture2D[10];
        t._rareTexture = new Texture2D[10];
        t._rareGrayTexture = new Texture2D[10];
        t._legendTexture = new Texture2D[4];
        t._legendGrayTexture = new Texture2D[4];
        t._itemTexture = new Texture2D[4];
        t._itemGrayTexture = new Texture2D[4];
        return go;
    }

    // UI/ActionButtonItem (ActionProgress) and UI/ItemActionButton (ItemActionProgress).
    static GameObject ActionButton(string name, bool item)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<UIButton>();
        go.AddComponent<BoxCollider>();
        Child(go, "BackSprite").AddComponent<UISprite>();
        UITexture tex = Child(go, "CharacterTexture").AddComponent<UITexture>();
        UITexture gray = Child(go, "CharacterGrayTexture").AddComponent<UITexture>();
        GameObject front = Child(go, "FrontSprite");
        front.AddComponent<UISprite>();
        GameObject bar = Child(go, "ProgressBar");
        UISprite progress = bar.AddComponent<UISprite>();
        UISprite line = Child(bar, "ProgressLine").AddComponent<UISprite>();
        UILabel point = Child(go, "PointLabel").AddComponent<UILabel>();
        if (item)
        {
            ItemActionProgress p = go.AddComponent<ItemActionProgress>();
            GameObject select = Child(go, "SelectSprite");
            select.AddComponent<UISprite>();
            select.SetActive(false);
            p._progress = progress; p._characterTexture = tex; p._characterGrayTexture = gray;
            p._selectSprite = select; p._progressBar = bar; p._frontSprite = front;
            p._progressLine = line; p._pointLabel = point;
        }
        else
        {
            ActionProgress p = go.AddComponent<ActionProgress>();
            p._progress = progress; p._characterTexture = tex; p._characterGrayTexture = gray;
            p._progressBar = bar; p._frontSprite = front; p._progressLine = line; p._pointLabel = point;
        }
        return go;
    }

    static GameObject LevelUpButton()
    {
        GameObject go = new GameObject("LeftLevelUpButton");
        go.AddComponent<UIButton>();
        go.AddComponent<BoxCollider>();
        Child(go, "LevelLabel").AddComponent<UILabel>();
        Child(go, "PointLabel").AddComponent<UILabel>();
        Child(go, "FrontSprite").AddComponent<UISprite>();
        return go;
    }

    // ---------------------------------------------------------------- tutorial prefabs

    // The blind: TutorialEvent with panels Tutorial02..11 (hidden), each with a "PlaceHelp" label and a
    // "Sprite" button wired to its step (the handlers the scene's inspector would hold).
    static GameObject TutorialBlind()
    {
        GameObject go = new GameObject("TutorialBlind");
        TutorialEvent ev = go.AddComponent<TutorialEvent>();
        EventDelegate.Callback[] steps = {
            ev.TutorialEvent00, ev.TutorialEvent01, ev.TutorialEvent02, ev.TutorialEvent03, ev.TutorialEvent04,
            ev.TutorialRotationZoom, ev.TutorialEvent05, ev.TutorialEvent06, ev.TutorialEvent07, ev.TutorialEvent08 };
        for (int i = 0; i < steps.Length; i++)
        {
            string name = $"Tutorial{i + 2:00}";
            GameObject panel = Child(go, name);
            Child(panel, "PlaceHelp").AddComponent<UILabel>();
            GameObject sprite = Child(panel, "Sprite");
            sprite.AddComponent<BoxCollider>();
            sprite.AddComponent<UIButton>().onClick.Add(new EventDelegate(steps[i]));
            Child(panel, "Sprite (1)").AddComponent<UISprite>();
            panel.SetActive(false);
            Set(ev, "_tutorial" + name.Substring(8), panel);
        }
        return go;
    }

    static GameObject TutorialHint(string name, string handler)
    {
        GameObject go = new GameObject(name);
        TutorialSingleEvent ev = go.AddComponent<TutorialSingleEvent>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(
            (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), ev, handler)));
        Child(go, "PlaceHelp").AddComponent<UILabel>();
        return go;
    }
}
