/*
 * Plays battle scenes end to end through a scripted Session. Each test seeds PlayerPrefs, restarts
 * into the lobby, then loads or navigates to a GameNN scene. It then drives the game with click,
 * tap, wait and show commands and checks the GameManager, UISetting and PlayerManager singletons,
 * the saved keys and the text that show returns. Helpers build command strings, find objects by
 * path or tag, and place actors at distance 20.2 from the origin by polar angle, so targeting
 * tests can set exact 3D distances. Play starts about a second after the rocket lands, so most
 * tests tap the landing zone and wait before acting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Stage = TBL.DataTable.Planet;

// Battle (issue 11): setup (J38), landing (J39), build points (J40), point level (J41), deploying
// (J42), fights and kills (J43, J45), zombie HQs (J44), out-attack and boss waves (J46, J47), pause
// (J52), victory (J53) and defeat (J54), played through the host in the GameNN scenes.
public class BattleTests
{
    /// <summary>
    /// Row1 and Row2 end in UnitActionButton with no index, so callers append the slot number, as
    /// in Row1 + "0" for the first button of either row; Map likewise takes a stage item index.
    /// </summary>
    const string Row1 = "GameUI/BottomLeftAnchor/ButtonPanel/LeftScroll View/Grid/UnitActionButton";
    const string Row2 = "GameUI/BottomLeftAnchor/ButtonPanel/LeftScroll View2/Grid/UnitActionButton";
    const string Change = "GameUI/BottomLeftAnchor/ButtonPanel/ChangeButton";
    const string LevelUp = "GameUI/BottomRightAnchor/Panel/LeftLevelUpButton";
    const string Points = "GameUI/BottomRightAnchor/Panel/PointLabel";
    const string Pause = "GameUI/TopLeftAnchor/Panel/PauseSprite";
    const string Menu = "GameUI/TopAnchor/Panel/GamePauseLabel";
    const string Alarm = "GameUI/TopAnchor/Panel/ExclamationSprite";
    const string Won = "GameUI/TopAnchor/Panel/GameVictory";
    const string Lost = "GameUI/TopAnchor/Panel/GameFail";
    const string Map = "UI/Planet/CenterAnchor/StagePanel/Planet01ItemScrollView/UIGrid/GamePlanetItem";

    // Seeds the save (stage opened, unlock notices seen, then seed), starts the lobby and loads GameNN.
    static void Battle(Session s, int stage, System.Action seed = null)
    {
        // Seed writes the save and reaches the lobby; only then is the stage scene loaded
        // directly, skipping the stage map.
        Seed(s, stage, seed);
        Engine.LoadScene($"Game{stage:00}");
        s.Run("wait 1");
    }

    static void Seed(Session s, int planet, System.Action seed)
    {
        // CurrentPlanet marks how far the player has opened stages; the win tests read it back to
        // see whether a clear opened the next stage.
        PlayerPrefs.SetInt("CurrentPlanet", planet);
        for (int i = 0; i < 4; i++)
            PlayerPrefs.SetInt("CharacterUnlock" + i, 1);
        // seed runs before Restart and the title click, so whatever it writes is already in the
        // save when the lobby starts.
        if (seed != null)
            seed();
        s.Restart();
        // A fixed seed makes the random draws repeat from run to run, so spawn and fight timings
        // the tests wait on stay the same.
        UnityEngine.Random.InitState(11);
        s.Run("click Title/StartButton", "wait 3");
    }

    /// <summary>
    /// Paths such as "LeftScroll View" hold spaces, so the path is quoted to stay one argument of
    /// the command.
    /// </summary>
    static string Click(string path) { return "click \"" + path + "\""; }

    /// <summary>
    /// False both when nothing is found and when the object or any parent is inactive, so a hidden
    /// panel counts as not shown.
    /// </summary>
    static bool Active(string path) { GameObject go = Engine.Find(path); return go != null && go.activeInHierarchy; }

    /// <summary>
    /// Point total as a float; tests compare it with ranges because it keeps accruing between
    /// commands.
    /// </summary>
    static float Pts { get { return UISetting.Instance.pointCount; } }

    static HP Rocket { get { return Engine.Find("Planet/Rocket/Rocket").GetComponent<HP>(); } }

    static GameObject[] Tagged(string tag, string prefab)
    {
        // Instantiated prefabs carry the "(Clone)" suffix, so the exact name match keeps, say,
        // CommonZombie01 apart from CommonZombie02 and from objects placed in the scene.
        return GameObject.FindGameObjectsWithTag(tag).Where(g => g.name == prefab + "(Clone)").ToArray();
    }

    /// <summary>
    /// Player-tagged objects without a CharacterAI are left out, so only deployed units are
    /// counted.
    /// </summary>
    static GameObject[] Units() { return GameObject.FindGameObjectsWithTag("Player").Where(g => g.GetComponent<CharacterAI>() != null).ToArray(); }

    // Runs wait steps until the condition holds or the game time runs out; returns whether it held.
    static bool Until(Session s, Func<bool> done, float seconds, float step = 0.5f)
    {
        // Stops early once the condition holds; otherwise it waits at most seconds rounded up to
        // whole steps, e.g. 10 s at 0.5 gives at most 20 waits. InvariantCulture keeps the decimal
        // point, so "0.5" is never written as "0,5".
        for (float t = 0; t < seconds && !done(); t += step)
            s.Run("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // Checked once more after the last wait, so a condition that turns true on the final step
        // still counts.
        return done();
    }

    /// <summary>
    /// Thin wrapper over the data table so expected values come from the same table the game reads.
    /// </summary>
    static int Hp(CharacterKind kind, int id, int level) { return DataTableManager.Instance.HP(kind, id, level); }

    /// <summary>
    /// Prefab paths for Put: a common unit and a common zombie.
    /// </summary>
    const string Unit = "Characters/Game/Common/CommonCharacter01", Zombie = "Zombie/Common/CommonZombie01";

    // An actor from its prefab (HP 100 where the prefab sets none; a unit so made stands still) on the
    // ground at polar angle theta from the landing zone and azimuth phi from +x towards +z.
    static GameObject Put(string prefab, float theta, float phi)
    {
        GameObject go = Util.Instance.LoadPrefabInstance(prefab);
        // Parented under UnitManager like the game's own spawns.
        go.transform.parent = UnitManager.Instance.transform;
        Ground(go.transform, theta, phi);
        HP hp = go.GetComponent<HP>();
        // Fixes both current and maximum HP, so the actor starts at full health.
        if (hp._hp <= 0)
            hp._hp = hp._maxHP = 100;
        return go;
    }

    static void Ground(Transform t, float theta, float phi)
    {
        // Example: theta 180 puts the actor at (0, -20.2, 0); theta 168, phi 0 gives about (4.2,
        // -19.76, 0); theta 160, phi 90 gives about (0, -18.98, 6.91).
        float a = theta * Mathf.Deg2Rad, b = phi * Mathf.Deg2Rad;
        t.position = new Vector3(Mathf.Sin(a) * Mathf.Cos(b), Mathf.Cos(a), Mathf.Sin(a) * Mathf.Sin(b)) * 20.2f;
        // Turns the local up axis to point along the position vector, so the actor stands outward
        // from the origin and Shoot can use its up and forward.
        t.rotation = Quaternion.FromToRotation(Vector3.up, t.position);
    }

    // A shot of the prefab that overlaps the target from the next physics step.
    internal static void Shoot(GameObject target, string prefab, int damage)
    {
        GameObject shot = Util.Instance.LoadPrefabInstance(prefab);
        shot.GetComponent<Projectile>()._damage = damage;
        // Matching rotation means the offsets below follow the target's own axes.
        shot.transform.rotation = target.transform.rotation;
        // One unit above the target and one unit behind it, close enough to overlap the target.
        shot.transform.position = target.transform.position + target.transform.up - target.transform.forward;
    }

    [Fact]
    public void SetupReadsTheStageRowAndShowsTheHud()
    {
        using (Session s = new Session())
        {
            Battle(s, 12);
            // Expected values come straight from the stage row, so the test holds whatever the
            // table says.
            Stage.Values row = Stage.map[12];
            Assert.Equal(row.MudhutEnergy, Engine.Find("Planet/MudHuts/MudHut1").GetComponent<HP>()._hp);
            Assert.Equal(row.PeopleNumber, GameManager.Instance._people);
            Assert.Equal(row.OutAttackTime, UISetting.Instance._outAttack);
            Assert.Equal(row.BossAttackTime, UISetting.Instance._bossAttack);
            Assert.Equal(row.ZombiePower, UISetting.Instance._zmobiePower);

            string hud = s.Run("show GameUI");
            Assert.Contains("PlanetLabel: Stage 2-2", hud);
            Assert.Contains("ZombieLabel: Kills: 0", hud);
            Assert.Contains("NativeLabel: Rescued: 0", hud);
            Assert.Contains("PlaceButton/Label: Reset View", hud);
            // With the default save only the first unit slot is filled, so UnitActionButton1 must
            // be absent.
            Assert.Contains("UnitActionButton0/PointLabel: " + TBL.DataTable.Characters.map[1].CommonCoast, hud);
            Assert.DoesNotContain("UnitActionButton1", hud);
            for (int i = 1; i <= 3; i++)
                Assert.Contains($"ItemActionButton{i}/PointLabel: {TBL.DataTable.Item.map[i + 1].Point}", hud);
            Assert.Contains("LeftLevelUpButton/LevelLabel: Lv 0", hud);
            Assert.Contains("LeftLevelUpButton/PointLabel: " + TBL.DataTable.Point.map[0].PointPrice, hud);
            // The HUD point counter stays hidden until play begins after landing.
            Assert.DoesNotContain("Panel/PointLabel:", hud);
            Assert.Equal(TBL.DataTable.Characters.map[1].CommonTime, Engine.Find(Row1 + "0").GetComponent<ActionProgress>()._time);
            Assert.False(Active(Change));
            Assert.False(Active(Alarm));
            Assert.Contains("PlaceHelp: Tap the landing zone to land your rocket!", s.Run("show HUDRoot"));
        }
    }

    [Fact]
    public void TheRocketLandsOnceOnTheLandingZoneAndPlayStartsASecondLater()
    {
        using (Session s = new Session())
        {
            Battle(s, 2, () => PlayerPrefs.SetInt("RocketLevel", 3));
            // Tapping a hut must neither create the rocket nor start play.
            s.Run("tap Planet/MudHuts/MudHut1", "wait 0.5");
            Assert.Null(Engine.Find("Planet/Rocket"));
            Assert.Equal(GameState.Ready, GameManager.Instance._gameState);

            s.Run("tap Planet/LandingZone", "wait 0.5");
            // RocketLevel 3 from the seed selects Rocket row 3 for both current and maximum HP.
            Assert.Equal(TBL.DataTable.Rocket.map[3].HP, Rocket._hp);
            Assert.Equal(TBL.DataTable.Rocket.map[3].HP, Rocket._maxHP);
            Assert.DoesNotContain("PlaceHelp", s.Run("show HUDRoot"));
            Assert.DoesNotContain("Panel/PointLabel:", s.Run("show GameUI/BottomRightAnchor"));
            // 0.5 s after the tap the counter is still hidden, and after 0.6 s more it shows: play
            // begins about one second after landing.
            Assert.Contains("Panel/PointLabel: ", s.Run("wait 0.6", "show GameUI/BottomRightAnchor"));
            Assert.Equal(GameState.Play, GameManager.Instance._gameState);

            s.Run("tap Planet/LandingZone", "wait 0.2");
            // GetComponentsInChildren with true also counts inactive objects, so a second hidden
            // rocket from the repeat tap would still fail this check.
            Assert.Single(Engine.Find("Planet").GetComponentsInChildren<RocketAI>(true));
            Assert.Empty(Tagged("Zombie", "CommonZombie02"));
            // The first HQ spawn comes half a repeat period into play, so waiting RepeatRate1 / 2
            // past this point reveals it.
            s.Run("wait " + (Stage.map[2].RepeatRate1 / 2f));
            Assert.Single(Tagged("Zombie", "CommonZombie02"));
        }
    }

    [Fact]
    public void PointsAccrueAtTheRocketSpeedUpToTheCap()
    {
        using (Session s = new Session())
        {
            // RocketPointSpeedLevel 5 gives 10 points a second (checked below); RocketPointLevel 2
            // selects the PointLevel02 cap column.
            Battle(s, 2, () => { PlayerPrefs.SetInt("RocketPointSpeedLevel", 5); PlayerPrefs.SetInt("RocketPointLevel", 2); });
            s.Run("tap Planet/LandingZone", "wait 1.5");
            float before = Pts;
            s.Run("wait 10");
            // 10 s at 10 points a second is 100, with 0.5 of slack for wait granularity.
            Assert.InRange(Pts - before, 10 * 10f - 0.5f, 10 * 10f + 0.5f);
            Assert.Contains($"Panel/PointLabel: {Mathf.RoundToInt(Pts)}/{TBL.DataTable.Point.map[0].PointLevel02}", s.Run("show GameUI/BottomRightAnchor"));
            s.Run("wait 15");
            // From roughly 115 points, 15 s more at 10 a second would pass 220, so the total stops
            // at the cap.
            Assert.Contains("Panel/PointLabel: 220/220", s.Run("show GameUI/BottomRightAnchor"));
        }
    }

    [Fact]
    public void RaisingThePointLevelPaysItsPriceAndLiftsTheCapUpToLevelNine()
    {
        using (Session s = new Session())
        {
            // High speed and rocket levels let points come fast and keep the rocket alive through
            // nine level-ups.
            Battle(s, 2, () => { PlayerPrefs.SetInt("RocketPointSpeedLevel", 20); PlayerPrefs.SetInt("RocketLevel", 20); });
            s.Run("tap Planet/LandingZone", "wait 1.5");
            float short_ = Pts;
            // At 1.5 s there are too few points, so the click must change neither the level nor
            // the total.
            s.Run(Click(LevelUp));
            Assert.Equal(0, UISetting.Instance.pointLevel);
            Assert.True(Pts >= short_);

            Assert.True(Until(s, () => Pts >= 100, 10));
            float paid = Pts;
            string shown = s.Run(Click(LevelUp), "show GameUI/BottomRightAnchor/Panel");
            Assert.Contains("LevelLabel: Lv 1", shown);
            Assert.Contains("LeftLevelUpButton/PointLabel: 150", shown);
            Assert.Contains("/" + TBL.DataTable.Point.map[1].PointLevel01, shown);
            // The level-1 price of 100 is taken off; up to 1.5 points may accrue between reading
            // paid and the click.
            Assert.InRange(Pts, paid - 100, paid - 98.5f);

            for (int level = 1; level < 9; level++)
            {
                // Each step pays the price shown for the current level, e.g. the level-1 step pays
                // Point.map[1].PointPrice, which the label showed as 150.
                int price = TBL.DataTable.Point.map[level].PointPrice;
                Assert.True(Until(s, () => Pts >= price, 60));
                s.Run(Click(LevelUp));
                Assert.Equal(level + 1, UISetting.Instance.pointLevel);
            }
            shown = s.Run("show GameUI/BottomRightAnchor/Panel");
            Assert.Contains("LevelLabel: Lv 9", shown);
            Assert.Contains("LeftLevelUpButton/PointLabel: MAX", shown);
            float top = Pts;
            // At level 9 the button shows MAX, and a click must neither raise the level nor spend
            // points.
            s.Run(Click(LevelUp));
            Assert.Equal(9, UISetting.Instance.pointLevel);
            Assert.True(Pts >= top);
        }
    }

    [Fact]
    public void DeployingAUnitPaysItsCostAndRefusesWithoutRocketOutsidePlayWhileCoolingOrShort()
    {
        using (Session s = new Session())
        {
            // Level 3 of character 0 fixes the HP and attack the deployed unit must carry.
            Battle(s, 2, () => PlayerPrefs.SetInt("CommonCharacterLevel0", 3));
            int cost = TBL.DataTable.Characters.map[1].CommonCoast;
            // The first click comes before landing, the second 1.1 s after landing, when play has
            // just begun and points are far short of the cost, so neither deploys.
            s.Run(Click(Row1 + "0"), "tap Planet/LandingZone", "wait 1.1", Click(Row1 + "0"));
            Assert.Empty(Units());

            // Twice the cost plus a margin lets a second deploy be afforded later, so the refusal
            // checked after the first deploy can only be the cooldown.
            Assert.True(Until(s, () => Pts >= 2 * cost + 5, 30));
            // While paused, the deploy click is refused even with enough points.
            s.Run(Click(Pause), "wait 1", Click(Row1 + "0"));
            Assert.Empty(Units());
            s.Run(Click(Menu + "/ContinueButton"), "wait 0.6");

            float before = Pts;
            s.Run(Click(Row1 + "0"));
            GameObject unit = Assert.Single(Units());
            Assert.Equal("CommonCharacter01(Clone)", unit.name);
            Assert.Equal(Hp(CharacterKind.Common, 0, 3), unit.GetComponent<HP>()._hp);
            Assert.Equal(Hp(CharacterKind.Common, 0, 3), unit.GetComponent<HP>()._maxHP);
            Assert.Equal(DataTableManager.Instance.Attack(CharacterKind.Common, 0, 3), unit.GetComponent<HP>()._attack);
            Assert.True(Vector3.Distance(unit.transform.position, Engine.Find("Planet/UnitSpawn").transform.position) < 3f);
            // Exactly the cost is taken off, with up to one point of accrual allowed.
            Assert.InRange(Pts, before - cost, before - cost + 1);

            s.Run(Click(Row1 + "0"));
            Assert.Single(Units());
            // During the cooldown the price label is hidden and a second click does nothing; after
            // CommonTime seconds the price returns and the next deploy goes through.
            Assert.DoesNotContain("UnitActionButton0/PointLabel", s.Run("show GameUI/BottomLeftAnchor"));
            s.Run("wait " + TBL.DataTable.Characters.map[1].CommonTime);
            Assert.Contains("UnitActionButton0/PointLabel: " + cost, s.Run("show GameUI/BottomLeftAnchor"));
            s.Run(Click(Row1 + "0"));
            Assert.Equal(2, Units().Length);
        }
    }

    [Fact]
    public void TheRowSwapButtonShowsTeamTwo()
    {
        using (Session s = new Session())
        {
            Battle(s, 2, () =>
            {
                PlayerPrefs.SetInt("CommonCharacterLevel1", 1);
                // A filled team-two slot 20 makes ChangeButton appear and gives Row2 a button
                // priced from Characters row 2.
                PlayerPrefs.SetString("TakeCharacterName20", "x");
                PlayerPrefs.SetString("TakeCharacterClass20", "Common");
                PlayerPrefs.SetInt("TakeCharacterID20", 1);
            });
            Assert.True(Active(Change));
            Assert.Contains("UnitActionButton0/PointLabel: " + TBL.DataTable.Characters.map[2].CommonCoast, s.Run("show \"GameUI/BottomLeftAnchor/ButtonPanel/LeftScroll View2\""));
            s.Run("tap Planet/LandingZone", "wait 11");
            // Row2 is hidden until the swap, so the session reports the click as not run.
            Assert.Contains("did not run", s.Run(Click(Row2 + "0")));
            Assert.Empty(Units());

            s.Run(Click(Change), "wait 0.3", Click(Row2 + "0"));
            Assert.Equal("CommonCharacter02(Clone)", Assert.Single(Units()).name);
            // After the swap Row1 is hidden in turn.
            Assert.Contains("did not run", s.Run(Click(Row1 + "0")));
        }
    }

    [Fact]
    public void UnitsAndZombiesFightKillsCountAndPayAndAnInfectedUnitTurns()
    {
        using (Session s = new Session())
        {
            Battle(s, 2);
            // Nine seconds of play buy one unit in slot 0.
            s.Run("tap Planet/LandingZone", "wait 9", Click(Row1 + "0"));
            GameObject unit = Assert.Single(Units());
            int die = TBL.DataTable.Zombie.map[2].CommonDiePoint;
            bool paid = false;
            // Up to 600 steps of 0.1 s, i.e. 60 s, looking for a step with exactly one new kill,
            // no rescue, and points below 199 so the reward is not clipped by the cap.
            for (int i = 0; i < 600 && !paid; i++)
            {
                float before = Pts;
                int kills = GameManager.Instance._killZombie, saved = GameManager.Instance._saveHuman;
                s.Run("wait 0.1");
                if (GameManager.Instance._killZombie == kills + 1 && GameManager.Instance._saveHuman == saved && Pts < 199)
                {
                    // The kill pays CommonDiePoint; the extra 1.5 covers accrual during the 0.1 s
                    // step.
                    Assert.InRange(Pts - before, die, die + 1.5f);
                    Assert.Contains("ZombieLabel: Kills: " + (kills + 1), s.Run("show GameUI/TopAnchor"));
                    paid = true;
                }
            }
            Assert.True(paid);

            // Left alone, the unit is worn down; Unity's null check turns true once it is
            // destroyed.
            Assert.True(Until(s, () => unit == null, 90));
            GameObject turned = Assert.Single(Tagged("Zombie", "CommonZombie01"));
            // The unit that turns keeps level-1 unit HP divided by the stage's ZombiePower as its
            // maximum.
            Assert.Equal(Convert.ToInt32(Hp(CharacterKind.Common, 0, 1) / Stage.map[2].ZombiePower), turned.GetComponent<HP>()._maxHP);
            Assert.Equal(100, turned.GetComponent<ZombieAI>()._playerAwayDistance);
        }
    }

    // J43, J45, J47: round the planet's bottom, things apart in depth (z) lie close in x and y. A
    // zombie and a boss still take the nearer of two units and of two natives, and a unit the nearer
    // of two huts and of two zombies, though the other lies closer in x and y.
    [Fact]
    public void UnitsZombiesAndBossesTakeTheNearestTargetCountingDepth()
    {
        using (Session s = new Session())
        {
            Battle(s, 6);
            s.Run("tap Planet/LandingZone", "wait 1.5");
            GameObject zombie = Put(Zombie, 180, 0), boss = Put("Zombie/Boss/BossZombie01", 180, 0);
            // At the planet's bottom the near unit lies about 4.2 away in 3D but 4.22 in x and y,
            // while the far unit lies about 1.22 away in x and y but about 7.0 in 3D; the assert
            // below checks the x-y half of that.
            GameObject nearUnit = Put(Unit, 168, 0), farUnit = Put(Unit, 160, 90);
            GameObject nearNative = Put("People/People", 168, 180), farNative = Put("People/People", 160, 270);
            Assert.True(Vector2.Distance(farUnit.transform.position, zombie.transform.position) < Vector2.Distance(nearUnit.transform.position, zombie.transform.position));
            // Gives the AI time to pick targets before they are read.
            s.Run("wait 1.2");
            Assert.Same(nearNative.transform, zombie.GetComponent<ZombieAI>()._people);
            Assert.Same(nearUnit.transform, zombie.GetComponent<ZombieAI>()._player);
            Assert.Same(nearNative.transform, boss.GetComponent<BossAI>()._people);
            Assert.Same(nearUnit.transform, boss.GetComponent<BossAI>()._player);
            // Cleared so these actors cannot steal targets in the second half.
            foreach (GameObject go in new[] { zombie, boss, nearUnit, farUnit, nearNative, farNative })
                UnityEngine.Object.Destroy(go);

            Transform nearHut = Engine.Find("Planet/MudHuts/MudHut1").transform, farHut = Engine.Find("Planet/MudHuts/MudHut2").transform;
            // The existing huts are moved into the same near/far layout as the units above.
            Ground(nearHut, 168, 180);
            Ground(farHut, 160, 270);
            GameObject unit = Put(Unit, 180, 0);
            GameObject nearZombie = Put(Zombie, 168, 0), farZombie = Put(Zombie, 160, 90);
            s.Run("wait 1.2");
            Assert.Same(nearHut, unit.GetComponent<CharacterAI>()._defence);
            Assert.Same(nearZombie.transform, unit.GetComponent<CharacterAI>()._enemy);
        }
    }

    // J43, J45: a zombie 12 away in depth but 4 in x and y is out of reach: a unit by its hut stays
    // there rather than chase it, and the zombie keeps to its road rather than chase the unit.
    [Fact]
    public void AZombieFarOffInDepthLeavesAUnitAtItsHutAndKeepsToItsRoad()
    {
        using (Session s = new Session())
        {
            Battle(s, 2);
            s.Run("tap Planet/LandingZone", "wait 1.5");
            Transform hut = Engine.Find("Planet/MudHuts/MudHut1").transform;
            // The hut sits about 2.1 from the unit. The zombie at theta 144, phi 90 lies about 3.9
            // off in x and y but 11.9 in z.
            Ground(hut, 174, 0);
            GameObject unit = Put(Unit, 180, 0);
            // At speed 2 a chase over 3 s could cover 6, well past the 3 allowed, so staying put
            // cannot come from slowness.
            unit.GetComponent<CharacterAI>().walkSpeed = 2;
            GameObject zombie = Put(Zombie, 144, 90);
            Vector3 road = zombie.transform.position;
            s.Run("wait 3");
            Assert.True(Vector3.Distance(unit.transform.position, hut.position) < 3f, "the unit stays at its hut");
            Assert.True(Vector3.Distance(zombie.transform.position, road) < 1f, "the zombie stays on its road");
        }
    }

    // J43, J45, J48: two shots landing in one physics step on a unit, a zombie and a native, each
    // with 1 HP left, end each of them once: one zombie from the unit, one from the native, one kill.
    [Fact]
    public void TwoShotsInOneStepEndAUnitAZombieAndANativeOnce()
    {
        using (Session s = new Session())
        {
            Battle(s, 2);
            s.Run("tap Planet/LandingZone", "wait 1.5");
            GameObject unit = Put(Unit, 150, 0), zombie = Put("Zombie/Common/CommonZombie02", 150, 120), native = Put("People/People", 150, 240);
            // At 1 HP a single 5-damage shot would kill, so the second shot in the same step tests
            // that each death is handled once.
            foreach (GameObject go in new[] { unit, zombie, native })
                go.GetComponent<HP>()._hp = 1;
            // Lets the placed actors settle before the shots land.
            s.Run("wait 1.2");
            Vector3 unitAt = unit.transform.position, nativeAt = native.transform.position;
            int kills = GameManager.Instance._killZombie;
            // Two rounds place two shots on each target before any physics step runs.
            for (int i = 0; i < 2; i++)
            {
                Shoot(unit, "Projectiles/ZombieProjectile", 5);
                Shoot(zombie, "Projectiles/PlayerProjectile", 5);
                Shoot(native, "Projectiles/ZombieProjectile", 5);
            }
            s.Run("wait 0.1");
            Assert.True(unit == null && zombie == null && native == null);
            // Each dead unit or native must leave exactly one CommonZombie01 within 3 of where it
            // stood.
            Assert.Single(Tagged("Zombie", "CommonZombie01").Where(z => Vector3.Distance(z.transform.position, unitAt) < 3f));
            Assert.Single(Tagged("Zombie", "CommonZombie01").Where(z => Vector3.Distance(z.transform.position, nativeAt) < 3f));
            Assert.Equal(kills + 1, GameManager.Instance._killZombie);
        }
    }

    [Fact]
    public void ALaserUnitKeepsFiringAfterItsBeamHits()
    {
        using (Session s = new Session())
        {
            // TakeCharacterID0 5 puts character 5, whose prefab is CommonCharacter06, into slot 0
            // at level 1.
            Battle(s, 2, () => { PlayerPrefs.SetInt("TakeCharacterID0", 5); PlayerPrefs.SetInt("CommonCharacterLevel5", 1); });
            // Sixteen seconds of play buy the dearer unit.
            s.Run("tap Planet/LandingZone", "wait 16", Click(Row1 + "0"));
            Assert.Equal("CommonCharacter06(Clone)", Assert.Single(Units()).name);
            // A second kill needs the unit to fire again after its first beam hits.
            Assert.True(Until(s, () => GameManager.Instance._killZombie >= 2, 60));
        }
    }

    [Fact]
    public void ZombieHQsSpawnTheirSequenceUpToTheirLimit()
    {
        using (Session s = new Session())
        {
            // A strong rocket keeps the battle going through the whole spawn sequence.
            Battle(s, 2, () => PlayerPrefs.SetInt("RocketLevel", 20));
            Stage.Values row = Stage.map[2];
            s.Run("tap Planet/LandingZone", "wait 0.1");
            ZombieHQ hq = Engine.Find("Planet/ZombieHQs/ZombieHQ1").GetComponent<ZombieHQ>();
            Assert.Equal(row.EnemyHQ, hq._hp._hp);
            Assert.Equal(row.RepeatRate1, hq._repeatRate);
            // ZombieCountID is a comma list of zombie indexes played in turn; with "0,1" spawns
            // would be CommonZombie01, CommonZombie02, CommonZombie01 and so on.
            int[] ids = row.ZombieCountID.Split(',').Select(int.Parse).ToArray();
            // The first spawn comes half a period in; the 0.2 s margin lets it land before the
            // check.
            s.Run("wait " + (row.RepeatRate1 / 2f + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            for (int k = 0; k < row.Limit; k++)
            {
                // Spawns are parented under the HQ's _unit, so the last child is the newest.
                GameObject newest = hq._unit.GetChild(hq._unit.childCount - 1).gameObject;
                Assert.Equal($"CommonZombie{ids[k % ids.Length] + 1:00}(Clone)", newest.name);
                Assert.Equal(k + 1, GameObject.FindGameObjectsWithTag("Zombie").Length - 1);
                s.Run("wait " + row.RepeatRate1);
            }
            // The out-attack pair has joined; the HQ stays at its limit.
            s.Run("wait " + 2 * row.RepeatRate1);
            Assert.Equal(row.Limit + OutAttackManager.Instance._spawnPosition.Length, GameObject.FindGameObjectsWithTag("Zombie").Length - 1);
        }
    }

    [Fact]
    public void TheOutAttackWaveArrivesOnItsTimer()
    {
        using (Session s = new Session())
        {
            Battle(s, 2);
            Stage.Values row = Stage.map[2];
            // One second covers the start of play after landing; the second wait ends one second
            // short of OutAttackTime, so the alarm must still be off.
            s.Run("tap Planet/LandingZone", "wait 1", "wait " + (row.OutAttackTime - 1));
            Assert.False(Active(Alarm));
            // The alarm must come within the next 2 s, checked every 0.1 s.
            Assert.True(Until(s, () => Active(Alarm), 2, 0.1f));
            s.Run("wait 0.1");
            Transform[] spots = OutAttackManager.Instance._spawnPosition;
            GameObject[] wave = Tagged("Zombie", $"CommonZombie{row.OutAttackKind + 1:00}")
                .Where(z => spots.Any(p => Vector3.Distance(p.position, z.transform.position) < 1f)).ToArray();
            Assert.Equal(spots.Length, wave.Length);
            foreach (GameObject z in wave)
            {
                // Out-attack zombies take unit HP and attack at OutAttackLevel divided by
                // ZombiePower, and speed from the zombie table.
                Assert.Equal(Convert.ToInt32(Hp(CharacterKind.Common, row.OutAttackKind, row.OutAttackLevel) / row.ZombiePower), z.GetComponent<HP>()._hp);
                Assert.Equal(Convert.ToInt32(DataTableManager.Instance.Attack(CharacterKind.Common, row.OutAttackKind, row.OutAttackLevel) / row.ZombiePower), z.GetComponent<HP>()._attack);
                Assert.Equal(TBL.DataTable.Zombie.map[row.OutAttackKind + 1].CommonSpeed, z.GetComponent<ZombieAI>().walkSpeed);
            }
            Assert.All(GameObject.FindGameObjectsWithTag("Zombie").Where(z => z.GetComponent<ZombieAI>() != null),
                z => Assert.Equal(100, z.GetComponent<ZombieAI>()._playerAwayDistance));
            s.Run("wait 3.2");
            // The alarm goes off again about 3 s after it appears.
            Assert.False(Active(Alarm));
        }
    }

    [Fact]
    public void BossWavesArriveOnTheirTimerAndASecondWaveLeavesTheFirstBossBe()
    {
        using (Session s = new Session())
        {
            // Seed and LoadScene are called apart so the stage row can be changed in between,
            // before the scene reads it.
            Seed(s, 2, () => PlayerPrefs.SetInt("RocketLevel", 20));
            Stage.map[2].BossAttackTime = 10;   // first wave at 10 s of play, the next 15 s later
            Engine.LoadScene("Game02");
            // One second for the scene, one for the start of play, then 9.8 s of play: just short
            // of the first wave at 10 s.
            s.Run("wait 1", "tap Planet/LandingZone", "wait 1", "wait 9.8");
            Assert.Empty(PlayerManager.Instance._bossUnit);
            s.Run("wait 0.4");
            GameObject first = Assert.Single(PlayerManager.Instance._bossUnit);
            Vector3 spawn = RocketPlace.Instance._bossSpawnPosition[0].position;
            int level = Stage.map[2].BossLevel;
            Assert.Equal("BossZombie01(Clone)", first.name);
            // The boss appears within 1 of the first boss spawn point, with HP and attack for
            // BossLevel.
            Assert.True(Vector3.Distance(spawn, first.transform.position) < 1f);
            Assert.Equal(DataTableManager.Instance.BossHP(0, level), first.GetComponent<HP>()._hp);
            Assert.Equal(DataTableManager.Instance.BossAttack(0, level), first.GetComponent<HP>()._attack);
            Assert.Equal(Stage.map[1].BossSpeed, first.GetComponent<BossAI>().walkSpeed);
            Assert.True(Active(Alarm));

            // At 10.2 s of play, 15.3 s more passes the second wave at 25 s.
            s.Run("wait 15.3");
            Assert.Equal(2, PlayerManager.Instance._bossUnit.Count);
            GameObject second = PlayerManager.Instance._bossUnit[1];
            Assert.Same(first, PlayerManager.Instance._bossUnit[0]);
            Assert.True(Vector3.Distance(spawn, second.transform.position) < 2f);
            // By now the first boss has walked more than 5 away, while the second is still near
            // the spawn; it was not replaced.
            Assert.True(Vector3.Distance(spawn, first.transform.position) > 5f);
            Assert.Equal(DataTableManager.Instance.BossHP(0, level), second.GetComponent<HP>()._hp);
            s.Run("wait 2");
            Assert.Equal(2, PlayerManager.Instance._bossUnit.Count);
            Assert.Equal(0, GameManager.Instance._bossKill);
        }
    }

    [Fact]
    public void ABossKillCountsAndADefeatSavesTheTotals()
    {
        using (Session s = new Session())
        {
            // Level-10 units can beat a boss; the stored BossKillCount of 4 checks that the total
            // is added to rather than overwritten.
            Seed(s, 2, () => { PlayerPrefs.SetInt("CommonCharacterLevel0", 10); PlayerPrefs.SetInt("BossKillCount", 4); });
            Stage.map[2].BossAttackTime = 10;
            Engine.LoadScene("Game02");
            s.Run("wait 1", "tap Planet/LandingZone", "wait 2");
            // Sends a unit every 2 s, for up to 150 s, until a boss falls.
            Assert.True(Until(s, () => { s.Run(Click(Row1 + "0")); return GameManager.Instance._bossKill > 0; }, 150, 2f));
            // Then units stop coming, and the battle is left to end in defeat.
            Assert.True(Until(s, () => GameManager.Instance._gameState == GameState.FailEnd, 200, 2f));
            // The saved boss total and the leaderboard score both equal the seeded 4 plus this
            // battle's boss kills.
            Assert.Equal(4 + GameManager.Instance._bossKill, PlayerPrefs.GetInt("BossKillCount"));
            Assert.Equal(GameManager.Instance._killZombie, PlayerPrefs.GetInt("ZombieKillCount"));
            Assert.Equal(4 + GameManager.Instance._bossKill, GooglePlayManager.LeaderboardScores[GoogleConnet.LEADERBOARD_BOSS_KILL]);
        }
    }

    [Fact]
    public void PauseStopsTimeContinueResumesAndToLobbyLeavesTimeRunning()
    {
        using (Session s = new Session())
        {
            // A coin balance of 1234 checks that the lobby shows it with a group separator after
            // returning.
            Battle(s, 2, () => PlayerPrefs.SetInt("Coin", 1234));
            s.Run("tap Planet/LandingZone", "wait 3", Click(Pause), "wait 1");
            string menu = s.Run("show " + Menu);
            Assert.Contains("GotoLobbyButton/Label: To Lobby", menu);
            Assert.Contains("ContinueButton/Label: Continue", menu);
            float points = Pts, time = UISetting.Instance._time;
            // While paused, 5 s of waiting change neither the points nor the battle time, and the
            // point counter is hidden.
            Assert.DoesNotContain("Panel/PointLabel:", s.Run("wait 5", "show GameUI/BottomRightAnchor"));
            Assert.Equal(points, Pts);
            Assert.Equal(time, UISetting.Instance._time);

            s.Run(Click(Menu + "/ContinueButton"), "wait 1");
            Assert.False(Active(Menu));
            // After Continue, points accrue again and the counter returns.
            Assert.True(Pts > points);
            Assert.Contains("Panel/PointLabel:", s.Run("show GameUI/BottomRightAnchor"));

            s.Run(Click(Pause), "wait 1", Click(Menu + "/GotoLobbyButton"), "wait 3");
            Assert.Equal("Lobby", Engine.CurrentScene);
            // Leaving from the pause menu must leave the time scale at 1 in the lobby.
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("CoinLabel: 1,234", s.Run("show UI/LockPanel/TopRightAnchor"));
        }
    }

    // Plays stage 2 from the lobby's stage map until every HQ is down, the first unit sent after
    // idle seconds of play; returns the kills.
    static void WinStage2(Session s, int idle = 0)
    {
        // Map item 1 starts Game02; item 2 starts Game03.
        s.Run("click UI/MainPanel/BottomRightAnchor/Panel/GameStartButton", "wait 1",
            "click UI/Planet/BottomAnchor/Panel/PlanetInButton", "wait 1", "click " + Map + "1/GameButton", "wait 3");
        Assert.Equal("Game02", Engine.CurrentScene);
        // idle adds seconds of play before the first unit is sent, which the two-star test uses to
        // push the clear time past 120 s.
        s.Run("tap Planet/LandingZone", "wait 2", "wait " + idle);
        HP hq = Engine.Find("Planet/ZombieHQs/ZombieHQ1").GetComponent<HP>();
        // A unit is sent every 2 s until the HQ is destroyed or damaged, then until victory, each
        // phase within 110 s.
        Assert.True(Until(s, () => { s.Run(Click(Row1 + "0")); return hq == null || hq._hp < hq._maxHP; }, 110, 2f));
        Assert.True(Until(s, () => { s.Run(Click(Row1 + "0")); return GameManager.Instance._gameState == GameState.VictoryEnd; }, 110, 2f));
        Assert.Null(Engine.Find("Planet/ZombieHQs/ZombieHQ1"));
        // The HQ is replaced by its broken prefab.
        Assert.NotNull(Engine.Find("Planet/ZombieHQs/ZombieHQ_Break(Clone)"));
    }

    [Fact]
    public void AFirstClearWithThreeStarsPaysTheFullCoinsOpensTheNextStageAndSavesTheTotals()
    {
        using (Session s = new Session())
        {
            // CurrentPlanet 2 makes stage 2 the newest open stage, so this clear is a first clear.
            Seed(s, 2, null);
            WinStage2(s);
            Stage.Values row = Stage.map[2];
            int kills = GameManager.Instance._killZombie;
            // Three stars need a clear within 120 s; the two-star test passes that mark.
            Assert.True(UISetting.Instance._time < 120);
            Assert.Equal(row.PeopleNumber, GameManager.Instance._saveHuman);
            string shown = s.Run("show " + Won);
            Assert.Contains("CoinLabel: " + row.PlanetCoin, shown);
            Assert.Contains("killZombieLabel: Zombies killed " + kills, shown);
            Assert.Contains("NativeLabel: Natives rescued " + row.PeopleNumber, shown);
            for (int i = 1; i <= 3; i++)
                Assert.True(Active(Won + "/FullStarSprite0" + i));
            Assert.Equal(row.PlanetCoin, PlayerPrefs.GetInt("Coin"));
            // The first clear opens stage 3 and bumps StageCount and the star totals.
            Assert.Equal(3, PlayerPrefs.GetInt("CurrentPlanet"));
            Assert.Equal(1, PlayerPrefs.GetInt("StageCount"));
            Assert.Equal(3, PlayerPrefs.GetInt("Star1"));
            Assert.Equal(3, PlayerPrefs.GetInt("StarCont"));
            Assert.Equal(kills, PlayerPrefs.GetInt("ZombieKillCount"));
            Assert.Equal(row.PeopleNumber, PlayerPrefs.GetInt("AboriginalRescue"));
            Assert.Equal(1, GooglePlayManager.AchievementSteps[GoogleConnet.ACHIEVEMENT_STAGE]);
            Assert.Equal(3, GooglePlayManager.AchievementSteps[GoogleConnet.ACHIEVEMENT_STAR]);
            Assert.Equal(kills, GooglePlayManager.LeaderboardScores[GoogleConnet.LEADERBOARD_KILL_ZOMBIE]);

            s.Run("click " + Won + "/Button", "wait 3");
            Assert.Equal("Lobby", Engine.CurrentScene);
            Assert.Contains("CoinLabel: " + row.PlanetCoin, s.Run("show UI/LockPanel/TopRightAnchor"));
            s.Run("click UI/MainPanel/BottomRightAnchor/Panel/GameStartButton", "wait 1",
                "click UI/Planet/BottomAnchor/Panel/PlanetInButton", "wait 1", "click " + Map + "2/GameButton", "wait 3");
            // The newly opened stage is reachable from the map.
            Assert.Equal("Game03", Engine.CurrentScene);
        }
    }

    [Fact]
    public void ReplayingAClearedStagePaysAThirdAndOpensNothing()
    {
        using (Session s = new Session())
        {
            // CurrentPlanet 3 and the stored stars mark stage 2 as already cleared.
            Seed(s, 3, () => { PlayerPrefs.SetInt("Star1", 3); PlayerPrefs.SetInt("StarCont", 3); PlayerPrefs.SetInt("StageCount", 2); });
            WinStage2(s);
            // A replay pays a third, rounded by Convert.ToInt32: a PlanetCoin of 100 would give
            // 33.33, so 33.
            int coins = Convert.ToInt32(Stage.map[2].PlanetCoin / 3f);
            Assert.Contains("CoinLabel: " + coins, s.Run("show " + Won));
            Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(3, PlayerPrefs.GetInt("CurrentPlanet"));
            // Nothing is opened or counted again: CurrentPlanet and StageCount stay at their
            // seeded values.
            Assert.Equal(2, PlayerPrefs.GetInt("StageCount"));
            Assert.Equal(3, PlayerPrefs.GetInt("StarCont"));
        }
    }

    // A slower replay (two stars) keeps the stage's three stars and the total, so a later
    // three-star replay has nothing to add.
    [Fact]
    public void ReplayingWithFewerStarsKeepsTheBestStarsAndTheTotal()
    {
        using (Session s = new Session())
        {
            // RocketLevel 20 keeps the rocket alive through the idle 100 s; level-10 units still
            // clear the stage.
            Seed(s, 3, () => { PlayerPrefs.SetInt("Star1", 3); PlayerPrefs.SetInt("StarCont", 3); PlayerPrefs.SetInt("RocketLevel", 20); PlayerPrefs.SetInt("CommonCharacterLevel0", 10); });
            WinStage2(s, 100);
            Assert.True(UISetting.Instance._time >= 120);
            Assert.False(Active(Won + "/FullStarSprite03"));
            Assert.Equal(3, PlayerPrefs.GetInt("Star1"));
            Assert.Equal(3, PlayerPrefs.GetInt("StarCont"));
        }
    }

    [Fact]
    public void ZombiesBringTheRocketDownAndTheBattleEndsInDefeatOnce()
    {
        using (Session s = new Session())
        {
            Battle(s, 2, () => PlayerPrefs.SetInt("ZombieKillCount", 7));
            // With no units sent, zombies reach the rocket; after 30 s it is damaged but play goes
            // on.
            s.Run("tap Planet/LandingZone", "wait 30");
            Assert.True(Rocket._hp < Rocket._maxHP);
            Assert.Equal(GameState.Play, GameManager.Instance._gameState);
            Assert.True(Until(s, () => GameManager.Instance._gameState == GameState.FailEnd, 150, 1f));
            Assert.True(Rocket._hp <= 0);
            // A defeat pays a sixth of PlanetCoin in integer division, e.g. 100 gives 16.
            int coins = Stage.map[2].PlanetCoin / 6;
            string shown = s.Run("show " + Lost);
            Assert.Contains("CoinLabel: " + coins, shown);
            Assert.Contains("nameLabel: Stage 1-2", shown);
            Assert.Contains("killZombieLabel: Zombies killed 0", shown);
            Assert.False(Active(Won));
            // The wait lets the defeat settle; the coin reward is saved once, and CurrentPlanet
            // and the seeded ZombieKillCount are left unchanged.
            s.Run("wait 5");
            Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(7, PlayerPrefs.GetInt("ZombieKillCount"));
            Assert.Equal(2, PlayerPrefs.GetInt("CurrentPlanet"));

            // The defeat screen's button returns to the lobby, which shows the same coin balance.
            s.Run("click " + Lost + "/Button", "wait 3");
            Assert.Equal("Lobby", Engine.CurrentScene);
            Assert.Contains("CoinLabel: " + coins, s.Run("show UI/LockPanel/TopRightAnchor"));
        }
    }
}
