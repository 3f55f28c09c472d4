/*
 * Drives the team screen, the power-up list and the rocket panel through Session. The Lobby helper
 * seeds coins, the planet reached and the owned characters, restarts, enters the lobby, and closes
 * a notice on even planets. Prices, costs and texts are taken from the game's own tables
 * (TBL.DataTable, DataTableManager.Price, Language) rather than fixed numbers, so the tests follow
 * table changes. The character table is keyed by card index + 1: card 1 reads map[2]. Slots save
 * the keys TakeCharacterName/ID/Class plus the slot index, and team 2 slot 0 uses suffix 20.
 */
using UnityEngine;
using Xunit;

// Lobby: the two 5-slot teams (J14), character level-ups (J15) and purchases (J16), rocket upgrades (J17).
public class TeamTests
{
    const string Batch = "UI/CharacterBatch/CenterAnchor/";
    /// <summary>
    /// Card + n names the nth owned card. Card 0 is the starting character, placed in team 1 slot 0
    /// on the first start.
    /// </summary>
    const string Card = Batch + "CommonContainer/CommonScrollView/UIGrid/CommonObject";
    const string Team1 = Batch + "Panel/Team1/Slot";
    /// <summary>
    /// Team1 + i and Team2 + i name slot i, from 0 to 4. Team 2 slot 0 saves its keys with suffix
    /// 20.
    /// </summary>
    const string Team2 = Batch + "Panel/Team2/Slot";
    /// <summary>
    /// Power-up rows: row 0 levels up character 0, and rows 1 and 2 buy new characters on planets 2
    /// and 4.
    /// </summary>
    const string Row = "UI/PowerUp/CenterAnchor/CommonScrollView/UIGrid/PowerUpItem";
    const string Rocket = "UI/RocketInfo/CenterAnchor/";
    /// <summary>
    /// The close button of an info panel that covers the lobby on even planets.
    /// </summary>
    const string Notice = "UI/LockPanel/CenterAnchor/LockPanel/CenterAnchor/InfoPanel/CloseButton";

    // Seeds coins, the planet reached and common characters 1..owned-1 at level 1, then starts the lobby.
    static void Lobby(Session s, int coins, int owned = 1, int planet = 1)
    {
        // Written before Restart, so the game reads them as it starts.
        PlayerPrefs.SetInt("Coin", coins);
        PlayerPrefs.SetInt("CurrentPlanet", planet);
        // With owned = 1 nothing is written and only card 0 exists. With owned = 6, characters 1–5
        // get level 1, giving cards 0–5.
        for (int i = 1; i < owned; i++)
            PlayerPrefs.SetInt("CommonCharacterLevel" + i, 1);
        s.Restart();
        s.Run("click Title/StartButton", "wait 3");
        // Odd planets skip this step, since the helper clicks the notice's close button only on
        // even ones.
        if (planet % 2 == 0)
            s.Run("click " + Notice, "wait 0.5");
    }

    static string OpenTeams(Session s)
    {
        // "wait 1.5" lets the screen open before the show dump is taken.
        return s.Run("click UI/MainPanel/RightAnchor/Panel/CharacterBatchButton", "wait 1.5", "show " + Batch);
    }

    static string OpenPowerUp(Session s)
    {
        return s.Run("click UI/MainPanel/RightAnchor/Panel/PowerUpButton", "wait 1.5", "show UI/PowerUp/CenterAnchor");
    }

    static string Drag(Session s, int card, string slot)
    {
        // The host prints "could not be dragged" when a drag is refused. "wait 0.1" lets the drop
        // handling finish before the next command.
        return s.Run("drag " + Card + card + " " + slot, "wait 0.1");
    }

    // Fills team 1 slots 1..4 with cards 1..4 (slot 0 holds card 0 from the first start).
    static void FillTeam1(Session s)
    {
        for (int i = 1; i <= 4; i++)
            Drag(s, i, Team1 + i);
    }

