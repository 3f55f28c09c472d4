/*
 * Plays the title and lobby through the Session's text commands (click, wait, show, key) and
 * checks the printed output, the scene objects and the saved PlayerPrefs. Most tests first write
 * PlayerPrefs and restart through Seed, so the game starts on those values, and then walk from the
 * title into the lobby and on to the planet map. Line pulls one value out of the "show" output,
 * and Active tells whether an object is visible. Stamp and Now give times on the same clock as the
 * saved energy and gift stamps, so tests can place them a set number of seconds from now.
 */
using System;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

// Issue 7: title and lobby basics (jobs J1-J3, J5-J13, J33, J35), played through the host's commands.
public class LobbyBasicsTests
{
    /// <summary>
    /// Commands and object paths shared by the tests; Bar, Stages, Notice and Recharge are prefixes
    /// that callers extend with a child name or an item index, for example Stages + "1/PointLabel"
    /// for the second stage row.
    /// </summary>
    const string Lobby = "click Title/StartButton";
    const string Bar = "UI/LockPanel/TopRightAnchor/Panel/";
    const string Back = "click UI/LockPanel/BottomLeftAnchor/Panel/BackButton";
    const string Map = "click UI/MainPanel/BottomRightAnchor/Panel/GameStartButton";
    const string Enter = "click UI/Planet/BottomAnchor/Panel/PlanetInButton";
    const string Stages = "UI/Planet/CenterAnchor/StagePanel/Planet01ItemScrollView/UIGrid/GamePlanetItem";
    const string Notice = "UI/Planet/CenterAnchor/NeedEnergyPanel";
    const string Recharge = "UI/Planet/CenterAnchor/EnergyPanel";

    // Seconds on the game's clock (Util.GetTimestamp: local time since 1970-01-01 09:00).
    static int Stamp(DateTime t) { return (int)(t - DateTime.Parse("1970-01-01 09:00:00")).TotalSeconds; }
    /// <summary>
    /// The current moment on Stamp's clock, so Now() + 630 is a stamp 630 seconds ahead.
    /// </summary>
    static int Now() { return Stamp(DateTime.Now); }

    // Saves the values, then restarts on them; today's attendance gift is marked as taken unless asked.
    static void Seed(Session s, bool giftTaken, params (string key, int value)[] values)
    {
        // Tomorrow's midnight is saved as the gift stamp; J8 shows that a stamp of today's
        // midnight counts as yesterday's gift, so this value keeps the attendance panel shut and
        // no coupon is added.
        if (giftTaken)
            PlayerPrefs.SetInt("Today24", Stamp(DateTime.Today.AddDays(1)));
        foreach (var v in values)
            PlayerPrefs.SetInt(v.key, v.value);
        // The restart comes after all the writes, so the reload picks up every seeded key.
        s.Restart();
    }

    /// <summary>
    /// A path that isn't found counts as inactive, the same as an object hidden by itself or by a
    /// parent.
    /// </summary>
    static bool Active(string path) { GameObject go = Engine.Find(path); return go != null && go.activeInHierarchy; }

