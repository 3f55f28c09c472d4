/*
 * Drives the lobby through scripted UI steps and checks the saved PlayerPrefs values and visible
 * labels after summons, storage sales and uses, the coin and coupon shop, gem purchases, the ad
 * reward and the starter pack. Each test builds a fresh Session through Lobby, which writes the
 * save keys before Restart so the game starts from them. Tests then pass command strings ("click
 * path", "wait seconds", "show path") to Session.Run and search the returned text for "Name: text"
 * lines or "... did not run" notices. Engine.Find, the static switches
 * AndroidInAppPurchaseManager.TestAnswerPaid and Advertisement.TestResult, and the
 * AndroidMessage.Shown list read or steer state that the command script does not.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Lobby summons, storage, coin and coupon shop, gem purchases, ad reward and starter pack (J18-J26).
public class ShopTests
{
    /// <summary>
    /// Prefix of the top-right currency bar; the plus buttons for coins, coupons and gems and the
    /// free-gem button all sit under it.
    /// </summary>
    const string Top = "UI/LockPanel/TopRightAnchor/Panel/";
    /// <summary>
    /// Grid holding one tile per stored card; a tile name is a class prefix plus the card id, not
    /// its slot, e.g. CommonStorageID3 = 5 gives the tile C_depository5.
    /// </summary>
    const string Tiles = "UI/Depository/CenterAnchor/DepositoryScrollView/UIGrid/";
    /// <summary>
    /// Storage card detail panel, with an Info part (Use, Sell buttons) and a Sell part (OK
    /// button).
    /// </summary>
    const string Card = "UI/Depository/CenterAnchor/ConfirmPanel/";
    const string Shop = "UI/ItemShop/CenterAnchor/";
    /// <summary>
    /// Ends without a row number; callers append the index, e.g. "1" or "8", and then "/BuyButton".
    /// </summary>
    const string Gems = "UI/GemShop/CenterAnchor/ItemScrollView/UIGrid/ShopItem";
    /// <summary>
    /// Has no trailing slash, so children are appended as "/ConfirmButton".
    /// </summary>
    const string Pack = "UI/LockPanel/CenterAnchor/StarterPackPanel";
    /// <summary>
    /// These three are complete commands that can be passed straight to Run.
    /// </summary>
    const string OpenStorage = "click UI/MainPanel/RightAnchor/Panel/DepositoryButton";
    const string UseCard = "click " + Card + "Info/UseButton";
    /// <summary>
    /// Confirms the character level-up on the PowerUp screen that a character card's Use opens.
    /// </summary>
    const string ConfirmPowerUp = "click UI/PowerUp/BottomAnchor/Panel/ConfirmButton";

    // The lobby on a save holding these int keys ("Coupon", 5, ...), today's attendance coupon already taken.
    static Session Lobby(params object[] save)
    {
        // English is the default so that the text assertions match the English labels.
        return Lobby(SystemLanguage.English, save);
    }

    /// <summary>
    /// The save array alternates key and value, so it needs an even count with string keys and int
    /// values; an odd count indexes past the end and a wrong type fails the cast. With no pairs the
    /// loop does nothing.
    /// </summary>
    static Session Lobby(SystemLanguage language, params object[] save)
    {
        Session s = new Session(language);
        PlayerPrefs.SetInt("Today24", Util.Instance.GetTimestamp(DateTime.Today.AddDays(1)));
        for (int i = 0; i < save.Length; i += 2)
            PlayerPrefs.SetInt((string)save[i], (int)save[i + 1]);
        // Restart comes after every write, so the restarted game starts from this save.
        s.Restart();
        // The three-second wait lets the lobby finish loading before tests click lobby objects.
        s.Run("click Title/StartButton", "wait 3");
        return s;
    }

    static string Screen(string kind)
    {
        // For example "Common" gives "UI/CommonChoose/", the root of that summon screen.
        return "UI/" + kind + "Choose/";
    }

    // Opens the Common or Rare summon screen and draws once with the random generator seeded.
    static string Draw(Session s, string kind, int seed)
    {
        s.Run("click UI/MainPanel/RightAnchor/Panel/CharacterChooseButton", "wait 1",
            "click UI/LockPanel/CenterAnchor/Panel/" + kind + "CharacterButton", "wait 1");
        // Seeding after the screens are open and right before the ChooseButton click fixes the
        // drawn card; any Random use in between would change which card comes out.
        UnityEngine.Random.InitState(seed);
        // The returned text holds the TopAnchor labels with the drawn name, or a "did not run"
        // notice when the draw was refused.
        return s.Run("click " + Screen(kind) + "BottomRightAnchor/Panel/ChooseButton", "wait 2", "show " + Screen(kind) + "TopAnchor");
    }

    // J18, J19: seed 2 draws common character 4, seed 1 rare character 1.
    [Theory]
    [InlineData("Common", 2, 3, "Scout", "CommonStorageID", 4)]
    [InlineData("Rare", 1, 10, "Mage", "RareStorageID", 1)]
    public void DrawSpendsCouponsAndKeepsTheCardUnderTheNextFreeKey(string kind, int seed, int cost, string name, string key, int id)
    {
        // Slot 0 already holds a card, so the draw has to land in slot 1; 12 coupons minus the
        // common price 3 leaves 9, minus the rare price 10 leaves 2.
        using (Session s = Lobby("Coupon", 12, key + "0", 0))
        {
            Assert.Contains("TopAnchor/Panel/Label: " + name, Draw(s, kind, seed));
            Assert.Equal(12 - cost, PlayerPrefs.GetInt("Coupon"));
            Assert.Equal(1, PlayerPrefs.GetInt("PickUpCount"));
            // The -1 default tells a missing key apart from card id 0.
            Assert.Equal(id, PlayerPrefs.GetInt(key + "1", -1));
            // The card is saved as soon as it is drawn; OK and its confirm only show the notice,
            // and the key is unchanged afterwards.
            string kept = s.Run("click " + Screen(kind) + "BottomAnchor/Panel/OKButton", "wait 0.5", "show " + Screen(kind) + "CenterAnchor/ConfirmPanel");
            Assert.Contains("ConfirmPanel/Label: Saved to your storage.", kept);
            s.Run("click " + Screen(kind) + "CenterAnchor/ConfirmPanel/ConfirmButton", "wait 1");
            Assert.Equal(id, PlayerPrefs.GetInt(key + "1", -1));
        }
    }

    /// <summary>
    /// Each count is one below that kind's price (common 3, rare 10).
    /// </summary>
    [Theory]
    [InlineData("Common", 2)]
    [InlineData("Rare", 9)]
    public void DrawIsRefusedWhenCouponsAreShort(string kind, int coupons)
    {
        using (Session s = Lobby("Coupon", coupons))
        {
            // The seed has no effect here because no draw happens.
            string output = Draw(s, kind, 1);
            Assert.Contains("ChooseButton did not run", output);
            // The refused button also shows the gray background sprite.
            Assert.Equal("GrayButton", Engine.Find(Screen(kind) + "BottomRightAnchor/Panel/ChooseButton/Background").GetComponent<UISprite>().spriteName);
            Assert.DoesNotContain("TopAnchor/Panel/Label", output);
            Assert.Equal(coupons, PlayerPrefs.GetInt("Coupon"));
            Assert.Equal(0, PlayerPrefs.GetInt("PickUpCount"));
        }
    }

    // Selling a drawn card pays that card's own table row (id + 1), as the storage does.
    [Theory]
    [InlineData("Common", 9, "Heal Up", "ItemStorageID0", "Sell: Heal Up", 300)]
    [InlineData("Common", 2, "Scout", "CommonStorageID0", "Sell: 700", 700)]
    [InlineData("Rare", 1, "Mage", "RareStorageID0", "Sell: 2100", 2100)]
    [InlineData("Rare", 14, "Thunder King", "LegendStorageID0", "Sell: 6500", 6500)]
    public void SellingADrawnCardPaysItsPriceAndDeletesItsKey(string kind, int seed, string name, string key, string offer, int coins)
    {
        // Ten coupons pay for either kind.
        using (Session s = Lobby("Coupon", 10))
        {
            // Common seed 9 yields an item saved under ItemStorageID0 and rare seed 14 a legend
            // card under LegendStorageID0; the sell offer names an item but shows a coin price for
            // a character.
            Assert.Contains("Label: " + name, Draw(s, kind, seed));
            Assert.True(PlayerPrefs.HasKey(key));
            string shown = s.Run("click " + Screen(kind) + "BottomAnchor/Panel/SelButton", "wait 0.5", "show " + Screen(kind) + "CenterAnchor/ConfirmPanel");
            Assert.Contains("ConfirmPanel/Label: " + offer, shown);
            s.Run("click " + Screen(kind) + "CenterAnchor/ConfirmPanel/ConfirmButton", "wait 1");
            // Coin starts unset, so afterwards it equals the sale price.
            Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
            Assert.False(PlayerPrefs.HasKey(key));
        }
    }

    // J20: level 0 recruits the character (a colleague more), an owned one gains a level; on planet 3
    // character 1 is for sale, a row the card view does not build.
    [Theory]
    [InlineData(0, 1, 1, "A new character!", 1)]
    [InlineData(3, 4, 0, "You already have this character.", 1)]
    [InlineData(0, 1, 1, "A new character!", 3)]
    public void UsingADrawnCharacterCardRaisesItsLevelAndEmptiesItsSlot(int level, int expected, int colleagues, string notice, int planet)
    {
        // Common seed 2 gives character 4, hence CommonCharacterLevel4; from level 0 it becomes 1
        // and the colleague count 1, from level 3 it becomes 4 with no new colleague.
        using (Session s = Lobby("Coupon", 3, "CommonCharacterLevel4", level, "CurrentPlanet", planet))
        {
            Draw(s, "Common", 2);
            // The "show" between the Use click and the confirm captures the notice while the
            // PowerUp screen is up.
            string shown = s.Run("click UI/CommonChoose/BottomAnchor/Panel/UseButton", "wait 3", "show UI/PowerUp/BottomAnchor", ConfirmPowerUp, "wait 3");
            Assert.Contains(notice, shown);
            Assert.Equal(expected, PlayerPrefs.GetInt("CommonCharacterLevel4"));
            Assert.Equal(colleagues, PlayerPrefs.GetInt("ColleagueCount"));
            Assert.False(PlayerPrefs.HasKey("CommonStorageID0"));
            // Both the saved key and the in-memory storage list must be empty afterwards.
            Assert.Empty(VerifyManager.Instance._commonStorage);
        }
    }

    // J21: seed 1 draws rocket item 0 (rocket HP).
    [Fact]
    public void UsingADrawnRocketItemRaisesThatStatAndEmptiesItsSlot()
    {
        using (Session s = Lobby("Coupon", 3))
        {
            Assert.Contains("Label: Rocket HP Up", Draw(s, "Common", 1));
            // The ConfirmButton on the RocketInfo screen applies the item.
            s.Run("click UI/CommonChoose/BottomAnchor/Panel/UseButton", "wait 1", "click UI/RocketInfo/BottomAnchor/Panel/ConfirmButton", "wait 2");
            // Expects 2 from a save that has no RocketLevel key.
            Assert.Equal(2, PlayerPrefs.GetInt("RocketLevel"));
            Assert.False(PlayerPrefs.HasKey("ItemStorageID0"));
            Assert.Empty(VerifyManager.Instance._itemStorage);
        }
    }

    // J21: a stat raised to 20 with coins while the drawn card is shown takes no card; Cancel keeps it.
    [Fact]
    public void ADrawnRocketItemIsNotAppliedToAStatRaisedToTwentyMeanwhile()
    {
        // Level 19 and 100,000 coins let one coin level-up reach the cap of 20.
        using (Session s = Lobby("Coupon", 3, "RocketLevel", 19, "Coin", 100000))
        {
            Draw(s, "Common", 1);
            // Order matters: level up with coins first, then confirm the card, which is refused at
            // 20, then cancel.
            s.Run("click UI/CommonChoose/BottomAnchor/Panel/UseButton", "wait 1", "click UI/RocketInfo/CenterAnchor/Panel/LevelupButton",
                "click UI/RocketInfo/CenterAnchor/ConfirmPanel/Buy/OKButton", "wait 0.1", "click UI/RocketInfo/BottomAnchor/Panel/ConfirmButton", "wait 0.5",
                "click UI/RocketInfo/BottomAnchor/Panel/CancelButton", "wait 2");
            Assert.Equal(20, PlayerPrefs.GetInt("RocketLevel"));
            // Zero here means slot 0 still holds item id 0, since a missing key would read -1.
            Assert.Equal(0, PlayerPrefs.GetInt("ItemStorageID0", -1));
            Assert.Single(VerifyManager.Instance._itemStorage);
        }
    }

    // J22
    [Fact]
    public void EmptyStorageSaysSo()
    {
        using (Session s = Lobby())
        {
            // No save pairs, so no storage keys exist.
            Assert.Contains("BlankLabel: Your storage is empty.", s.Run(OpenStorage, "wait 2", "show UI/Depository"));
        }
    }

    [Fact]
    public void StorageShowsATilePerCardAndSellsOneForItsPrice()
    {
        using (Session s = Lobby("ItemStorageID0", 2, "CommonStorageID3", 5, "RareStorageID0", 1, "LegendStorageID0", 0))
        {
            s.Run(OpenStorage, "wait 2");
            // Prefixes by class: D_itemDepository for items, C_ for common, B_ for rare, A_ for
            // legend, each followed by the id.
            foreach (string tile in new[] { "D_itemDepository2", "C_depository5", "B_depository1", "A_depository0" })
                Assert.NotNull(Engine.Find(Tiles + tile));
            string card = s.Run("click " + Tiles + "C_depository5", "wait 0.5", "show " + Card);
            Assert.Contains("ClassLabel: Common", card);
            Assert.Contains("DescriptLabel: Laser Trooper card.", card);
            // Common id 5 sells for 750 coins, and Coin starts at 0.
            string offer = s.Run("click " + Card + "Info/SellButton", "wait 0.5", "show " + Card + "Sell");
            Assert.Contains("DescriptLabel: Sell for 750 coins?", offer);
            s.Run("click " + Card + "Sell/OKButton", "wait 1");
            Assert.Equal(750, PlayerPrefs.GetInt("Coin"));
            Assert.False(PlayerPrefs.HasKey("CommonStorageID3"));
            // Only the sold tile goes away; the item card in another storage stays.
            Assert.Null(Engine.Find(Tiles + "C_depository5"));
            Assert.True(PlayerPrefs.HasKey("ItemStorageID0"));
        }
    }

    [Fact]
    public void UsingACardFromStorageDeletesThatCardsOwnKey()
    {
        // Two common cards sit in slots 0 and 1; tile C_depository2 is the slot-0 card, so id 6
        // must stay in slot 1.
        using (Session s = Lobby("CommonStorageID0", 2, "CommonStorageID1", 6))
        {
            s.Run(OpenStorage, "wait 2", "click " + Tiles + "C_depository2", "wait 0.5", UseCard, "wait 3", ConfirmPowerUp, "wait 3");
            Assert.Equal(1, PlayerPrefs.GetInt("CommonCharacterLevel2"));
            Assert.False(PlayerPrefs.HasKey("CommonStorageID0"));
            Assert.Equal(6, PlayerPrefs.GetInt("CommonStorageID1", -1));
        }
    }

    // The tiles keep their build-time positions after a sale: using a later one must still take that card.
    [Fact]
    public void UsingACardAfterSellingAnotherInTheSameVisit()
    {
        using (Session s = Lobby("CommonStorageID0", 2, "CommonStorageID1", 6))
        {
            // After id 2 is sold from slot 0, id 6 is the only card left but is still stored under
            // slot key 1; using it must delete CommonStorageID1.
            s.Run(OpenStorage, "wait 2", "click " + Tiles + "C_depository2", "wait 0.5", "click " + Card + "Info/SellButton", "wait 0.5",
                "click " + Card + "Sell/OKButton", "wait 1", "click " + Tiles + "C_depository6", "wait 0.5", UseCard, "wait 3", ConfirmPowerUp, "wait 3");
            Assert.Equal(1, PlayerPrefs.GetInt("CommonCharacterLevel6"));
            Assert.False(PlayerPrefs.HasKey("CommonStorageID1"));
            Assert.Empty(VerifyManager.Instance._commonStorage);
        }
    }

    // A drawn card kept by cancelling its use stays in storage when another stored card is used.
    [Fact]
    public void UsingAStoredCardLeavesAKeptDrawnCardInStorage()
    {
        // Three coupons pay for one common draw; seed 2 gives id 4, which goes into the free slot
        // 0 beside the stored id 7 in slot 5.
        using (Session s = Lobby("Coupon", 3, "CommonStorageID5", 7))
        {
            Draw(s, "Common", 2);
            // Cancelling on the PowerUp screen keeps the drawn card, and the back button returns
            // to the lobby before the storage is opened.
            s.Run("click UI/CommonChoose/BottomAnchor/Panel/UseButton", "wait 3", "click UI/PowerUp/BottomAnchor/Panel/CancelButton", "wait 3",
                "click UI/LockPanel/BottomLeftAnchor/Panel/BackButton", "wait 1", OpenStorage, "wait 2",
                "click " + Tiles + "C_depository7", "wait 0.5", UseCard, "wait 3", ConfirmPowerUp, "wait 3");
            Assert.Equal(1, PlayerPrefs.GetInt("CommonCharacterLevel7"));
            // The kept card's tile, id 4, is still there after id 7 is used.
            Assert.NotNull(Engine.Find(Tiles + "C_depository4"));
        }
    }

    [Theory]
    [InlineData("CommonStorageID0", 3, "CommonCharacterLevel3", 10, "C_depository3")]
    [InlineData("ItemStorageID0", 0, "RocketLevel", 20, "D_itemDepository0")]
    public void UseIsOffForACardAtTheLevelCap(string key, int id, string levelKey, int cap, string tile)
    {
        // The cap is 10 for a character and 20 for the rocket stat.
        using (Session s = Lobby(key, id, levelKey, cap))
        {
            string card = s.Run(OpenStorage, "wait 2", "click " + Tiles + tile, "wait 0.5", "show " + Card + "Info");
            Assert.Contains("CurrentLevelLabel: Lv : MAX", card);
            // At the cap the Use click is refused, and the level and the card key stay as saved.
            Assert.Contains("UseButton did not run", s.Run(UseCard, "wait 3"));
            Assert.Equal(cap, PlayerPrefs.GetInt(levelKey));
            Assert.Equal(id, PlayerPrefs.GetInt(key, -1));
        }
    }

    // J20, J21 from a summon: Use is off at the cap, as in the storage, and the card is kept.
    [Theory]
    [InlineData("Common", 2, "CommonCharacterLevel4", 10, "CommonStorageID0")]
    [InlineData("Common", 1, "RocketLevel", 20, "ItemStorageID0")]
    [InlineData("Rare", 1, "RareCharacterLevel1", 10, "RareStorageID0")]
    public void UseIsOffForADrawnCardAtTheLevelCap(string kind, int seed, string levelKey, int cap, string key)
    {
        // Ten coupons pay for either kind, and the level key starts at its cap.
        using (Session s = Lobby("Coupon", 10, levelKey, cap))
        {
            Draw(s, kind, seed);
            Assert.Contains("UseButton did not run", s.Run("click " + Screen(kind) + "BottomAnchor/Panel/UseButton", "wait 3"));
            // OK and its confirm keep the card, so the key check reads a saved card.
            s.Run("click " + Screen(kind) + "BottomAnchor/Panel/OKButton", "wait 0.5", "click " + Screen(kind) + "CenterAnchor/ConfirmPanel/ConfirmButton", "wait 1");
            Assert.Equal(cap, PlayerPrefs.GetInt(levelKey));
            Assert.True(PlayerPrefs.HasKey(key));
        }
    }

    // J23: Shop row 1 (5,000 coins) and row 6 (5 coupons), each for 10 gems.
    [Theory]
    [InlineData("CoinPlusButtonSprite", 0, "Buy 5,000 coins for 10 gems?", "Coin", 5000)]
    [InlineData("CouponPlusButtonSprite", 5, "Buy 5 coupons for 10 gems?", "Coupon", 5)]
    public void ShopTradesGemsForCoinsOrCoupons(string plus, int row, string ask, string key, int amount)
    {
        // Fifteen gems cover a 10-gem row and leave 5 either way.
        using (Session s = Lobby("Gem", 15))
        {
            // Read after Lobby, so the check adds the amount to whatever the save started with (0
            // when unset).
            int before = PlayerPrefs.GetInt(key);
            string shown = s.Run("click " + Top + plus, "wait 1", "click " + Shop + "ItemScrollView/UIGrid/ShopItem" + row + "/BuyButton", "wait 0.5", "show " + Shop + "ConfirmPanel");
            Assert.Contains("DescriptLabel: " + ask, shown);
            s.Run("click " + Shop + "ConfirmPanel/Buy/OKButton", "wait 1");
            Assert.Equal(5, PlayerPrefs.GetInt("Gem"));
            Assert.Equal(before + amount, PlayerPrefs.GetInt(key));
        }
    }

    [Fact]
    public void ShopRefusesARowCostingMoreGemsThanHeldAndNoChangesNothing()
    {
        using (Session s = Lobby("Gem", 15))
        {
            // Row 1 costs more than 15 gems, so its button is refused and the confirm panel stays
            // closed.
            string shown = s.Run("click " + Top + "CoinPlusButtonSprite", "wait 1", "click " + Shop + "ItemScrollView/UIGrid/ShopItem1/BuyButton", "wait 0.5");
            Assert.Contains("ShopItem1/BuyButton did not run", shown);
            Assert.False(Engine.Find(Shop + "ConfirmPanel").activeSelf);
            // Row 0 is affordable and opens the confirm panel; NO closes it without a trade.
            s.Run("click " + Shop + "ItemScrollView/UIGrid/ShopItem0/BuyButton", "wait 0.5", "click " + Shop + "ConfirmPanel/Buy/NOButton", "wait 0.5");
            Assert.False(Engine.Find(Shop + "ConfirmPanel").activeSelf);
            Assert.Equal(15, PlayerPrefs.GetInt("Gem"));
            Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        }
    }

    // J24: the stand-in store answers unpaid unless the test makes it answer paid.
    [Fact]
    public void GemPurchaseIsRefusedUnpaidAndGrantsItsRowWhenPaid()
    {
        using (Session s = Lobby("Gem", 7))
        {
            // Cleared first so that Assert.Single sees only the message from this purchase.
            AndroidMessage.Shown.Clear();
            s.Run("click " + Top + "GemPlusButtonSprite", "wait 1", "click " + Gems + "1/BuyButton", "wait 1");
            Assert.Equal("Product Purchase Failed", Assert.Single(AndroidMessage.Shown).Title);
            Assert.Equal(7, PlayerPrefs.GetInt("Gem"));
            // From here the store answers paid; row 8 adds 5,000 gems, and the label formats 5,007
            // with a comma.
            AndroidInAppPurchaseManager.TestAnswerPaid = true;
            string top = s.Run("click " + Gems + "8/BuyButton", "wait 2", "show " + Top + "GemLabel");
            Assert.Equal(7 + 5000, PlayerPrefs.GetInt("Gem"));
            Assert.Contains("GemLabel: 5,007", top);
        }
    }

    // The store connects once per run; the lobby entered again after a battle keeps the gem buttons open.
    [Fact]
    public void GemButtonsAreOpenAgainAfterABattle()
    {
        using (Session s = Lobby())
        {
            // Starts the first stage of the first planet, pauses, and returns to the lobby.
            s.Run("click UI/MainPanel/BottomRightAnchor/Panel/GameStartButton", "wait 1", "click UI/Planet/BottomAnchor/Panel/PlanetInButton", "wait 1",
                "click UI/Planet/CenterAnchor/StagePanel/Planet01ItemScrollView/UIGrid/GamePlanetItem0/GameButton", "wait 2",
                "click GameUI/TopLeftAnchor/Panel/PauseSprite", "wait 1", "click GameUI/TopAnchor/Panel/GamePauseLabel/GotoLobbyButton", "wait 3");
            Assert.Equal("Lobby", Engine.CurrentScene);
            // The row 1 name label only appears if the gem shop opens and lists its rows.
            Assert.Contains("NameLabel: Handful of Gems", s.Run("click " + Top + "GemPlusButtonSprite", "wait 1", "show " + Gems + "1"));
        }
    }

    // J25
    [Fact]
    public void WatchedAdGivesFiveGemsAndHidesTheFreeGemButtonsForTwentyMinutes()
    {
        using (Session s = Lobby("Gem", 7))
        {
            // The free-gem button opens the same gem shop; row 0 is the ad row.
            string shown = s.Run("click " + Top + "GemFreeButtonSprite", "wait 1", "click " + Gems + "0/BuyButton", "wait 1", "show " + Gems + "0", "show " + Top);
            Assert.Equal(12, PlayerPrefs.GetInt("Gem"));
            // Twenty minutes is 1,200 seconds; the lower bound allows up to ten seconds spent in
            // the script.
            Assert.InRange(PlayerPrefs.GetInt("FreeGemTimeEnd") - Util.Instance.GetTimestamp(), 1190, 1200);
            // The countdown reads minutes then seconds, e.g. 19m58s.
            Assert.Matches("ShopItem0/NumberLabel: (20m0s|19m[0-9]+s)", shown);
            Assert.False(Engine.Find(Gems + "0/BuyButton").activeInHierarchy);
            Assert.False(Engine.Find(Top + "GemFreeButtonSprite").activeSelf);
        }
    }

    [Fact]
    public void SkippedAdGivesNothing()
    {
        using (Session s = Lobby("Gem", 7))
        {
            // A skipped ad adds no gems and leaves both free-gem buttons active.
            Advertisement.TestResult = ShowResult.Skipped;
            s.Run("click " + Top + "GemPlusButtonSprite", "wait 1", "click " + Gems + "0/BuyButton", "wait 1");
            Assert.Equal(7, PlayerPrefs.GetInt("Gem"));
            Assert.True(Engine.Find(Gems + "0/BuyButton").activeInHierarchy);
            Assert.True(Engine.Find(Top + "GemFreeButtonSprite").activeSelf);
        }
    }

    // J26
    [Theory]
    [InlineData(SystemLanguage.English, "StarterPackLabel: Starter Pack", "Item1/NameLabel: 30,000 Coins")]
    [InlineData(SystemLanguage.Korean, "StarterPackLabel: 스타터 팩", "Item1/NameLabel: 코인 30,000")]
    public void StarterPackButtonOpensThePanelInTheCurrentLanguage(SystemLanguage language, string title, string item)
    {
        // Only the language is set; the save has no pairs.
        using (Session s = Lobby(language))
        {
            string shown = s.Run("click UI/MainPanel/RightAnchor/Panel/StarterPackButton", "wait 1", "show " + Pack);
            Assert.Contains(title, shown);
            Assert.Contains(item, shown);
        }
    }

    [Fact]
    public void StarterPackIsRefusedUnpaidAndGivesItsContentsWhenPaid()
    {
        // Starts with 100 coins and 7 gems, so the grants can be traced by addition.
        using (Session s = Lobby("Coin", 100, "Gem", 7))
        {
            AndroidMessage.Shown.Clear();
            s.Run("click UI/MainPanel/RightAnchor/Panel/StarterPackButton", "wait 1", "click " + Pack + "/ConfirmButton", "wait 1");
            Assert.Equal("Product Purchase Failed", Assert.Single(AndroidMessage.Shown).Title);
            Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
            AndroidInAppPurchaseManager.TestAnswerPaid = true;
            s.Run("click " + Pack + "/ConfirmButton", "wait 1");
            // A paid pack adds 30,000 coins (100 to 30,100), 10 coupons and 300 gems (7 to 307),
            // sets rare characters 0 and 3 to level 1, and closes the panel.
            Assert.Equal(30100, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(10, PlayerPrefs.GetInt("Coupon"));
            Assert.Equal(307, PlayerPrefs.GetInt("Gem"));
            Assert.Equal(1, PlayerPrefs.GetInt("RareCharacterLevel0"));
            Assert.Equal(1, PlayerPrefs.GetInt("RareCharacterLevel3"));
            Assert.False(Engine.Find(Pack).activeSelf);
        }
    }
}