    [Fact]
    public void DroppedCardsFillBothTeamsAreSavedAndComeBackAfterARestart()
    {
        using (Session s = new Session())
        {
            // Six cards: FillTeam1 uses cards 1–4, which unlocks team 2 for card 5.
            Lobby(s, 0, owned: 6);
            OpenTeams(s);
            FillTeam1(s);
            Drag(s, 5, Team2 + 0);
            string shown = s.Run("show " + Batch + "Panel");
            // A slot's label shows the card's cost: card 1 reads map[2].CommonCoast, and card 5
            // reads map[6].
            Assert.Contains("Team1/Slot1/CharacterSlotCommon(Clone)/Label: " + TBL.DataTable.Characters.map[2].CommonCoast, shown);
            Assert.Contains("Team2/Slot0/CharacterSlotCommon(Clone)/Label: " + TBL.DataTable.Characters.map[6].CommonCoast, shown);
            // The slot also takes the card's time from the table, here CommonTime.
            Assert.Equal(TBL.DataTable.Characters.map[2].CommonTime, VerifyManager.Instance._takeCharacter[1].time);
            // Card 1 in slot 1 saves its name, ID 1 and class. Card 5 in team 2 slot 0 saves under
            // suffix 20.
            Assert.Equal("Stone Thrower", PlayerPrefs.GetString("TakeCharacterName1"));
            Assert.Equal(1, PlayerPrefs.GetInt("TakeCharacterID1"));
            Assert.Equal("Common", PlayerPrefs.GetString("TakeCharacterClass1"));
            Assert.Equal("Laser Trooper", PlayerPrefs.GetString("TakeCharacterName20"));
            Assert.Equal(5, PlayerPrefs.GetInt("TakeCharacterID20"));
            Assert.Equal("Common", PlayerPrefs.GetString("TakeCharacterClass20"));

            // After the restart, both teams are rebuilt from the saved keys, and card 5 is again
            // marked In Use.
            s.Restart();
            s.Run("click Title/StartButton", "wait 3");
            string again = OpenTeams(s);
            Assert.Contains("Team1/Slot4/CharacterSlotCommon(Clone)/Label: " + TBL.DataTable.Characters.map[5].CommonCoast, again);
            Assert.Contains("Team2/Slot0/CharacterSlotCommon(Clone)/Label: " + TBL.DataTable.Characters.map[6].CommonCoast, again);
            Assert.Contains("CommonObject5/UseLabel: In Use", again);
        }
    }

    [Fact]
    public void ACardInUseCannotBeDraggedAgain()
    {
        using (Session s = new Session())
        {
            Lobby(s, 0, owned: 2);
            OpenTeams(s);
            // Card 0 already sits in slot 0, so it cannot be dragged.
            Assert.Contains("could not be dragged", Drag(s, 0, Team1 + 1));
            Drag(s, 1, Team1 + 1);
            Assert.Contains("CommonObject1/UseLabel: In Use", s.Run("show " + Batch));
            // A card that is In Use cannot be dragged into a second slot, and that slot's key
            // stays empty.
            Assert.Contains("could not be dragged", Drag(s, 1, Team1 + 2));
            Assert.Equal(string.Empty, PlayerPrefs.GetString("TakeCharacterName2"));
        }
    }

    [Fact]
    public void TeamTwoStaysLockedUntilTeamOneIsFull()
    {
        using (Session s = new Session())
        {
            Lobby(s, 0, owned: 6);
            OpenTeams(s);
            // Team 1 holds only card 0 here, so the drop is ignored: no slot object, no saved key
            // and no In Use mark.
            Drag(s, 5, Team2 + 0);
            Assert.DoesNotContain("Team2/Slot0/CharacterSlot", s.Run("show " + Batch + "Panel"));
            Assert.Equal(string.Empty, PlayerPrefs.GetString("TakeCharacterName20"));
            Assert.DoesNotContain("CommonObject5/UseLabel", s.Run("show " + Batch));

            FillTeam1(s);
            Drag(s, 5, Team2 + 0);
            Assert.Contains("Team2/Slot0/CharacterSlot", s.Run("show " + Batch + "Panel"));
        }
    }

    [Fact]
    public void ACardReplacedInItsSlotIsFreeAgainWhenTheScreenReopens()
    {
        using (Session s = new Session())
        {
            Lobby(s, 0, owned: 3);
            OpenTeams(s);
            // Card 1 replaces card 0 in slot 0. The freed card loses its In Use mark only once the
            // screen is reopened.
            Drag(s, 1, Team1 + 0);
            s.Run("click UI/LockPanel/BottomLeftAnchor/Panel/BackButton", "wait 1.5");
            string reopened = OpenTeams(s);
            Assert.DoesNotContain("CommonObject0/UseLabel", reopened);
            Assert.Contains("CommonObject1/UseLabel: In Use", reopened);
            Assert.Equal("Stone Thrower", PlayerPrefs.GetString("TakeCharacterName0"));
            // Card 0 can then be placed again. Slot 1 saves its name.
            Drag(s, 0, Team1 + 1);
            Assert.Equal("Twin Gunner", PlayerPrefs.GetString("TakeCharacterName1"));
        }
    }

