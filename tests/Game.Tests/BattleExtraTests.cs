using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Battle (issue 12): mud huts and natives, rocket items, camera, Game01's tutorial, bars and
// floating numbers, played through the host in the GameNN scenes.
public class BattleExtraTests
{
    const string Unit0 = "\"GameUI/BottomLeftAnchor/ButtonPanel/LeftScroll View/Grid/UnitActionButton0\"";
    const string Place = "GameUI/TopRightAnchor/Panel/PlaceButton";
    const string Blind = "GameUI/TutorialBlind(Clone)/";

    static string Item(int i) { return "\"GameUI/BottomRightAnchor/ButtonPanel/RightScroll View/Grid/ItemActionButton" + i + "\""; }

    // A stage loaded from the lobby on a save seeded with "Key=value" pairs; the rocket landed unless
    // land is false. The random source is seeded so each run plays the same battle.
    static Session Battle(string scene, bool land, params string[] save)
    {
        Session s = new Session();
        foreach (string kv in save)
            PlayerPrefs.SetInt(kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
        s.Restart();
        UnityEngine.Random.InitState(12);
        s.Run("click Title/StartButton", "wait 1");
        Engine.LoadScene(scene);
        s.Run("wait 1");
        if (land)
            s.Run("tap Planet/LandingZone", "wait 1.5");
        return s;
    }

    // Faster build points and a higher cap, so items are affordable within seconds.
    static readonly string[] RichRocket = { "RocketPointLevel=50", "RocketPointSpeedLevel=20" };

    // The text of the label at path, as "show" prints it, line breaks restored ("" when hidden).
    static string Label(Session s, string path)
    {
        string line = s.Run("show " + path).Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
        return line == null ? "" : line.Substring(path.Length + 2).TrimEnd('\r').Replace("\\n", "\n");
    }

    static float Points { get { return UISetting.Instance.pointCount; } }

    // Runs 0.1 s steps until the condition holds (at most the given game seconds).
    static void WaitFor(Session s, Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
            s.Run("wait 0.1");
        Assert.True(done(), "condition not reached in " + seconds + " s");
    }

    // The floating text element over go (ColliderDisplayDamage's HUDText, which follows go).
    static HUDText Hud(GameObject go) { return go.GetComponent<ColliderDisplayDamage>().child.GetComponent<HUDText>(); }

    // The texts floated over go (or over the element of a go since gone).
    static List<HUDText.Entry> Floating(HUDText hud) { return HUDText.log.Where(e => ReferenceEquals(e.hud, hud)).ToList(); }

    static List<HUDText.Entry> Floating(GameObject go) { return Floating(Hud(go)); }

    static float Height { get { return Camera.main.transform.localPosition.y; } }

    // Where the landing zone shows on the screen.
    static Vector3 LandingOnScreen { get { return Camera.main.WorldToScreenPoint(Engine.Find("Planet/LandingZone").transform.position); } }

    // The width of the bar (texture "Bar_hp" or "Bar_infection") the latest frame drew over go, or
    // -1 if none: Energy draws it 100 pixels above go's screen point, the infection bar 6 lower.
    static float Bar(GameObject go, string texture)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
        float y = Screen.height - p.y - 100 + (texture == "Bar_hp" ? 2 : 8);
        foreach (GUI.Drawing d in GUI.drawn)
            if (d.owner.gameObject == go && d.image.name == texture && Mathf.Abs(d.position.x - (p.x - 40)) < 0.01f && Mathf.Abs(d.position.y - y) < 0.01f)
                return d.position.width;
        return -1;
    }

