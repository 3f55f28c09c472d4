/*
 * Builds each lobby prefab as a fresh GameObject with its game component. Each builder fills the
 * component's fields from child objects found by path and binds click handlers, using the
 * LobbyScenes helpers brought in by the static using. Register maps each path to its builder on
 * the Engine. The managers built in LobbyScenes later load these prefabs by the same path through
 * Resources.Load, so each path string must match exactly in both places. The batch item and slot
 * paths are registered once per character kind, with the kind's name appended.
 */
using UnityEngine;
using static LobbyScenes;

// Prefab builders for the lobby: the list items the managers instantiate and fill (referenced from
// the scene as inspector prefabs, registered here under "Lobby/..." paths) and the two prefabs the
// code loads by path ("Lobby/ArchiveItem", "UI/Event/StarterPackPanel"). Each holds the game
// component with its inspector references and the click handlers the prefab itself would bind.
public static class LobbyPrefabs
{
    public const string PowerUpItemPath = "Lobby/PowerUpItem";
    /// <summary>
    /// The registered keys append the CharacterKind name, e.g. "Lobby/CharacterBatchItemRare".
    /// BuildCharacterBatch loads them with the literals "Common", "Rare" and "Legend", so the enum
    /// names must stay those words.
    /// </summary>
    public const string BatchItemPath = "Lobby/CharacterBatchItem";   // + Common / Rare / Legend
    public const string BatchSlotPath = "Lobby/CharacterSlot";        // + Common / Rare / Legend
    public const string DepositoryItemPath = "Lobby/DepositoryItem";
    public const string ShopItemPath = "Lobby/ShopItem";
    public const string GemItemPath = "Lobby/GemItem";
    public const string GamePlanetItemPath = "Lobby/GamePlanetItem";
    public const string LanguageItemPath = "Lobby/LanguageItem";

    public static void Register()
    {
        Engine.RegisterPrefab(PowerUpItemPath, BuildPowerUpItem);
        foreach (CharacterKind kind in new[] { CharacterKind.Common, CharacterKind.Rare, CharacterKind.Legend })
        {
            // Each lambda captures this per-iteration copy, so the Common builder is built with
            // Common and not with whatever kind the loop ended on.
            CharacterKind k = kind;
            Engine.RegisterPrefab(BatchItemPath + k, () => BuildBatchItem(k));
            Engine.RegisterPrefab(BatchSlotPath + k, () => BuildBatchSlot(k));
        }
        Engine.RegisterPrefab(DepositoryItemPath, BuildDepositoryItem);
        Engine.RegisterPrefab(ShopItemPath, BuildShopItem);
        Engine.RegisterPrefab(GemItemPath, BuildGemItem);
        Engine.RegisterPrefab(GamePlanetItemPath, BuildGamePlanetItem);
        Engine.RegisterPrefab(LanguageItemPath, BuildLanguageItem);
        Engine.RegisterPrefab("Lobby/ArchiveItem", BuildArchiveItem);
        Engine.RegisterPrefab("UI/Event/StarterPackPanel", BuildStarterPackPanel);
    }

    // Level-up row: the button buys the next level, a tap on the card opens the info window.
    static GameObject BuildPowerUpItem()
    {
        GameObject go = new GameObject("PowerUpItem");
        PowerUpItem item = go.AddComponent<PowerUpItem>();
        item._nameLabel = Get<UILabel>(go, "NameLabel");
        item._backSprite = Get<UISprite>(go, "BackSprite");
        item._characterTexture = Get<UITexture>(go, "Texture");
        item._levelLabel = Get<UILabel>(go, "LevelLabel");
        item._coinLabel = Get<UILabel>(go, "CoinLabel");
        // The result is unused: the coin icon is only looked up and is not kept by PowerUpItem.
        Get<UISprite>(go, "CoinUISprite");
        // Bind returns the button, so one call both binds Price and fills _powerButton. The back
        // sprite gets Infomation as a second click target, and no reference to it is kept.
        item._powerButton = Bind(go, "PowerUpButton", item.Price);
        Bind(go, "BackSprite", item.Infomation);
        return go;
    }