    [Fact]
    public void ResetClearsBothTeamsAndTheirSavedKeys()
    {
        using (Session s = new Session())
        {
            Lobby(s, 0, owned: 6);
            OpenTeams(s);
            FillTeam1(s);
            Drag(s, 5, Team2 + 0);
            // Reset empties the slots, the In Use marks and every saved slot key, team 2's
            // included.
            s.Run("click " + Batch + "Panel/ResetButton", "wait 0.1");
            string shown = s.Run("show " + Batch);
            Assert.DoesNotContain("CharacterSlot", shown);
            Assert.DoesNotContain("In Use", shown);
            Assert.Equal(string.Empty, PlayerPrefs.GetString("TakeCharacterName0"));
            Assert.Equal(string.Empty, PlayerPrefs.GetString("TakeCharacterClass4"));
            Assert.Equal(string.Empty, PlayerPrefs.GetString("TakeCharacterName20"));

            // A single drop after Reset, then a restart: only slot 0 comes back, holding card 3
            // (map[4]). So Reset deleted the keys and did not just clear the screen.
            Drag(s, 3, Team1 + 0);
            s.Restart();
            s.Run("click Title/StartButton", "wait 3");
            string again = OpenTeams(s);
            Assert.Contains("Team1/Slot0/CharacterSlotCommon(Clone)/Label: " + TBL.DataTable.Characters.map[4].CommonCoast, again);
            Assert.DoesNotContain("Team1/Slot1/CharacterSlot", again);
            Assert.DoesNotContain("Team2/Slot0/CharacterSlot", again);
        }
    }