    // J48: breaking the hut frees its natives; each who reaches the rocket is counted, pays 30 points,
    // and at victory all of them saved give the third star and move the rescue count.
    [Fact]
    public void NativesFromABrokenHutAreSavedAtTheRocket()
    {
        using (Session s = Battle("Game02", true, RichRocket))
        {
            int natives = TBL.DataTable.Planet.map[2].PeopleNumber;
            GameObject hut = Engine.Find("Planet/MudHuts/MudHut1");
            for (int i = 0; i < 30 && hut != null; i++)
                s.Run("click " + Unit0, "wait 2");
            Assert.True(hut == null, "the units broke the hut");
            Assert.Equal(natives, GameObject.FindGameObjectsWithTag("People").Length);

            int saved = 0;
            for (int i = 0; i < 200 && saved < natives; i++)
            {
                float before = Points;
                s.Run("wait 0.1");
                int now = GameManager.Instance._saveHuman;
                if (now > saved)
                    Assert.True(Points - before >= 30 * (now - saved), "each rescue pays 30 points");
                saved = now;
            }
            Assert.Equal("Rescued: " + natives, Label(s, "GameUI/TopAnchor/Panel/NativeLabel"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("People"));

            for (int i = 0; i < 30 && GameManager.Instance._zombieHQ.Count > 0; i++)
                s.Run("click " + Unit0, "wait 2");
            s.Run("wait 1");
            Assert.Equal("Natives rescued " + natives, Label(s, "GameUI/TopAnchor/Panel/GameVictory/NativeLabel"));
            Assert.Equal(3, PlayerPrefs.GetInt("Star1"));
            Assert.Equal(natives, PlayerPrefs.GetInt("AboriginalRescue"));
            Assert.Equal(natives, GooglePlayManager.AchievementSteps[GoogleConnet.ACHIEVEMENT_ABORIGINAL_RESCUE]);
        }
    }

    // J48: a zombie's hit infects a native; the infection drains one a second and at 0 the native
    // turns into a level-1 common zombie where it stood, without counting as a kill.
    [Fact]
    public void AnInfectedNativeTurnsIntoAZombie()
    {
        using (Session s = Battle("Game02", true))
        {
            // A native as a hut frees one, far round the planet from the rocket.
            GameObject native = Util.Instance.LoadPrefabInstance("People/People");
            native.transform.parent = UnitManager.Instance.transform;
            native.transform.position = Quaternion.Euler(0, 0, -150) * Vector3.up * 20.2f;
            s.Run("wait 1.5");
            HP hp = native.GetComponent<HP>();
            GameObject shot = Util.Instance.LoadPrefabInstance("Projectiles/ZombieProjectile");
            shot.GetComponent<Projectile>()._damage = 6;
            shot.transform.rotation = native.transform.rotation;
            shot.transform.position = native.transform.position + native.transform.up - native.transform.forward;
            s.Run("wait 0.1");
            Assert.Equal(44, hp._hp);
            Assert.Equal(14, hp._infection);
            s.Run("wait 5");
            Assert.Equal(9, hp._infection);

            string kills = Label(s, "GameUI/TopAnchor/Panel/ZombieLabel");
            Vector3 at = native.transform.position;
            for (int i = 0; i < 95 && native != null; i++)
            {
                at = native.transform.position;
                s.Run("wait 0.1");
            }
            Assert.True(native == null, "the native is gone");
            GameObject zombie = GameObject.FindGameObjectsWithTag("Zombie").OrderBy(z => (z.transform.position - at).magnitude).First();
            Assert.Equal("CommonZombie01(Clone)", zombie.name);
            Assert.True((zombie.transform.position - at).magnitude < 3f);
            Assert.Equal(DataTableManager.Instance.ZombieHP(CharacterKind.Common, 1), zombie.GetComponent<HP>()._hp);
            Assert.Equal(kills, Label(s, "GameUI/TopAnchor/Panel/ZombieLabel"));
        }
    }

    // J49: an armed heal or cure item, then a tap on the planet, pays the item's points and places
    // its zone there; units inside heal or lose infection each second by the rocket's levels.
    [Fact]
    public void HealAndCureZonesHelpTheUnitsInside()
    {
        using (Session s = Battle("Game02", true, RichRocket.Concat(new[] { "RocketHealingLevel=3", "RocketAddictionLevel=4" }).ToArray()))
        {
            WaitFor(s, () => Points >= 60 + 300 + 250, 60);
            s.Run("click " + Unit0);
            GameObject unit = Engine.Find("Planet/CommonCharacter01(Clone)");
            HP hp = unit.GetComponent<HP>();
            WaitFor(s, () => hp._hp < hp._maxHP, 20);
            float before = Points;
            s.Run("click " + Item(1), "wait 0.2", "tap Planet/CommonCharacter01(Clone)", "wait 0.5");
            Assert.InRange(before - Points, 300 - 20, 300);
            Assert.Contains("+14", Floating(unit).Select(e => e.text));

            int infection = hp._infection;
            s.Run("click " + Item(2), "wait 0.2", "tap Planet/CommonCharacter01(Clone)", "wait 2");
            Assert.Contains("+8", Floating(unit).Select(e => e.text));
            Assert.True(hp._infection > infection, "the cure zone raised the infection meter");
        }
    }

    // J49: a hit inside the cure zone starts the cure again: it goes on at the zone's rate, for a
    // native and a unit alike, not at twice that rate.
    [Fact]
    public void AHitInsideTheCureZoneKeepsTheCureRate()
    {
        using (Session s = Battle("Game02", true))
        {
            Func<float, Vector3> bottom = x => Quaternion.Euler(0, 0, 180 + x) * Vector3.up * 20.2f;
            GameObject zone = Util.Instance.LoadPrefabInstance("Effects/3D_Buff_01");
            zone.transform.position = bottom(0);
            Infection cure = zone.GetComponentInChildren<Infection>();
            cure._plusInfection = 3;
            cure._duration = 30;
            GameObject native = Util.Instance.LoadPrefabInstance("People/People");
            native.GetComponent<PeopleAI>().walkSpeed = 0;
            GameObject unit = Util.Instance.LoadPrefabInstance("Characters/Game/Common/CommonCharacter01");
            unit.GetComponent<HP>()._hp = unit.GetComponent<HP>()._maxHP = 100;
            native.transform.position = bottom(-6);
            unit.transform.position = bottom(6);
            s.Run("wait 1.5");
            // The first hit infects and starts the cure at once, the second lands inside the zone.
            for (int hit = 0; hit < 2; hit++)
            {
                foreach (GameObject target in new[] { native, unit })
                    BattleTests.Shoot(target, "Projectiles/ZombieProjectile", 1);
                s.Run("wait 1.5");
            }
            int nativeBefore = native.GetComponent<HP>()._infection, unitBefore = unit.GetComponent<HP>()._infection;
            s.Run("wait 3");
            Assert.Equal(nativeBefore + 3 * 3, native.GetComponent<HP>()._infection);
            Assert.Equal(unitBefore + 3 * 3, unit.GetComponent<HP>()._infection);
        }
    }

    // J49: a press refused for short points leaves the armed item ready for the tap, and an item is
    // placed where tapped also with the camera turned away from the landing view.
    [Fact]
    public void AnArmedItemIsPlacedAfterARefusedPressAndWithTheCameraTurned()
    {
        using (Session s = Battle("Game02", true, RichRocket))
        {
            Func<string, int> zones = name => Enumerable.Range(0, FxManager.Instance.transform.childCount).Count(i => FxManager.Instance.transform.GetChild(i).name == name + "(Clone)");
            WaitFor(s, () => Points >= 300, 40);
            Assert.True(Points < 350);
            s.Run("click " + Item(1), "click " + Item(3), "wait 0.2", "tap Planet/UnitSpawn", "wait 0.2");
            Assert.Equal(1, zones("3D_Recovery_01"));

            WaitFor(s, () => Points >= 250, 40);
            s.Run("swipe 0 300", "click " + Item(2), "wait 0.2", "tap Planet/UnitSpawn", "wait 0.2");
            Assert.Equal(1, zones("3D_Buff_01"));
        }
    }

    // J49: the missile strike, placed where the zombies besiege the rocket, blasts them for the
    // rocket's attack (give or take 2, as every hit): enough to kill them.
    [Fact]
    public void MissileStrikeKillsTheZombiesAtTheRocket()
    {
        using (Session s = Battle("Game02", true, RichRocket.Concat(new[] { "RocketAttackLevel=5" }).ToArray()))
        {
            Transform rocket = PlayerManager.Instance._rocket;
            Func<List<GameObject>> near = () => GameObject.FindGameObjectsWithTag("Zombie")
                .Where(z => z.GetComponent<ZombieAI>() && (z.transform.position - rocket.position).magnitude < 3.5f).ToList();
            WaitFor(s, () => Points >= 350 && near().Count >= 2, 40);
            List<GameObject> besiegers = near();
            Assert.True(besiegers.All(z => z.GetComponent<HP>()._hp < TBL.DataTable.Rocket.map[5].Attack - 2));
            int kills = int.Parse(Label(s, "GameUI/TopAnchor/Panel/ZombieLabel").Split(' ').Last());
            s.Run("click " + Item(3), "wait 0.2", "tap Planet/LandingZone", "wait 1");
            Assert.All(besiegers, z => Assert.True(z == null, "killed by the blast"));
            Assert.Equal("Kills: " + (kills + besiegers.Count), Label(s, "GameUI/TopAnchor/Panel/ZombieLabel"));
        }
    }

    // J49 refusals: an item can't be armed before the rocket lands, while its points are short, or
    // while it cools down after use; a tap on the planet then places nothing and costs nothing.
    [Fact]
    public void ItemsAreRefusedOutsidePlayWhenShortAndWhileCooling()
    {
        using (Session s = Battle("Game02", false, RichRocket))
        {
            GameObject select = Engine.Find("GameUI/BottomRightAnchor/ButtonPanel/RightScroll View/Grid/ItemActionButton1/SelectSprite");
            Func<int> zones = () => Enumerable.Range(0, FxManager.Instance.transform.childCount).Count(i => FxManager.Instance.transform.GetChild(i).name == "3D_Recovery_01(Clone)");
            s.Run("click " + Item(1), "wait 0.2", "tap Planet/ZombieHQs/ZombieHQ1", "wait 0.2");
            Assert.False(select.activeSelf);
            Assert.Equal(0, zones());

            s.Run("tap Planet/LandingZone", "wait 1.5");
            Assert.True(Points < 300);
            s.Run("click " + Item(1), "wait 0.2", "tap Planet/UnitSpawn", "wait 0.2");
            Assert.False(select.activeSelf);
            Assert.Equal(0, zones());

            WaitFor(s, () => Points >= 600, 40);
            s.Run("click " + Item(1), "wait 0.2");
            Assert.True(select.activeSelf);
            s.Run("tap Planet/UnitSpawn", "wait 0.2");
            Assert.False(select.activeSelf);
            Assert.Equal(1, zones());
            float before = Points;
            s.Run("click " + Item(1), "wait 0.2", "tap Planet/UnitSpawn", "wait 0.2");
            Assert.False(select.activeSelf);
            Assert.Equal(1, zones());
            Assert.True(Points > before, "nothing paid while cooling down");
        }
    }

    // J51: two fingers zoom the camera between its heights, one finger orbits it round the planet,
    // and the place button eases it back to the landing view.
    [Fact]
    public void CameraZoomsOrbitsAndPlaceEasesItBack()
    {
        using (Session s = Battle("Game02", true))
        {
            Assert.Equal(55f, Height);
            Assert.Contains("CameraRoot/Main Camera: position (0, 50, 0) rotation (90, 0, 0)", s.Run("pinch 100", "show CameraRoot"));
            s.Run("pinch 400");
            Assert.Equal(35f, Height);
            s.Run("pinch -400");
            Assert.Equal(55f, Height);

            Vector3 centre = LandingOnScreen;
            s.Run("swipe 120 360");
            float moved = (LandingOnScreen - centre).magnitude;
            Assert.True(moved > 50, "the planet turned on the screen");
            s.Run("click " + Place, "wait 0.2");
            float easing = (LandingOnScreen - centre).magnitude;
            Assert.InRange(easing, 1f, moved - 10);
            s.Run("wait 1");
            Assert.True((LandingOnScreen - centre).magnitude < 0.01f, "back to the landing view");
        }
    }

    // J51: the place button is refused while paused; the missile's shakes switch the camera's
    // gestures off until a second after the last blast.
    [Fact]
    public void CameraIgnoresPlaceWhilePausedAndGesturesWhileShaking()
    {
        using (Session s = Battle("Game02", true, RichRocket))
        {
            Vector3 centre = LandingOnScreen;
            s.Run("swipe 0 360");
            Vector3 turned = LandingOnScreen;
            s.Run("click GameUI/TopLeftAnchor/Panel/PauseSprite", "click " + Place, "wait 1",
                "click GameUI/TopAnchor/Panel/GamePauseLabel/ContinueButton", "wait 1.5");
            Assert.True((LandingOnScreen - turned).magnitude < 0.01f, "place refused while paused");
            s.Run("click " + Place, "wait 1");
            Assert.True((LandingOnScreen - centre).magnitude < 0.01f);

            WaitFor(s, () => Points >= 350, 30);
            s.Run("click " + Item(3), "wait 0.2", "tap Planet/ZombieHQs/ZombieHQ1", "wait 0.5");
            s.Run("pinch 400");
            Assert.InRange(Height, 54.5f, 55.5f);   // shaking, but not zoomed
            s.Run("wait 2", "pinch 400");
            Assert.Equal(35f, Height);
        }
    }

    // J55: Game01's tutorial, in the player's language: hints from the Tutorial rows with the game
    // paused while each waits, the point level-up, five scripted deployments (each tap allowed from
    // 60 points), the mud hut, then heal, cure and missile by the rocket's levels, to its end; the
    // stage is won only after it.
    [Fact]
    public void TutorialGuidesTheFirstBattleToItsEnd()
    {
        using (Session s = Battle("Game01", true, "RocketHealingLevel=3", "RocketAddictionLevel=4"))
        {
            Func<int, string> row = n => TBL.DataTable.Tutorial.map[n].English;
            s.Run("wait 2");
            Assert.Equal(row(1), Label(s, Blind + "Tutorial02/PlaceHelp"));
            string points = Label(s, "GameUI/BottomRightAnchor/Panel/PointLabel");
            s.Run("wait 2");
            Assert.Equal(points, Label(s, "GameUI/BottomRightAnchor/Panel/PointLabel"));   // paused

            s.Run("click " + Blind + "Tutorial02/Sprite", "wait 1.2");
            Assert.Equal("Lv 1", Label(s, "GameUI/BottomRightAnchor/Panel/LeftLevelUpButton/LevelLabel"));
            Assert.Equal(row(2), Label(s, Blind + "Tutorial03/PlaceHelp"));
            s.Run("click " + Blind + "Tutorial03/Sprite", "wait 2.2");
            Assert.Equal(row(3), Label(s, Blind + "Tutorial04/PlaceHelp"));
            s.Run("click " + Blind + "Tutorial04/Sprite", "wait 1.2");
            Assert.Equal(string.Format(row(4), 1), Label(s, Blind + "Tutorial05/PlaceHelp"));
            for (int n = 2; n <= 5; n++)
            {
                Assert.Contains("did not run", s.Run("click " + Blind + "Tutorial05/Sprite"));   // under 60 points
                WaitFor(s, () => Points >= 60, 15);
                s.Run("click " + Blind + "Tutorial05/Sprite");
                if (n == 4)
                    Assert.Equal(string.Format(row(5), 4), Label(s, Blind + "Tutorial05/PlaceHelp"));
            }
            Assert.Equal(5, GameObject.FindGameObjectsWithTag("Player").Count(p => p.name == "CommonCharacter01(Clone)"));

            s.Run("wait 3.2");
            Assert.Equal(row(6), Label(s, Blind + "Tutorial06/PlaceHelp"));
            WaitFor(s, () => Points >= 80, 15);
            s.Run("click " + Blind + "Tutorial06/Sprite", "wait 1.2");
            Assert.Equal("Lv 6", Label(s, "GameUI/BottomRightAnchor/Panel/LeftLevelUpButton/LevelLabel"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("click HUDRoot/HUDTextTutorial05(Clone)/TutorialUI05(Clone)", "wait 12.2");
            Assert.Equal(row(9), Label(s, Blind + "Tutorial08/PlaceHelp"));

            s.Run("click " + Blind + "Tutorial08/Sprite", "wait 7.2", "click HUDRoot/HUDTextTutorial09(Clone)/TutorialUI09(Clone)", "wait 0.1");
            Assert.Equal(TBL.DataTable.Rocket.map[3].Healing, Engine.Find("Planet/Fx/3D_Recovery_01(Clone)/3D_Recovery_01").GetComponent<Healing>()._plusHeal);
            s.Run("wait 9.2");
            Assert.Equal(row(12), Label(s, Blind + "Tutorial09/PlaceHelp"));

            s.Run("click " + Blind + "Tutorial09/Sprite", "wait 1.2", "click HUDRoot/HUDTextTutorial10(Clone)/TutorialUI10(Clone)", "wait 0.1");
            Assert.Equal(TBL.DataTable.Rocket.map[4].Addiction, Engine.Find("Planet/Fx/3D_Buff_01(Clone)/3D_Buff_01").GetComponent<Infection>()._plusInfection);
            s.Run("wait 15.2");
            Assert.Equal(row(14), Label(s, Blind + "Tutorial10/PlaceHelp"));

            s.Run("click " + Blind + "Tutorial10/Sprite", "wait 0.1");
            Assert.Equal("", Label(s, Blind + "Tutorial10/PlaceHelp"));   // the tapped hint closes at once
            s.Run("wait 1.1", "click HUDRoot/HUDTextTutorial11(Clone)/TutorialUI11(Clone)", "wait 1");
            Assert.NotNull(Engine.Find("Planet/Fx/MissileBomb(Clone)"));
            Assert.DoesNotContain("Tutorial", s.Run("show GameUI"));
            Assert.Equal(1f, Time.timeScale);

            // The zombie HQ outlasts the tutorial (no victory opened under a hint); the player's own
            // units then break it.
            GameObject victory = Engine.Find("GameUI/TopAnchor/Panel/GameVictory");
            Assert.False(victory.activeSelf);
            Assert.Single(GameManager.Instance._zombieHQ);
            for (int i = 0; i < 60 && !victory.activeSelf; i++)
                s.Run("click " + Unit0, "wait 1");
            Assert.True(victory.activeSelf, "the player's units win the stage after the tutorial");
        }
    }

    // J56: damaged units, huts and HQs show a health bar (and an infection bar while infected), full
    // ones none; hits float red numbers over them, and the hut calls for help.
    [Fact]
    public void BarsAndFloatingNumbersShowOverWhatIsHit()
    {
        using (Session s = Battle("Game02", false, RichRocket))
        {
            GameObject hut = Engine.Find("Planet/MudHuts/MudHut1");
            GameObject hq = Engine.Find("Planet/ZombieHQs/ZombieHQ1");
            s.Run("wait 2.5");
            HUDText overHut = Hud(hut);
            HUDText.Entry help = Floating(overHut).Single();
            Assert.Equal("Help!!!", help.text);
            Assert.Equal(Color.yellow, help.color);

            s.Run("tap Planet/LandingZone", "wait 1.5");
            WaitFor(s, () => Points >= 60, 10);
            s.Run("click " + Unit0);
            GameObject unit = Engine.Find("Planet/CommonCharacter01(Clone)");
            HP hp = unit.GetComponent<HP>();
            WaitFor(s, () => hp._hp < hp._maxHP, 30);
            Assert.Equal(80f * hp._hp / hp._maxHP, Bar(unit, "Bar_hp"), 3);
            Assert.Equal(80f * hp._infection / hp._maxInfection, Bar(unit, "Bar_infection"), 3);
            Assert.Equal(-1, Bar(hq, "Bar_hp"));
            HUDText.Entry hit = Floating(unit).Last();
            Assert.True(int.Parse(hit.text) < 0 && hit.color == Color.red, "the hit floats a red number");
            string screen = s.Run("show Planet/CommonCharacter01(Clone)");
            Assert.Contains("Planet/CommonCharacter01(Clone): [Bar_hp] " + Bar(unit, "Bar_hp").ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " px", screen);
            Assert.EndsWith("Planet/CommonCharacter01(Clone) floats: " + hit.text, screen.TrimEnd());

            HP hqHP = hq.GetComponent<HP>();
            for (int i = 0; i < 30 && hqHP._hp == hqHP._maxHP; i++)
                s.Run("click " + Unit0, "wait 2");
            Assert.True(Floating(overHut).Count(e => e.text.StartsWith("-") && e.color == Color.red) > 0, "hits on the hut float");
            Assert.True(Floating(hq).Count(e => e.text.StartsWith("-") && e.color == Color.red) > 0, "hits on the HQ float");
            Assert.Equal(80f * hqHP._hp / hqHP._maxHP, Bar(hq, "Bar_hp"), 3);
        }
    }
}