    // Lineup card: dragged as a clone onto a team slot, which then shows a slot icon of its kind.
    static GameObject BuildBatchItem(CharacterKind kind)
    {
        // The object name carries the kind, e.g. "CharacterBatchItemLegend".
        GameObject go = new GameObject("CharacterBatchItem" + kind);
        CharacterBatchItem item = go.AddComponent<CharacterBatchItem>();
        item._characterkind = kind;
        item._useLabel = Get<UILabel>(go, "UseLabel");
        item._useLabel.text = Language.Instance.StringLocal(40); // the "in use" mark a drop shows
        // The caption is filled first and the label hidden after, so showing it later needs no
        // text lookup.
        Off(go, "UseLabel");
        item._nameLabel = Get<UILabel>(go, "NameLabel");
        item._backSprite = Get<UISprite>(go, "BackSprite");
        item._characterTexture = Get<UITexture>(go, "Texture");
        item._levelLabel = Get<UILabel>(go, "LevelLabel");
        item._pointLabel = Get<UILabel>(go, "PointLabel");
        item._pointNameLabel = Get<UILabel>(go, "PointNameLabel");
        DragDropCharacterBatch drag = go.AddComponent<DragDropCharacterBatch>();
        // The slot prefab is of the same kind as the card, loaded by the composed path when this
        // card is built. If that path was not registered, Resources.Load leaves prefab null.
        drag.prefab = Prefab(BatchSlotPath + kind);
        drag.cloneOnDrag = true;
        // The card's collider is looked up on the root, the object the drag is taken from.
        Get<BoxCollider>(go, "");
        return go;
    }

    static GameObject BuildBatchSlot(CharacterKind kind)
    {
        GameObject go = new GameObject("CharacterSlot" + kind);
        // An empty path addresses the root itself, so the slot's sprite sits on the slot object.
        Get<UISprite>(go, "");
        Get<UITexture>(go, "Texture");
        Get<UILabel>(go, "Label");
        return go;
    }

    static GameObject BuildDepositoryItem()
    {
        GameObject go = new GameObject("DepositoryItem");
        go.AddComponent<DepositoryItem>();
        // The button, sprite and collider all sit on the root, so the whole item is the click
        // target. No handler is bound here.
        Get<UIButton>(go, "");
        Get<UISprite>(go, "");
        Get<BoxCollider>(go, "");
        Get<UITexture>(go, "Texture");
        Off(go, "Sprite");
        return go;
    }

    static GameObject BuildShopItem()
    {
        GameObject go = new GameObject("ShopItem");
        ShopItem item = go.AddComponent<ShopItem>();
        item._name = Get<UILabel>(go, "NameLabel");
        item._mainNumber = Get<UILabel>(go, "NumberLabel");
        item._itemTexture = Get<UITexture>(go, "Texture");
        item._gemLabel = Get<UILabel>(go, "GemLabel");
        // Unlike GemItem, the buy button is only stored and gets no handler here; its collider is
        // looked up beside it.
        item._buyButton = Get<UIButton>(go, "BuyButton");
        Get<BoxCollider>(go, "BuyButton");
        return go;
    }

    static GameObject BuildGemItem()
    {
        GameObject go = new GameObject("GemItem");
        GemItem item = go.AddComponent<GemItem>();
        item._name = Get<UILabel>(go, "NameLabel");
        item._gemNumber = Get<UILabel>(go, "NumberLabel");
        item._itemTexture = Get<UITexture>(go, "Texture");
        item._gemLabel = Get<UILabel>(go, "GemLabel");
        // One call binds Price and, through Bind's return value, fills _buyButton.
        item._buyButton = Bind(go, "BuyButton", item.Price);
        return go;
    }

    static GameObject BuildGamePlanetItem()
    {
        GameObject go = new GameObject("GamePlanetItem");
        GamePlanetItem item = go.AddComponent<GamePlanetItem>();
        item._planetLabel = Get<UILabel>(go, "PlanetLabel");
        item._pointLabel = Get<UILabel>(go, "PointLabel");
        item._gameButton = Get<UIButton>(go, "GameButton");
        Get<BoxCollider>(go, "GameButton");
        item._gameLabel = Get<UILabel>(go, "GameButton/Label");
        item._itemTexture = Get<UITexture>(go, "Texture");
        // The stars keep their order: index 0 is Star1 and index 2 is Star3.
        item._planetStar = new GameObject[] { At(go, "Star1"), At(go, "Star2"), At(go, "Star3") };
        return go;
    }

    static GameObject BuildLanguageItem()
    {
        GameObject go = new GameObject("LanguageItem");
        SelectCheck item = go.AddComponent<SelectCheck>();
        item._check = At(go, "Check");
        // Bound on the root (empty path), so a click anywhere on the item calls Check.
        item._checkButton = Bind(go, "", item.Check);
        Get<UILabel>(go, "LanguageLabel");
        return go;
    }

    static GameObject BuildArchiveItem()
    {
        GameObject go = new GameObject("ArchiveItem");
        ArchivementItem item = go.AddComponent<ArchivementItem>();
        item._rewardLabel = Get<UILabel>(go, "RewardLabel");
        // Five counters, all starting at zero.
        item._count = new int[5];
        Bind(go, "RewardButton", item.RewardButton);
        return go;
    }

    static GameObject BuildStarterPackPanel()
    {
        GameObject go = new GameObject("StarterPackPanel");
        StarterPack pack = go.AddComponent<StarterPack>();
        // Both handlers belong to the StarterPack on the panel's root; no other fields are filled.
        Bind(go, "ConfirmButton", pack.StarterPackPrice);
        Bind(go, "CloseButton", pack.Close);
        return go;
    }
}