    [Fact]
    public void LevelUpSpendsTheTablePriceAndSavesTheLevel()
    {
        using (Session s = new Session())
        {
            Lobby(s, 1000);
            // Price(kind, index, level) is the cost of raising the given level, and the row shows
            // it for the current level.
            int price = DataTableManager.Instance.Price(CharacterKind.Common, 0, 1);
            Assert.Contains("PowerUpItem0/CoinLabel: " + price.ToString("N0"), OpenPowerUp(s));
            // One level-up takes 1,000 − price. It shows Lv 2 with the level 2 price, and adds 1
            // to LevelUpCount, the counter the achievements read.
            string row = s.Run("click " + Row + "0/PowerUpButton", "wait 0.1", "show " + Row + "0");
            Assert.Contains("LevelLabel: Lv 2", row);
            Assert.Contains("CoinLabel: " + DataTableManager.Instance.Price(CharacterKind.Common, 0, 2).ToString("N0"), row);
            Assert.Equal(1000 - price, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(2, PlayerPrefs.GetInt("CommonCharacterLevel0"));
            Assert.Equal(1, PlayerPrefs.GetInt("LevelUpCount"));

            // Clicking the row's BackSprite opens an info window with character 0's description,
            // which is taken from CommonCharactersInfo(1).
            string info = s.Run("click " + Row + "0/BackSprite", "wait 0.1", "show UI/PowerUp/CenterAnchor/InfoWindow");
            Assert.Contains("DescriptLabel: " + Language.Instance.CommonCharactersInfo(1), info);
        }
    }

    [Fact]
    public void LevelUpIsRefusedWhenCoinsAreShort()
    {
        using (Session s = new Session())
        {
            // One coin short of the level 1 price: the click is refused and neither the coins nor
            // the level change.
            Lobby(s, DataTableManager.Instance.Price(CharacterKind.Common, 0, 1) - 1);
            OpenPowerUp(s);
            Assert.Contains("did not run", s.Run("click " + Row + "0/PowerUpButton"));
            Assert.Equal(1, PlayerPrefs.GetInt("CommonCharacterLevel0"));
            Assert.Equal(DataTableManager.Instance.Price(CharacterKind.Common, 0, 1) - 1, PlayerPrefs.GetInt("Coin"));
        }
    }

    [Fact]
    public void LevelUpStopsAtLevelTen()
    {
        using (Session s = new Session())
        {
            // Seeded before Lobby, which restarts, so level 9 is loaded.
            PlayerPrefs.SetInt("CommonCharacterLevel0", 9);
            Lobby(s, 100000);
            OpenPowerUp(s);
            // Level 9 → 10 shows "Lv MAX" and costs Price(..., 9). A further click is refused, so
            // only that one price is spent.
            Assert.Contains("LevelLabel: Lv MAX", s.Run("click " + Row + "0/PowerUpButton", "wait 0.1", "show " + Row + "0"));
            Assert.Contains("did not run", s.Run("click " + Row + "0/PowerUpButton"));
            Assert.Equal(10, PlayerPrefs.GetInt("CommonCharacterLevel0"));
            Assert.Equal(100000 - DataTableManager.Instance.Price(CharacterKind.Common, 0, 9), PlayerPrefs.GetInt("Coin"));
        }
    }

    [Fact]
    public void BuyingTheFirstNewCharacterOwnsItAndMarksTheTeamScreen()
    {
        using (Session s = new Session())
        {
            // Planet 2 makes row 1 buyable at BuyCharacter.map[1]. Buying it sets the card to
            // level 1 and lights the UnlockMark on the team button.
            Lobby(s, 5000, planet: 2);
            int price = TBL.DataTable.BuyCharacter.map[1].BuyCharacter;
            Assert.Contains("PowerUpItem1/CoinLabel: " + price.ToString("N0"), OpenPowerUp(s));
            Assert.Contains("PowerUpItem1/LevelLabel: Lv 1", s.Run("click " + Row + "1/PowerUpButton", "wait 0.1", "show " + Row + "1"));
            Assert.Equal(1, PlayerPrefs.GetInt("CommonCharacterLevel1"));
            Assert.Equal(5000 - price, PlayerPrefs.GetInt("Coin"));

            s.Run("click UI/LockPanel/BottomLeftAnchor/Panel/BackButton", "wait 1.5");
            Assert.True(Engine.Find("UI/MainPanel/RightAnchor/Panel/CharacterBatchButton/UnlockMark").activeInHierarchy);
            Assert.Contains("CommonObject1/NameLabel: Stone Thrower", OpenTeams(s));
            // Opening the team screen lists the new card and clears the mark. The check uses
            // activeSelf, so the mark itself is off, not just hidden by a parent.
            Assert.False(Engine.Find("UI/MainPanel/RightAnchor/Panel/CharacterBatchButton/UnlockMark").activeSelf);
        }
    }

    [Fact]
    public void BuyingIsRefusedWhenCoinsAreShort()
    {
        using (Session s = new Session())
        {
            PlayerPrefs.SetInt("CommonCharacterLevel1", 1);
            // Row 2 needs character 1 owned and planet 4, and the coins are one short of map[2]'s
            // price.
            Lobby(s, TBL.DataTable.BuyCharacter.map[2].BuyCharacter - 1, planet: 4);
            Assert.Contains("PowerUpItem2/NameLabel: Pistoleer", OpenPowerUp(s));
            Assert.Contains("did not run", s.Run("click " + Row + "2/PowerUpButton"));
            Assert.Equal(0, PlayerPrefs.GetInt("CommonCharacterLevel2"));
            Assert.Equal(TBL.DataTable.BuyCharacter.map[2].BuyCharacter - 1, PlayerPrefs.GetInt("Coin"));
        }
    }

    // Row 1 is offered from planet 2 on, so it is refused on planet 4 as well.
    [Fact]
    public void BuyingIsRefusedOnEveryPlanetTheRowIsOfferedOn()
    {
        using (Session s = new Session())
        {
            // Row 1 costs 3,000 and only 1,000 coins are seeded, so the click is refused and the
            // coins and level stay unchanged.
            Lobby(s, 1000, planet: 4);
            Assert.Contains("PowerUpItem1/CoinLabel: 3,000", OpenPowerUp(s));
            Assert.Contains("did not run", s.Run("click " + Row + "1/PowerUpButton"));
            Assert.Equal(0, PlayerPrefs.GetInt("CommonCharacterLevel1"));
            Assert.Equal(1000, PlayerPrefs.GetInt("Coin"));
        }
    }

    /// <summary>
    /// Each row pairs an upgrade button with its level label, its saved level key and its Rocket
    /// table price column. The first upgrade, from 1 to 2, costs that column in map[2].
    /// </summary>
    [Theory]
    [InlineData("LevelupButton", "LevelLabel", "RocketLevel", "HPPrice")]
    [InlineData("AttackLevelupButton", "AttackLevelLabel", "RocketAttackLevel", "AttackPrice")]
    [InlineData("HealLevelupButton", "HealLevelLabel", "RocketHealingLevel", "HealingPrice")]
    [InlineData("AddictionLevelupButton", "AddictionLevelLabel", "RocketAddictionLevel", "AddictionPrice")]
    [InlineData("PointLevelupButton", "PointLevelLabel", "RocketPointLevel", "PointPrice")]
    [InlineData("PointSpeedLevelupButton", "PointSpeedLevelLabel", "RocketPointSpeedLevel", "PointSpeedPrice")]
    public void RocketUpgradeShowsThePriceSpendsItAndRaisesTheLevel(string button, string label, string key, string column)
    {
        using (Session s = new Session())
        {
            Lobby(s, 100000);
            // The price is read by field name through reflection, so the column string must match
            // a public field of Rocket.Values, or GetField returns null and the call throws.
            int price = (int)typeof(TBL.DataTable.Rocket.Values).GetField(column).GetValue(TBL.DataTable.Rocket.map[2]);
            s.Run("click UI/LockPanel/BottomAnchor/Panel/RocketInfoButton", "wait 1");
            string confirm = s.Run("click " + Rocket + "Panel/" + button, "show " + Rocket + "ConfirmPanel");
            // The confirm panel shows localized string 56 with the price formatted in.
            Assert.Contains(string.Format(Language.Instance.StringLocal(56), price.ToString("N0")), confirm);
            // OK spends the price, saves level 2 and adds 1 to LevelUpCount.
            string info = s.Run("click " + Rocket + "ConfirmPanel/Buy/OKButton", "wait 0.1", "show " + Rocket + "Panel");
            Assert.Contains(label + ": LV. 2", info);
            Assert.Equal(2, PlayerPrefs.GetInt(key));
            Assert.Equal(100000 - price, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(1, PlayerPrefs.GetInt("LevelUpCount"));
        }
    }

    [Fact]
    public void RocketUpgradeIsRefusedWhenCoinsAreShort()
    {
        using (Session s = new Session())
        {
            // One coin short of the HP upgrade: the click is refused and the confirm panel never
            // opens.
            Lobby(s, TBL.DataTable.Rocket.map[2].HPPrice - 1);
            s.Run("click UI/LockPanel/BottomAnchor/Panel/RocketInfoButton", "wait 1");
            Assert.Contains("did not run", s.Run("click " + Rocket + "Panel/LevelupButton"));
            Assert.False(Engine.Find(Rocket + "ConfirmPanel").activeSelf);
            Assert.Equal(TBL.DataTable.Rocket.map[2].HPPrice - 1, PlayerPrefs.GetInt("Coin"));
        }
    }

    [Fact]
    public void RocketUpgradeStopsAtLevelTwenty()
    {
        using (Session s = new Session())
        {
            // Seeded at 19. The upgrade to 20 costs map[20].AttackPrice, since the price row
            // matches the target level. At 20 the label reads "LV. Max" and further clicks are
            // refused.
            PlayerPrefs.SetInt("RocketAttackLevel", 19);
            Lobby(s, 100000);
            s.Run("click UI/LockPanel/BottomAnchor/Panel/RocketInfoButton", "wait 1");
            string info = s.Run("click " + Rocket + "Panel/AttackLevelupButton", "click " + Rocket + "ConfirmPanel/Buy/OKButton", "wait 0.1", "show " + Rocket + "Panel");
            Assert.Contains("AttackLevelLabel: LV. Max", info);
            Assert.Contains("did not run", s.Run("click " + Rocket + "Panel/AttackLevelupButton"));
            Assert.Equal(20, PlayerPrefs.GetInt("RocketAttackLevel"));
            Assert.Equal(100000 - TBL.DataTable.Rocket.map[20].AttackPrice, PlayerPrefs.GetInt("Coin"));
        }
    }
}
