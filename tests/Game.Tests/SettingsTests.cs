/*
 * Drives the lobby's achievement list, settings window and debug test panel through Session, as a
 * player would. The Lobby helper writes seed keys into PlayerPrefs, restarts so the game reads
 * them, and presses Start. Each test then sends click, wait and show commands through Session.Run.
 * It checks three things: the printed scene text, the values saved in PlayerPrefs, and the fields
 * of the VerifyManager.Instance singleton. Both stores hold shared state, so tests run one at a
 * time, because the assembly disables parallel runs. Most tests compare a baseline with the value
 * after an action, or test both sides of a limit.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Lobby achievements, settings (music, sound, language, Google Play, cloud save and load, links)
// and the debug test panel, played through the host's commands.
public class SettingsTests
{
    /// <summary>
    /// Bare path: a row index is appended, so Row + "4" names ArchiveItem4, and "/RewardButton" is
    /// added to claim it. Row 0 is the zombie-kill achievement, row 4 level-ups, row 1 the
    /// colleague count and row 7 native rescues.
    /// </summary>
    const string Row = "UI/Archive/Panel/ItemScrollView/UIGrid/ArchiveItem";
    /// <summary>
    /// The badge's Sprite child prints "Label: n", where n is the number of tiers that can be
    /// claimed now. The Sprite goes inactive once nothing is left to claim (see the asserts on
    /// Active(Badge + "/Sprite")).
    /// </summary>
    const string Badge = "UI/MainPanel/RightAnchor/Panel/ArchiveButton";
    /// <summary>
    /// Settings and Item already include the "click " verb, so they are passed to Run as whole
    /// commands. Item + "5" clicks Item5. In these tests items 1–9 are: achievements, leaderboards,
    /// two links, music, sound, cloud save, cloud load and language.
    /// </summary>
    const string Settings = "click UI/LockPanel/BottomLeftAnchor/Panel/SettingButton";
    const string Item = "click UI/Setting/Panel/Item";
    /// <summary>
    /// In the language list, row 0 is labelled 한국어 and row 1 English. The Check child marks the
    /// language that is currently selected.
    /// </summary>
    const string Languages = "UI/Setting/LanguagePanel/ItemScrollView/UIGrid/LanguageItem";
    /// <summary>
    /// The trailing slash lets sub-paths be appended directly. The hidden-panel test trims it off
    /// to name the panel object itself.
    /// </summary>
    const string Test = "UI/Test/";

    // A session in the lobby on a save seeded with the given key, value pairs.
    static Session Lobby(params object[] seeds)
    {
        // The session starts the program once, on an empty save, before anything is seeded. This
        // is why Restart is needed after the seeds are written.
        Session s = new Session();
        // Seeds alternate key and value, for example ("ZombieKillCount", 150, "LevelUpCount", 25)
        // writes two ints. An odd count indexes past the end and throws, and a key that is not a
        // string or a value that is not an int fails its cast. With no seeds, the loop writes
        // nothing.
        for (int i = 0; i < seeds.Length; i += 2)
            PlayerPrefs.SetInt((string)seeds[i], (int)seeds[i + 1]);
        // Restart clears the game's static state and starts it again, so the managers load the
        // seeded values instead of the ones cached by the first start.
        s.Restart();
        // "wait 3" lets the change from title to lobby finish, so the later clicks find the lobby
        // objects.
        s.Run("click Title/StartButton", "wait 3");
        return s;
    }

    static bool Active(string path)
    {
        // activeInHierarchy is false when the object itself or any of its parents is inactive. A
        // hidden panel therefore makes all of its children read as inactive.
        return Engine.Find(path).activeInHierarchy;
    }

    // ---- J27 achievements ----

    [Fact]
    public void AchievementClaimGrantsTheRewardSavesTheTierAndMovesToTheNext()
    {
        // 150 kills meet kill tier 0, whose goal is 100. 25 level-ups meet level-up tiers 0 and 1.
        // That makes 1 + 2 = 3 claimable tiers on the badge. The count then drops 3 → 2 → 1 → 0
        // over the claims below.
        using (Session s = Lobby("ZombieKillCount", 150, "LevelUpCount", 25))
        {
            Assert.Contains("Sprite/Label: 3", s.Run("show " + Badge));
            string list = s.Run("click UI/MainPanel/RightAnchor/Panel/ArchiveButton", "wait 1", "show UI/Archive");
            Assert.Contains("ArchiveItem7/ArchiveLabel: Rescue Natives", list);
            Assert.Contains("ArchiveItem4/CountLabel: 25/50", list);
            Assert.Contains("ArchiveItem4/RewardLabel: 5,000", list);
            // The baseline is read from memory before any claim. Comparing it with the saved
            // "Coin" key proves that each claim is written to PlayerPrefs straight away.
            int coin = VerifyManager.Instance._coin;

            // Running the three commands in one Run keeps both show dumps in one output string,
            // taken after the claim.
            string after = s.Run("click " + Row + "4/RewardButton", "show " + Row + "4", "show " + Badge);
            Assert.Equal(coin + 5000, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(1, PlayerPrefs.GetInt("LevelUpCheck0"));
            // The reward label moves on to the next tier's reward, and the badge loses the claimed
            // tier.
            Assert.Contains("ArchiveItem4/RewardLabel: 10,000", after);
            Assert.Contains("Sprite/Label: 2", after);

            // The first click claims tier 1 for 10,000, so coins total 5,000 + 10,000 = 15,000.
            // The second click is refused because 25 has not reached tier 2. The refused click
            // leaves the tier 2 flag at 0.
            string last = s.Run("click " + Row + "4/RewardButton", "click " + Row + "4/RewardButton");
            Assert.Contains("ArchiveItem4/RewardButton did not run", last);
            Assert.Equal(coin + 15000, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(1, PlayerPrefs.GetInt("LevelUpCheck1"));
            Assert.Equal(0, PlayerPrefs.GetInt("LevelUpCheck2"));

            // Claiming kill tier 0 on row 0 removes the last claimable tier, so the badge sprite
            // is hidden.
            s.Run("click " + Row + "0/RewardButton");
            Assert.False(Active(Badge + "/Sprite"));
        }
    }

    /// <summary>
    /// 99 and 100 sit on either side of kill tier 0's goal, so the claim needs count &gt;= 100. A
    /// claim pays 5 gems and sets the saved flag and the in-memory flag together.
    /// </summary>
    [Theory]
    [InlineData(99, false)]
    [InlineData(100, true)]
    public void AClaimOpensOnlyWhenTheCounterReachesTheTierGoal(int kills, bool opens)
    {
        using (Session s = Lobby("ZombieKillCount", kills))
        {
            string output = s.Run("click UI/MainPanel/RightAnchor/Panel/ArchiveButton", "wait 1", "click " + Row + "0/RewardButton");
            // The host prints "did not run" only when it refuses a click. Its absence here means
            // the claim went through.
            Assert.Equal(!opens, output.Contains("did not run"));
            Assert.Equal(opens ? 5 : 0, PlayerPrefs.GetInt("Gem"));
            Assert.Equal(opens ? 1 : 0, PlayerPrefs.GetInt("ZombieKillCheck0"));
            Assert.Equal(opens, VerifyManager.Instance._zombieKillCheck[0]);
        }
    }

    [Fact]
    public void PastTheLastGoalAllFiveTiersAreClaimedOnceEachAndNoMore()
    {
        // 250 level-ups pass the last goal, so the badge counts all 5 tiers.
        using (Session s = Lobby("LevelUpCount", 250))
        {
            Assert.Contains("Sprite/Label: 5", s.Run("show " + Badge));
            Assert.Contains("ArchiveItem4/CountLabel: 250", s.Run("click UI/MainPanel/RightAnchor/Panel/ArchiveButton", "wait 1", "show " + Row + "4"));
            int coin = VerifyManager.Instance._coin;
            // Six clicks: five claim one tier each, and the sixth must add nothing. The exact sum
            // 5,000 + 10,000 + 25,000 + 50,000 + 110,000 = 200,000 proves it.
            for (int tier = 0; tier < 6; tier++)
                s.Run("click " + Row + "4/RewardButton");
            Assert.Equal(coin + 5000 + 10000 + 25000 + 50000 + 110000, PlayerPrefs.GetInt("Coin"));
            Assert.All(VerifyManager.Instance._levelUpCheck, Assert.True);
            Assert.False(Active(Badge + "/Sprite"));
        }
    }

    /// <summary>
    /// Row 1 pays coins and row 7 pays coupons, each with its own counter. The before value is read
    /// after the list opens, so only the claim's own change is compared.
    /// </summary>
    [Theory]
    [InlineData(1, "ColleagueCount", 2, "Coin", 5000)]
    [InlineData(7, "AboriginalRescue", 10, "Coupon", 2)]
    public void EachAchievementGrantsItsOwnKindOfReward(int row, string counter, int count, string currency, int amount)
    {
        using (Session s = Lobby(counter, count))
        {
            s.Run("click UI/MainPanel/RightAnchor/Panel/ArchiveButton", "wait 1");
            int before = PlayerPrefs.GetInt(currency);
            s.Run("click " + Row + row + "/RewardButton");
            Assert.Equal(before + amount, PlayerPrefs.GetInt(currency));
        }
    }

    // ---- J4, J28 music and sound ----

    [Fact]
    public void MusicAndSoundTogglesSwitchTheLabelsSaveAndMute()
    {
        // Item5 toggles music and Item6 toggles sound. Each press flips the label text and saves
        // the new state. An off label is drawn gray.
        using (Session s = Lobby())
        {
            string open = s.Run(Settings, "wait 0.5", "show UI/Setting/Panel");
            Assert.Contains("Item5/NameLabel: Music On", open);
            Assert.Contains("Item6/NameLabel: Sound On", open);

            string off = s.Run(Item + "5", Item + "6", "show UI/Setting/Panel");
            Assert.Contains("Item5/NameLabel: Music Off", off);
            Assert.Contains("Item6/NameLabel: Sound Off", off);
            Assert.Equal(Color.gray, Engine.Find("UI/Setting/Panel/Item5/NameLabel").GetComponent<UILabel>().color);
            // The saved flags are inverted: 1 means muted and 0 means playing.
            Assert.Equal(1, PlayerPrefs.GetInt("BGM"));
            Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
            // The AudioSource on the SoundManager object itself is the music player, and it is the
            // one muted by the music toggle.
            Assert.True(SoundManager.Instance.GetComponent<AudioSource>().mute);

            // After "wait 2", clicking Item3 plays a click effect, and the last entry in the play
            // log names its clip. Every source that holds that clip, inactive ones included, must
            // be muted because sound is off.
            s.Run("wait 2", Item + "3");
            Assert.Equal("FX0149", AudioSource.PlayLog.Last());
            AudioSource[] played = SoundManager.Instance.GetComponentsInChildren<AudioSource>(true).Where(a => a.clip != null && a.clip.name == "FX0149").ToArray();
            Assert.NotEmpty(played);
            Assert.All(played, a => Assert.True(a.mute));

            // Toggling music back on clears BGM to 0 and unmutes the music source. Sound is left
            // off.
            string on = s.Run(Item + "5", "show UI/Setting/Panel");
            Assert.Contains("Item5/NameLabel: Music On", on);
            Assert.Equal(0, PlayerPrefs.GetInt("BGM"));
            Assert.False(SoundManager.Instance.GetComponent<AudioSource>().mute);
        }
    }

    [Fact]
    public void SavedMuteIsHonouredAtTheNextStart()
    {
        // With both mute flags seeded, the lobby music clip (checked by its name) is loaded at
        // start yet muted. The settings labels read Off before anything is toggled.
        using (Session s = Lobby("BGM", 1, "Sound", 1))
        {
            AudioSource music = SoundManager.Instance.GetComponent<AudioSource>();
            Assert.Equal("042714657-st-tropez-15s-edit", music.clip.name);
            Assert.True(music.mute);
            string open = s.Run(Settings, "wait 0.5", "show UI/Setting/Panel");
            Assert.Contains("Item5/NameLabel: Music Off", open);
            Assert.Contains("Item6/NameLabel: Sound Off", open);
        }
    }

    // ---- J29, J37 language ----

    [Fact]
    public void PickingALanguageAndConfirmingRebuildsTheLobbyInIt()
    {
        using (Session s = Lobby())
        {
            // Item9 opens the language list. English is current, so its row is checked.
            string list = s.Run(Settings, "wait 0.5", Item + "9", "show UI/Setting/LanguagePanel");
            Assert.Contains("LanguageItem0/LanguageLabel: 한국어", list);
            Assert.Contains("LanguageItem1/LanguageLabel: English", list);
            Assert.True(Active(Languages + "1/Check"));

            // Picking row 0 saves Language = 1 at once, before Confirm, and moves the check mark.
            // English is saved as 2 (see the cancel test).
            s.Run("click " + Languages + "0", "wait 0.5");
            Assert.Equal(1, PlayerPrefs.GetInt("Language"));
            Assert.True(Active(Languages + "0/Check"));
            Assert.False(Active(Languages + "1/Check"));

            // The click loads "LanguageReset" at once, whose Start loads the lobby again in the frame.
            string lobby = s.Run("click UI/Setting/LanguagePanel/ConfirmButton", "wait 1", "show UI/MainPanel/RightAnchor");
            // Confirm sets _reset, returns to the Lobby scene with settings closed, and rebuilds
            // the button labels in Korean.
            Assert.True(VerifyManager.Instance._reset);
            Assert.Equal("Lobby", Engine.CurrentScene);
            Assert.False(Active("UI/Setting"));
            Assert.Contains("PowerUpButton/Label: 강화", lobby);
        }
    }

    /// <summary>
    /// In the cancel case, the pick has already saved 1, as in the confirm test. So Cancel must
    /// write 2 back and move the check. Picking the current row must end the same way without
    /// Cancel being pressed, with the Confirm button still hidden.
    /// </summary>
    [Theory]
    [InlineData("0", true)]    // another language, then cancel
    [InlineData("1", false)]   // the current language: acts as cancel
    public void CancelOrPickingTheCurrentLanguageKeepsTheOldOne(string row, bool cancel)
    {
        using (Session s = Lobby())
        {
            s.Run(Settings, "wait 0.5", Item + "9", "click " + Languages + row, "wait 0.5");
            if (cancel)
                s.Run("click UI/Setting/LanguagePanel/CancelButton", "wait 0.5");
            Assert.Equal(2, VerifyManager.Instance._language);
            Assert.Equal(2, PlayerPrefs.GetInt("Language"));
            Assert.True(Active(Languages + "1/Check"));
            Assert.False(Active(Languages + "0/Check"));
            Assert.False(Active("UI/Setting/LanguagePanel/ConfirmButton"));
            Assert.Contains("PowerUpButton/Label: Power Up", s.Run("show UI/MainPanel/RightAnchor"));
        }
    }

    // ---- J30 Google Play, J32 links ----

    [Fact]
    public void GooglePlayButtonsOpenAchievementsAndLeaderboards()
    {
        // Neither button opens anything in the test. Each prints a tagged line naming the view it
        // asked for.
        using (Session s = Lobby())
        {
            s.Run(Settings, "wait 0.5");
            Assert.Contains("[google play] achievements:", s.Run(Item + "1"));
            Assert.Contains("[google play] leaderboards:", s.Run(Item + "2"));
        }
    }

    [Fact]
    public void CommunityAndRateButtonsOpenTheirAddresses()
    {
        // The assertions check the exact address each link button passes to OpenURL.
        using (Session s = Lobby())
        {
            s.Run(Settings, "wait 0.5");
            Assert.Contains("OpenURL: https://social.example/game-page/", s.Run(Item + "3"));
            Assert.Contains("OpenURL: https://store.example/apps/details?id=com.example.game", s.Run(Item + "4"));
        }
    }

    // ---- J31, J36 cloud save and load ----

    [Fact]
    public void CloudLoadRestoresWhatWasSavedBeforeTheProgressChanged()
    {
        // The save is made at 150 kills, before any claim. The Loading cover is already hidden
        // with no wait, so the save finishes inside the click command. Cancel then closes the
        // confirm window, and Exit leaves settings.
        using (Session s = Lobby("ZombieKillCount", 150))
        {
            s.Run(Settings, "wait 0.5", Item + "7", "click UI/Setting/ConfirmWindow/OKButton");
            Assert.False(Active("UI/Loading"));
            s.Run("click UI/Setting/ConfirmWindow/CancelButton", "click UI/Setting/ExitButton",
                "click UI/MainPanel/RightAnchor/Panel/ArchiveButton", "wait 1", "click " + Row + "0/RewardButton");
            Assert.Equal(5, PlayerPrefs.GetInt("Gem"));
            Assert.True(VerifyManager.Instance._zombieKillCheck[0]);

            // The archive is closed first, so that the settings button can be reached.
            s.Run("click UI/Archive/ExitButton", Settings, "wait 0.5", Item + "8", "click UI/Setting/ConfirmWindow/OKButton");
            Assert.False(Active("UI/Loading"));
            // Loading brings back the state from before the claim: gems return to 0 and the kill
            // flag is cleared, both in memory and in PlayerPrefs.
            Assert.Equal(0, VerifyManager.Instance._gem);
            Assert.Equal(0, PlayerPrefs.GetInt("Gem"));
            Assert.False(VerifyManager.Instance._zombieKillCheck[0]);
            Assert.Equal(0, PlayerPrefs.GetInt("ZombieKillCheck0"));
        }
    }

    [Fact]
    public void CloudSaveKeepsProgressAndFlagsThroughAReinstall()
    {
        // Three seeds of different kinds: coins, a stage coupon flag and a character unlock flag.
        using (Session s = Lobby("Coin", 777, "StageClearCouponCheck3", 1, "CharacterUnlock1", 1))
        {
            s.Run(Settings, "wait 0.5", Item + "7", "click UI/Setting/ConfirmWindow/OKButton");
            // DeleteAll followed by Restart acts as a reinstall. The cleared flag below proves the
            // local save is gone, so anything restored later comes from the cloud copy.
            PlayerPrefs.DeleteAll();
            s.Restart();
            s.Run("click Title/StartButton", "wait 3");
            Assert.False(VerifyManager.Instance._stageClearCouponCheck[3]);

            // "wait 1" lets the load finish and the labels refresh before their values are
            // checked.
            s.Run(Settings, "wait 0.5", Item + "8", "click UI/Setting/ConfirmWindow/OKButton", "wait 1");
            Assert.Equal(777, VerifyManager.Instance._coin);
            Assert.True(VerifyManager.Instance._stageClearCouponCheck[3]);
            Assert.True(VerifyManager.Instance._characterUnlock[1]);
            // The neighbouring flag stays false, so the load sets only the indexes that were
            // saved. It also writes the restored flags back to PlayerPrefs.
            Assert.False(VerifyManager.Instance._stageClearCouponCheck[2]);
            Assert.Equal(1, PlayerPrefs.GetInt("StageClearCouponCheck3"));
            Assert.Contains("CoinLabel: 777", s.Run("show UI/LockPanel/TopRightAnchor"));
        }
    }

    [Fact]
    public void CloudLoadWithNothingSavedKeepsTheProgressAndHidesTheCover()
    {
        // With no cloud save, the load leaves the 321 coins unchanged and still takes down the
        // Loading cover.
        using (Session s = Lobby("Coin", 321))
        {
            s.Run(Settings, "wait 0.5", Item + "8", "click UI/Setting/ConfirmWindow/OKButton");
            Assert.False(Active("UI/Loading"));
            Assert.Equal(321, VerifyManager.Instance._coin);
        }
    }

    // After a load the storage holds exactly the saved cards: one drawn since is gone, the kept one
    // is not doubled by a restart, and a fresh install gets it back.
    [Fact]
    public void CloudLoadPutsBackExactlyTheSavedCards()
    {
        // One common card, id 2, is seeded in storage slot 3, and the 3 coupons let a card be
        // drawn.
        using (Session s = Lobby("CommonStorageID3", 2, "Coupon", 3))
        {
            // The load command sequence is kept in an array, because it runs twice.
            string[] load = { Settings, "wait 0.5", Item + "8", "click UI/Setting/ConfirmWindow/OKButton", "wait 1" };
            // The save is taken first. Then the common character screen's Choose button draws a
            // card, and the back button returns to the lobby.
            s.Run(Settings, "wait 0.5", Item + "7", "click UI/Setting/ConfirmWindow/OKButton", "click UI/Setting/ConfirmWindow/CancelButton", "click UI/Setting/ExitButton",
                "click UI/MainPanel/RightAnchor/Panel/CharacterChooseButton", "wait 1", "click UI/LockPanel/CenterAnchor/Panel/CommonCharacterButton", "wait 1",
                "click UI/CommonChoose/BottomRightAnchor/Panel/ChooseButton", "wait 2", "click UI/LockPanel/BottomLeftAnchor/Panel/BackButton", "wait 1");
            // The drawn card may go to either list, so both are counted: the kept card plus the
            // new one makes 2.
            Assert.Equal(2, VerifyManager.Instance._itemStorage.Count + VerifyManager.Instance._commonStorage.Count);
            s.Run(load);
            Assert.False(Active("UI/Loading"));
            // Restarting after the load checks what was written to PlayerPrefs, not only what is
            // held in memory.
            s.Restart();
            s.Run("click Title/StartButton", "wait 3");
            Assert.Empty(VerifyManager.Instance._itemStorage);
            Assert.Equal(2, Assert.Single(VerifyManager.Instance._commonStorage)._id);

            PlayerPrefs.DeleteAll();
            s.Restart();
            s.Run("click Title/StartButton", "wait 3");
            s.Run(load);
            VerifyManager.Storage card = Assert.Single(VerifyManager.Instance._commonStorage);
            Assert.Equal(VerifyManager.Instance._commonCharacter[2].name, card.name);
            // The default of -1 tells a missing key apart from a stored 0. The card's save key
            // must hold its id, 2.
            Assert.Equal(2, PlayerPrefs.GetInt(card.saveName, -1));
        }
    }

    // ---- J34 debug panel ----

    [Fact]
    public void DebugPanelButtonsChangeTheSave()
    {
        // This test builds its own session, because it needs Restart(debug: true) instead of the
        // Lobby helper.
        using (Session s = new Session())
        {
            PlayerPrefs.SetInt("RocketLevel", 5);
            PlayerPrefs.SetInt("CommonStorageID0", 2);
            s.Restart(debug: true);
            // Only in debug mode is the lobby's "Button" active, and it opens the test panel.
            s.Run("click Title/StartButton", "wait 3", "click UI/MainPanel/RightAnchor/Panel/Button", "wait 0.5");
            int coin = VerifyManager.Instance._coin, coupon = VerifyManager.Instance._coupon, gem = VerifyManager.Instance._gem;

            // One click per debug button. Going by the asserts below, they set common character
            // 1's level to 1, planet 90, +1,000 coins, +10 coupons and +100 gems. They also set
            // Today24 to 0, bring rocket level 5 down to 1, and empty the card storage.
            s.Run("click " + Test + "LeftAnchor/Panel/CommonCharacterButton/Button02",
                "click " + Test + "TopRightAnchor/Panel/StageUnlockButton",
                "click " + Test + "TopRightAnchor/Panel/CoinButton",
                "click " + Test + "TopRightAnchor/Panel/CouponButton",
                "click " + Test + "TopRightAnchor/Panel/GemButton",
                "click " + Test + "RightBottomAnchor/Panel/CoinCouponGem/OneDayButton",
                "click " + Test + "RightBottomAnchor/Panel/CoinCouponGem/RocketHPLevelButton",
                "click " + Test + "RightBottomAnchor/Panel/CoinCouponGem/StorageResetButton");
            Assert.Equal(1, PlayerPrefs.GetInt("CommonCharacterLevel1"));
            Assert.Equal(90, PlayerPrefs.GetInt("CurrentPlanet"));
            Assert.Equal(coin + 1000, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(coupon + 10, PlayerPrefs.GetInt("Coupon"));
            Assert.Equal(gem + 100, PlayerPrefs.GetInt("Gem"));
            // GetInt returns 0 for a missing key as well, so this assert cannot tell a cleared
            // value from a deleted one.
            Assert.Equal(0, PlayerPrefs.GetInt("Today24"));
            Assert.Equal(1, PlayerPrefs.GetInt("RocketLevel"));
            Assert.Empty(VerifyManager.Instance._commonStorage);
            // The storage reset deletes the saved key itself, not only the in-memory list.
            Assert.False(PlayerPrefs.HasKey("CommonStorageID0"));

            // The Reset button zeroes coins and the character levels, and removes the planet key
            // entirely.
            s.Run("click " + Test + "RightBottomAnchor/Panel/CoinCouponGem/ResetButton");
            Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(0, PlayerPrefs.GetInt("CommonCharacterLevel0"));
            Assert.False(PlayerPrefs.HasKey("CurrentPlanet"));
        }
    }

    [Fact]
    public void DebugPanelButtonIsHiddenWithoutDebug()
    {
        using (Session s = Lobby())
        {
            // Without --debug the host refuses the click because the button is inactive, and the
            // test panel itself stays inactive.
            Assert.Contains("did not run (inactive)", s.Run("click UI/MainPanel/RightAnchor/Panel/Button"));
            Assert.False(Active(Test.TrimEnd('/')));
        }
    }
}