    /// <summary>
    /// Returns the value of the first output line of the form "path: value", or null if no line
    /// matches; for "A/B: 5\r\nA/C: 7" and path "A/C" it gives "7". The ": " after the path keeps
    /// "A/B" from matching "A/BC", and trimming '\r' handles CRLF output.
    /// </summary>
    static string Line(string shown, string path)
    {
        string line = shown.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(path + ": "));
        return line == null ? null : line.Substring(path.Length + 2);
    }

    [Fact]
    public void J1_FirstLaunchSetsTheDefaultsAndARestartReloadsEverySavedValue()
    {
        using (Session s = new Session())
        {
            // Right after the first launch, before any wait, common character 0 is level 1 and
            // sits in team 1 slot 0, while every other character, slot and currency starts at zero
            // or empty.
            VerifyManager vm = VerifyManager.Instance;
            Assert.Equal(1, vm._commonCharacter[0].level);
            Assert.All(vm._commonCharacter.Skip(1).Concat(vm._rareCharacter).Concat(vm._legendCharacter), c => Assert.Equal(0, c.level));
            Assert.Equal(("Twin Gunner", 0, "Common"), (vm._takeCharacter[0].name, vm._takeCharacter[0]._id, vm._takeCharacter[0]._class));
            Assert.True(vm._commonCharacter[0].use);
            Assert.All(vm._takeCharacter.Skip(1).Concat(vm._takeCharacter2), t => Assert.Equal(string.Empty, t.name));
            Assert.Equal((0, 0, 0, 1), (vm._coin, vm._coupon, vm._gem, vm._currentPlanet));
            s.Run("wait 0.1");
            Assert.Equal(200, vm._energy);

            // The team-2 slot is written as strings before Seed, because Seed takes only integer
            // pairs; the suffix 21 is read back below as _takeCharacter2[1].
            PlayerPrefs.SetString("TakeCharacterName21", vm._rareCharacter[2].name);
            PlayerPrefs.SetString("TakeCharacterClass21", "Rare");
            PlayerPrefs.SetInt("TakeCharacterID21", 2);
            Seed(s, false, ("Coin", 1200), ("Coupon", 34), ("Gem", 56), ("CurrentPlanet", 14), ("CommonCharacterLevel3", 4),
                ("RareCharacterLevel2", 2), ("LegendCharacterLevel1", 1), ("Star12", 3), ("StageClearCouponCheck0", 1),
                ("CharacterUnlock0", 1), ("RocketLevel", 5), ("RocketPointSpeedLevel", 3), ("ZombieKillCount", 77), ("FreeGemTimeEnd", 99),
                ("ItemStorageID3", 5), ("LegendStorageID0", 2));
            vm = VerifyManager.Instance;
            Assert.Equal((1200, 34, 56, 14), (vm._coin, vm._coupon, vm._gem, vm._currentPlanet));
            Assert.Equal((1, 4, 2, 1), (vm._commonCharacter[0].level, vm._commonCharacter[3].level, vm._rareCharacter[2].level, vm._legendCharacter[1].level));
            // hp and attack were not seeded, so values above zero show that they are worked out
            // from the loaded levels.
            Assert.True(vm._commonCharacter[3].hp > 0 && vm._rareCharacter[2].attack > 0);
            Assert.Equal(3, vm._star[12]);
            // Only unlock flag 0 was seeded, so flag 1 must stay false.
            Assert.True(vm._stageClearCouponCheck[0] && vm._characterUnlock[0] && !vm._characterUnlock[1]);
            Assert.Equal((5, 3, 77, 99), (vm._rocketLevel, vm._pointSpeedLevel, vm._zombieKillCount, vm._freeGemTimeEnd));
            Assert.Equal(("Rare", 2), (vm._takeCharacter2[1]._class, vm._takeCharacter2[1]._id));
            // No use key was saved; putting rare character 2 in a team slot is enough to mark it
            // as in use.
            Assert.True(vm._rareCharacter[2].use);
            // One storage key gives exactly one entry, which keeps its key as saveName; legend
            // storage id 2 comes back as legend character 2's name.
            Assert.Equal(("ItemStorageID3", 5), (vm._itemStorage.Single().saveName, vm._itemStorage.Single()._id));
            Assert.Equal(vm._legendCharacter[2].name, vm._legendStorage.Single().name);
            // Neither key was seeded: the language stays at 2, and GameCount is 2 for the first
            // launch plus the restart.
            Assert.Equal(2, vm._language);
            Assert.Equal(2, PlayerPrefs.GetInt("GameCount"));
        }
    }

    [Theory]
    [InlineData(630, "190")]        // 10 minutes and a half to go: 10 points missing
    [InlineData(-100000, "200")]    // long past: full, never above 200
    [InlineData(300 * 60, "0")]     // 300 points owed: never below 0
    public void J2_EnergyRegeneratesAPointAMinuteUpTo200AndTheStageMapShowsIt(int stampFromNow, string shown)
    {
        using (Session s = new Session())
        {
            // The table's cases fit energy = 200 minus the whole minutes left to the stamp, kept
            // within 0..200: 630 s is 10 whole minutes, so 190; 18000 s is 300, so 0 rather than
            // -100; a past stamp gives 200.
            Seed(s, true, ("EnergyTimeStamp", Now() + stampFromNow));
            string map = s.Run(Lobby, "wait 2", Map, "wait 1", "show UI/Planet/BottomRightAnchor");
            Assert.Equal(shown, Line(map, "UI/Planet/BottomRightAnchor/Panel/EnergyPlusButton/EnergyLabel"));
        }
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, KeyCode.Escape, true)]
    [InlineData(RuntimePlatform.Android, KeyCode.Space, false)]
    [InlineData(RuntimePlatform.IPhonePlayer, KeyCode.Escape, false)]
    public void J3_TheBackKeyQuitsOnAndroidOnly(RuntimePlatform platform, KeyCode key, bool quits)
    {
        using (Session s = new Session())
        {
            // Application.platform is a shared value, so the finally puts Android back even when
            // the assertion fails and later tests start from it.
            Application.platform = platform;
            try
            {
                s.Run(Lobby, "wait 1", "key " + key);
                // Escape on Android is the only case that quits; Space on Android and Escape on
                // iPhone leave QuitRequested false.
                Assert.Equal(quits, Engine.QuitRequested);
            }
            finally
            {
                Application.platform = RuntimePlatform.Android;
            }
        }
    }

    [Fact]
    public void J5_J6_TheTitleShowsItsLabelsAndItsFacebookLinkOpensThePage()
    {
        using (Session s = new Session())
        {
            // With no Seed and no start click the title stays the current scene, and clicking the
            // link prints an OpenURL line without leaving it.
            string title = s.Run("show Title");
            Assert.Equal("Start", Line(title, "Title/StartButton/Label"));
            Assert.Equal("Ver . 1.0.0", Line(title, "Title/VerLabel"));
            Assert.Contains("OpenURL: https://www.facebook.com/example-game-page/", s.Run("click Title/FaceBookButton"));
            Assert.Equal("Title", Engine.CurrentScene);
        }
    }

    [Fact]
    public void J7_TheBarCountsUpToTheSavedValues()
    {
        using (Session s = new Session())
        {
            Seed(s, true, ("Coin", 600), ("Coupon", 30), ("Gem", 12));
            string first = s.Run(Lobby, "show " + Bar + "CoinLabel");
            // Just after entering the lobby, the coin label is strictly between 0 and 600, so the
            // bar is still counting up; two seconds later all three labels have reached the saved
            // values.
            int shown = int.Parse(Line(first, Bar + "CoinLabel"));
            Assert.InRange(shown, 1, 599);
            string later = s.Run("wait 2", "show " + Bar);
            Assert.Equal(("600", "30", "12"), (Line(later, Bar + "CoinLabel"), Line(later, Bar + "CouponLabel"), Line(later, Bar + "GemLabel")));
        }
    }

    [Theory]
    [InlineData("UI/MainPanel/RightAnchor/Panel/PowerUpButton", null, "Power Up", "UI/PowerUp")]
    [InlineData("UI/MainPanel/RightAnchor/Panel/CharacterBatchButton", null, "Team", "UI/CharacterBatch")]
    [InlineData("UI/MainPanel/RightAnchor/Panel/DepositoryButton", null, "Storage", "UI/Depository")]
    [InlineData("UI/MainPanel/RightAnchor/Panel/ItemShopButton", null, "Shop", "UI/ItemShop")]
    [InlineData("UI/MainPanel/RightAnchor/Panel/CharacterChooseButton", "UI/LockPanel/CenterAnchor/Panel/CommonCharacterButton", "Common Draw", "UI/CommonChoose")]
    [InlineData("UI/MainPanel/RightAnchor/Panel/CharacterChooseButton", "UI/LockPanel/CenterAnchor/Panel/RareCharacterButton", "Rare Draw", "UI/RareChoose")]
    [InlineData("UI/MainPanel/BottomRightAnchor/Panel/GameStartButton", null, "Planets", "UI/Planet")]
    [InlineData("UI/LockPanel/BottomAnchor/Panel/RocketInfoButton", null, "Rocket Info", "UI/RocketInfo")]
    [InlineData("UI/LockPanel/TopRightAnchor/Panel/CouponPlusButtonSprite", null, "Shop", "UI/ItemShop")]
    [InlineData("UI/LockPanel/TopRightAnchor/Panel/GemPlusButtonSprite", null, "Gem Shop", "UI/GemShop")]
    public void J7_EachMenuOpensItsScreenWithItsTitleAndBackReturnsToTheMainScreen(string menu, string pick, string name, string screen)
    {
        const string Title = "UI/LockPanel/TopLeftAnchor/Panel/NameLabel";
        using (Session s = new Session())
        {
            Seed(s, true);
            string main = s.Run(Lobby, "wait 2", Back, "show " + Title);
            // On the main screen the back button is inactive, so the click prints that it did not
            // run.
            Assert.Contains("BackButton did not run (inactive)", main);
            // The draw menu needs a second click to choose common or rare; the other cases just
            // wait 0.
            s.Run("click " + menu, pick == null ? "wait 0" : "click " + pick, "wait 1");
            Assert.Equal(name, Line(s.Run("show " + Title), Title));
            Assert.True(Active(screen));
            // While a sub-screen is open, the coin plus button doesn't respond.
            Assert.Contains("did not run", s.Run("click " + Bar + "CoinPlusButtonSprite"));
            string back = s.Run(Back, "wait 1", "show " + Title);
            Assert.Equal("Lobby", Line(back, Title));
            // Back must hide the screen and show the main panel with its start button again.
            Assert.True(!Active(screen) && Active("UI/MainPanel") && Active("UI/MainPanel/BottomRightAnchor/Panel/GameStartButton"));
        }
    }

    [Fact]
    public void J8_TheAttendanceGiftComesOncePerCalendarDay()
    {
        const string Panel = "UI/LockPanel/CenterAnchor/OnedayPanel";
        using (Session s = new Session())
        {
            string first = s.Run(Lobby, "wait 1", "show " + Panel);
            // One second in, the panel isn't open yet; it appears by 2.5 s, and the coupon is
            // already saved before Confirm is clicked.
            Assert.False(Active(Panel));
            first = s.Run("wait 1.5", "show " + Panel);
            Assert.Equal("You got 1 coupon for today's visit!", Line(first, Panel + "/BackSprite/AttendanceLabel"));
            Assert.Equal(1, PlayerPrefs.GetInt("Coupon"));
            s.Run("click " + Panel + "/ConfirmButton");
            Assert.False(Active(Panel));

            // A plain restart on the same day keeps the stamp from the first gift, so no panel
            // opens and the count stays at 1.
            s.Restart();
            s.Run(Lobby, "wait 3");
            Assert.False(Active(Panel));
            Assert.Equal(1, PlayerPrefs.GetInt("Coupon"));

            // A stamp of today's midnight makes the last claim look like yesterday's, so the gift
            // comes again and the count goes to 2.
            Seed(s, false, ("Today24", Stamp(DateTime.Today)));    // the gift of yesterday
            s.Run(Lobby, "wait 3");
            Assert.True(Active(Panel));
            Assert.Equal(2, PlayerPrefs.GetInt("Coupon"));
        }
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(4, 1)]
    [InlineData(6, 2)]
    [InlineData(8, 3)]
    public void J9_TheCharacterUnlockNoticeShowsOnceOnPlanets2468(int planet, int flag)
    {
        const string Panel = "UI/LockPanel/CenterAnchor/LockPanel";
        using (Session s = new Session())
        {
            // Planets 2, 4, 6 and 8 use flags 0 to 3, that is planet / 2 - 1; planet 6 gives flag
            // 2.
            Seed(s, true, ("CurrentPlanet", planet));
            string notice = s.Run(Lobby, "wait 1.5", "show " + Panel);
            Assert.Equal("A new character is unlocked! Buy it in Power Up.", Line(notice, Panel + "/CenterAnchor/InfoPanel/DescriptLabel"));
            // While the notice shows, the main panel stays hidden.
            Assert.False(Active("UI/MainPanel"));
            s.Run("click " + Panel + "/CenterAnchor/InfoPanel/CloseButton");
            Assert.Equal(1, PlayerPrefs.GetInt("CharacterUnlock" + flag));
            // Closing the notice saves the flag and shows the unlock mark on the power-up button.
            Assert.True(!Active(Panel) && Active("UI/MainPanel/RightAnchor/Panel/PowerUpButton/UnlockMark"));

            // After a restart, the saved flag keeps the notice from showing again.
            s.Restart();
            s.Run(Lobby, "wait 2");
            Assert.True(!Active(Panel) && Active("UI/MainPanel"));
        }
    }

    [Fact]
    public void J9_NoNoticeOnOtherPlanets()
    {
        using (Session s = new Session())
        {
            // Planet 3 isn't one of 2, 4, 6 or 8, so no notice opens.
            Seed(s, true, ("CurrentPlanet", 3));
            s.Run(Lobby, "wait 2");
            Assert.False(Active("UI/LockPanel/CenterAnchor/LockPanel"));
        }
    }

    [Theory]
    [InlineData(11, 0)]
    [InlineData(51, 4)]
    [InlineData(91, 8)]
    public void J10_TheStageClearGiftGivesTenCouponsOncePerPlanet(int stage, int flag)
    {
        const string Panel = "UI/LockPanel/CenterAnchor/StageClearCouponPanel";
        using (Session s = new Session())
        {
            // Progress 11, 51 and 91 use flags 0, 4 and 8, that is (stage - 11) / 10; 3 coupons
            // are seeded so the gift of 10 can be seen as 13.
            Seed(s, true, ("CurrentPlanet", stage), ("Coupon", 3));
            string gift = s.Run(Lobby, "wait 1.5", "show " + Panel);
            Assert.Equal("Planet cleared! Take 10 coupons.", Line(gift, Panel + "/CenterAnchor/InfoPanel/DescriptLabel"));
            s.Run("click " + Panel + "/CenterAnchor/InfoPanel/CloseButton");
            // The coupons and the flag are both saved by the time Close is clicked.
            Assert.Equal((13, 1), (PlayerPrefs.GetInt("Coupon"), PlayerPrefs.GetInt("StageClearCouponCheck" + flag)));
            Assert.True(!Active(Panel) && Active("UI/MainPanel"));

            // After a restart the saved flag stops a second gift, so coupons stay at 13.
            s.Restart();
            s.Run(Lobby, "wait 2");
            Assert.False(Active(Panel));
            Assert.Equal(13, PlayerPrefs.GetInt("Coupon"));
        }
    }

    [Fact]
    public void J11_PlanetsBeyondTheProgressAreLockedAndStageListsShowStarsAndCosts()
    {
        using (Session s = new Session())
        {
            Seed(s, true, ("CurrentPlanet", 3), ("Star0", 3), ("Star1", 2));
            string planet = s.Run(Lobby, "wait 2", Map, "wait 1", "show UI/Planet/TopAnchor");
            Assert.Equal("Green Planet", Line(planet, "UI/Planet/TopAnchor/Panel/Label"));
            // The right arrow moves to the next planet, which is past the progress: its lock
            // shows, Enter prints that it did not run and no stage list opens.
            string next = s.Run("click UI/Planet/CenterAnchor/PlanetPanel/RightArrowButton", "wait 1", "show UI/Planet/TopAnchor", Enter);
            Assert.Equal("Lava Stone Planet", Line(next, "UI/Planet/TopAnchor/Panel/Label"));
            Assert.True(Active("UI/Planet/CenterAnchor/PlanetPanel/Lock"));
            Assert.Contains("PlanetInButton did not run", next);
            Assert.False(Active("UI/Planet/CenterAnchor/StagePanel"));

            string list = s.Run("click UI/Planet/CenterAnchor/PlanetPanel/LeftArrowButton", "wait 1", Enter, "wait 1", "show UI/Planet/CenterAnchor/StagePanel");
            Assert.False(Active("UI/Planet/CenterAnchor/PlanetPanel/Lock"));
            Assert.Equal(("Stage 1-2", "Energy 5"), (Line(list, Stages + "1/PlanetLabel"), Line(list, Stages + "1/PointLabel")));
            // For each of the ten items, counts how many of Star1..Star3 are visible; only the
            // seeded Star0 = 3 and Star1 = 2 show.
            int[] stars = Enumerable.Range(0, 10).Select(i => Enumerable.Range(1, 3).Count(k => Active(Stages + i + "/Star" + k))).ToArray();
            Assert.Equal(new[] { 3, 2, 0, 0, 0, 0, 0, 0, 0, 0 }, stars);
            Assert.True(Active(Stages + "2/GameButton") && !Active(Stages + "3/GameButton"));   // stage 3 is the frontier
            Assert.Contains("GamePlanetItem3/GameButton did not run (inactive)", s.Run("click " + Stages + "3/GameButton"));
            Assert.Contains("GamePlanetItem0/GameButton did not run (collider off", s.Run("click " + Stages + "0/GameButton"));   // no tutorial replay
            Assert.Equal("Lobby", Engine.CurrentScene);
        }
    }

    [Fact]
    public void J11_OnceTheLastStageIsClearedNoPlanetIsLocked()
    {
        using (Session s = new Session())
        {
            // Progress 91 with clear flag 8 set: the map opens on the last planet, and one step
            // left the Planet08 list's item 79 button is active.
            Seed(s, true, ("CurrentPlanet", 91), ("StageClearCouponCheck8", 1));
            string planet = s.Run(Lobby, "wait 2", Map, "wait 1", "show UI/Planet/TopAnchor");
            Assert.Equal("Larva Star", Line(planet, "UI/Planet/TopAnchor/Panel/Label"));
            s.Run("click UI/Planet/CenterAnchor/PlanetPanel/LeftArrowButton", "wait 1", Enter, "wait 1");
            Assert.False(Active("UI/Planet/CenterAnchor/PlanetPanel/Lock"));
            Assert.True(Active("UI/Planet/CenterAnchor/StagePanel/Planet08ItemScrollView/UIGrid/GamePlanetItem79/GameButton"));
        }
    }

    [Theory]
    [InlineData(-100000, 300)]     // full: the timer restarts at now + 5 minutes
    [InlineData(600, 900)]         // 190: the running timer grows by 5 minutes
    public void J12_J35_StartingAStageSpendsItsEnergySchedulesTheRefillNoticeAndLoadsTheStage(int stampFromNow, int expected)
    {
        using (Session s = new Session())
        {
            // Notices scheduled earlier are cleared, so Assert.Single sees only the one for this
            // stage start.
            Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            Seed(s, true, ("EnergyTimeStamp", Now() + stampFromNow), ("CurrentPlanet", 3));
            string printed = s.Run(Lobby, "wait 2", Map, "wait 1", Enter, "wait 1", "click " + Stages + "1/GameButton", "wait 1");
            Assert.Equal("Game02", Engine.CurrentScene);
            // The -3..+1 window allows for the seconds between the game writing the stamp and
            // Now() being read here.
            Assert.InRange(PlayerPrefs.GetInt("EnergyTimeStamp") - Now(), expected - 3, expected + 1);
            AndroidNotificationBuilder notice = Assert.Single(Singleton<AndroidNotificationManager>.Instance.Scheduled);
            // The notice is printed and scheduled with a delay equal to the seconds left until the
            // new stamp.
            Assert.Contains("[notification] 0 in " + notice.Time + " s: Notice: Your energy is full! Come back and fight.", printed);
            Assert.InRange(notice.Time, expected - 3, expected + 1);
        }
    }

    [Theory]
    [InlineData(198 * 60 + 30, "Twin Gunner", "Not enough energy.")]         // 2 energy, the stage costs 5
    [InlineData(-100000, "", "Put at least one character in your team.")]    // team 1 empty
    public void J12_AStageIsRefusedWithItsMessageWhenEnergyIsShortOrTheTeamEmpty(int stampFromNow, string slot0, string message)
    {
        using (Session s = new Session())
        {
            // 198.5 minutes ahead is 198 whole minutes missing, leaving 200 - 198 = 2 energy.
            int stamp = Now() + stampFromNow;
            // Slot 0's name is written directly; an empty name leaves team 1 with no character.
            PlayerPrefs.SetString("TakeCharacterName0", slot0);
            Seed(s, true, ("EnergyTimeStamp", stamp), ("CurrentPlanet", 3));
            string shown = s.Run(Lobby, "wait 2", Map, "wait 1", Enter, "wait 1", "click " + Stages + "1/GameButton", "wait 1", "show " + Notice);
            Assert.Equal((message, "OK"), (Line(shown, Notice + "/Label"), Line(shown, Notice + "/Button/Label")));
            // A refused start spends nothing, so the stamp stays exactly as seeded.
            Assert.Equal(stamp, PlayerPrefs.GetInt("EnergyTimeStamp"));
            s.Run("click " + Notice + "/Button", "wait 1");
            Assert.False(Active(Notice));
            // OK closes the notice and the game stays in the Lobby scene.
            Assert.Equal("Lobby", Engine.CurrentScene);
        }
    }

    [Theory]
    [InlineData(15, 5, "200")]     // 10 missing: 10 gems
    [InlineData(9, 9, "190")]      // one gem short: YES greyed, nothing spent
    public void J13_RechargingEnergyCostsOneGemPerMissingPoint(int gems, int gemsAfter, string energyAfter)
    {
        using (Session s = new Session())
        {
            // 630 s ahead means 190 energy, 10 points missing, so the refill asks for 10 gems.
            int stamp = Now() + 630;
            Seed(s, true, ("EnergyTimeStamp", stamp), ("Gem", gems));
            string panel = s.Run(Lobby, "wait 2", Map, "wait 1", "click UI/Planet/BottomRightAnchor/Panel/EnergyPlusButton/EnergyPlusButtonSprite", "show " + Recharge);
            Assert.Equal("Refill 10 energy for 10 gems?", Line(panel, Recharge + "/Label"));
            bool enough = gems >= 10;
            Assert.Equal(enough ? "GreenButton" : "GrayButton", Engine.Find(Recharge + "/YESButton/Background").GetComponent<UISprite>().spriteName);
            string after = s.Run("click " + Recharge + "/YESButton", "wait 0.1", "show UI/Planet/BottomRightAnchor");
            Assert.Equal(energyAfter, Line(after, "UI/Planet/BottomRightAnchor/Panel/EnergyPlusButton/EnergyLabel"));
            Assert.Equal(gemsAfter, PlayerPrefs.GetInt("Gem"));
            // A refill moves the stamp back 60 s per point, 600 s for 10; the stamp ends 30 s
            // ahead, which is 0 whole minutes missing, so the label reads 200.
            Assert.Equal(enough ? stamp - 600 : stamp, PlayerPrefs.GetInt("EnergyTimeStamp"));
            // When the gems are short, YES leaves the panel open.
            Assert.Equal(!enough, Active(Recharge));
            if (enough)   // at 200 the plus button is off
                Assert.Contains("did not run", s.Run("click UI/Planet/BottomRightAnchor/Panel/EnergyPlusButton/EnergyPlusButtonSprite"));
        }
    }

    [Fact]
    public void J33_TheSpeechBubbleShowsARandomTipOnEachTap()
    {
        const string Bubble = "UI/MainPanel/TopLeftAnchor/Panel/SpeechBubbleTexture";
        using (Session s = new Session())
        {
            Seed(s, true);
            s.Run(Lobby, "wait 1");
            // Tips 1 to 18 are the allowed texts; each of twelve taps must show one of them, and
            // not all of the shown tips may be the same.
            string[] tips = Enumerable.Range(1, 18).Select(i => Language.Instance.SpeechBubble(i)).ToArray();
            string[] shown = Enumerable.Range(0, 12).Select(_ => Line(s.Run("click " + Bubble, "show " + Bubble), Bubble + "/DescriptLabel")).ToArray();
            Assert.All(shown, t => Assert.Contains(t, tips));
            Assert.True(shown.Distinct().Count() > 1);
        }
    }
}
