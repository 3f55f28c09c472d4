/*
 * Shows the player's stored items and character cards as a scrolling grid of buttons and lets the
 * player use or sell the selected entry. OnEnable builds one button for each entry in
 * VerifyManager's four storage lists, in item, common, rare, legend order, and OnDisable destroys
 * those buttons again. The local lists mirror the VerifyManager lists index for index. The
 * selection fields (_id, _kindState, _storage, _saveName, _selectObject, _storageKey) must hold
 * the chosen entry before DepositoryItem, UseButton, SellButton or YESButton run, because every
 * branch in those methods reads them. Selling adds coins, removes the entry from both the shared
 * and local lists, deletes its saved key and writes the coin total to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DepositoryManager : MonoBehaviour
{
    /// <summary>
    /// Index into the per-kind data. For items it picks which VerifyManager level DepositoryItem
    /// shows, and table lookups use it as _id + 1. For characters it indexes VerifyManager's
    /// character arrays and the CharacterTexture arrays.
    /// </summary>
    public int _id;
    public int _storageId;       // 解雇後有新生成創建ID。
    public string _kindState;    // 種類。
    public GameObject _selectObject; // 選中物件。
    public UILabel _classLabel; 

    /// <summary>
    /// Its buttons are hidden at once and the panel itself is deactivated after a delay once the
    /// storage view opens.
    /// </summary>
    public MainPanelManager _mainPanelManager;
    /// <summary>
    /// Receives the selected character's id, kind, storage entry and key when a non-item entry is
    /// used.
    /// </summary>
    public PowerUpManager _powerUpManager;

    /// <summary>
    /// Every tween in this array is enabled and played forward together when the storage view
    /// opens.
    /// </summary>
    public TweenPosition[] _tweenPosition;

    public GameObject _depositoryItem; // 倉庫、背包內容物件。

    /// <summary>
    /// Passed unchanged to PowerUpManager in UseButton.
    /// </summary>
    public string _storageKey;

    UILabel _blankLabel;

    [HideInInspector]
    Transform _depositoryGrid;

    // 黑洞，倉庫、背包物件存儲點。
    public List<GameObject> _itemStorage;
    /// <summary>
    /// Buttons for common, rare and legend cards. Each index matches the same index in
    /// VerifyManager's list of the same name, because OnEnable fills both in order and YESButton
    /// removes from both together.
    /// </summary>
    public List<GameObject> _commonStorage;
    public List<GameObject> _rareStorage;
    public List<GameObject> _legendStorage;
    
    /// <summary>
    /// The VerifyManager storage entry of the selected button. YESButton removes exactly this entry
    /// from the shared list by reference.
    /// </summary>
    public VerifyManager.Storage _storage;
    /// <summary>
    /// PlayerPrefs key of the selected entry, deleted when the entry is sold.
    /// </summary>
    public string _saveName;

    /// <summary>
    /// The ConfirmPanel object that holds both the Info and Sell views; hiding it closes the whole
    /// dialog.
    /// </summary>
    GameObject _clickButton;

    UILabel _infoDescript;
    UITexture _characterTexture;

    UIButton _infoUseButton;
    UIButton _infoSellButton;

    UILabel _sellDescript;

    UIButton _okButton;
    UIButton _noButton;

    /// <summary>
    /// True only from 0.2 s to 1.2 s after enable, the window set by WaitGrid, while Update keeps
    /// setting the scroll panel's alpha.
    /// </summary>
    bool _check;

    /// <summary>
    /// Looks up the dialog parts by path once, wires the four dialog buttons, hides both the Info
    /// and Sell views, and sets the button captions from localized strings. The paths must match
    /// the prefab hierarchy, or FindChild returns null and the GetComponent call on it throws.
    /// </summary>
    void Start()
    {
        _clickButton = transform.FindChild("CenterAnchor/ConfirmPanel").gameObject;
        _characterTexture = transform.FindChild("CenterAnchor/ConfirmPanel/CharacterSprite").GetComponent<UITexture>();

        _infoDescript = transform.FindChild("CenterAnchor/ConfirmPanel/Info/DescriptLabel").GetComponent<UILabel>();
        _infoUseButton = transform.FindChild("CenterAnchor/ConfirmPanel/Info/UseButton").GetComponent<UIButton>();
        _infoSellButton = transform.FindChild("CenterAnchor/ConfirmPanel/Info/SellButton").GetComponent<UIButton>();

        _sellDescript = transform.FindChild("CenterAnchor/ConfirmPanel/Sell/DescriptLabel").GetComponent<UILabel>();
        _okButton = transform.FindChild("CenterAnchor/ConfirmPanel/Sell/OKButton").GetComponent<UIButton>();
        _noButton = transform.FindChild("CenterAnchor/ConfirmPanel/Sell/NOButton").GetComponent<UIButton>();

        // Unity runs Start once per component, so these handlers are not added twice when the view
        // is reopened.
        _infoUseButton.onClick.Add(new EventDelegate(UseButton));
        _infoSellButton.onClick.Add(new EventDelegate(SellButton));

        _okButton.onClick.Add(new EventDelegate(YESButton));
        _noButton.onClick.Add(new EventDelegate(NoButton));

        // Both views start hidden, so a later opening shows only the view that DepositoryItem or
        // SellButton turns on.
        transform.FindChild("CenterAnchor/ConfirmPanel/Info").gameObject.SetActive(false);
        transform.FindChild("CenterAnchor/ConfirmPanel/Sell").gameObject.SetActive(false);

        _infoUseButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(107);
        _infoSellButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(108);

        _okButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(101);
        _noButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(102);
    }

    /// <summary>
    /// Runs on every activation, so the grid is rebuilt from VerifyManager each time the view
    /// opens. The grid and blank label are looked up here rather than in Start because OnEnable
    /// runs before Start on the first activation.
    /// </summary>
    void OnEnable()
    {
        _depositoryGrid = transform.FindChild("CenterAnchor/DepositoryScrollView/UIGrid");
        _blankLabel = transform.FindChild("CenterAnchor/Panel/BlankLabel").GetComponent<UILabel>();
        // 排列"倉庫、背包道具"。
        _itemStorage = new List<GameObject>(SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Count);
        // For each stored item, clones the _depositoryItem prefab under the grid and wires its
        // click to its own DepositoryItem.Click. It copies into the button the entry's id, its
        // list index, kind "Item", its save key and a reference to the entry. The icon is
        // _ItemTexture indexed by the entry's _id, so id 3 shows _ItemTexture[3].
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Count; i++)
        {
            _itemStorage.Add(NGUITools.AddChild(_depositoryGrid.gameObject, _depositoryItem));
            // Object names get a prefix per kind (D for items, C for common, B for rare, A for
            // legend) followed by the entry id; an item with id 2 becomes D_itemDepository2.
            _itemStorage[i].name = "D_itemDepository" + SingletonDontDestroy<VerifyManager>.Instance._itemStorage[i]._id; // (D = depository道具)。
            _itemStorage[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(_itemStorage[i].GetComponent<DepositoryItem>().Click));
            _itemStorage[i].GetComponent<UISprite>().spriteName = "ItemButtonSkyBlue";
            _itemStorage[i].GetComponent<DepositoryItem>()._id = SingletonDontDestroy<VerifyManager>.Instance._itemStorage[i]._id;
            _itemStorage[i].GetComponent<DepositoryItem>()._storageId = i;
            _itemStorage[i].GetComponent<DepositoryItem>()._kindState = "Item";
            _itemStorage[i].GetComponent<DepositoryItem>()._depositoryManager = this;
            _itemStorage[i].GetComponent<DepositoryItem>()._saveName = SingletonDontDestroy<VerifyManager>.Instance._itemStorage[i].saveName;
            _itemStorage[i].GetComponent<DepositoryItem>()._storage = SingletonDontDestroy<VerifyManager>.Instance._itemStorage[i];
            _itemStorage[i].transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[SingletonDontDestroy<VerifyManager>.Instance._itemStorage[i]._id];
        }
        // 排列"一般"。
        _commonStorage = new List<GameObject>(SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Count);
        // Same setup for common cards, with kind "Common", the same sky blue frame the items use,
        // and icons from _commonCharacters.
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Count; i++)
        {
            _commonStorage.Add(NGUITools.AddChild(_depositoryGrid.gameObject, _depositoryItem));
            _commonStorage[i].name = "C_depository" + SingletonDontDestroy<VerifyManager>.Instance._commonStorage[i]._id;
            _commonStorage[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(_commonStorage[i].GetComponent<DepositoryItem>().Click));
            _commonStorage[i].GetComponent<UISprite>().spriteName = "ItemButtonSkyBlue";
            _commonStorage[i].GetComponent<DepositoryItem>()._id = SingletonDontDestroy<VerifyManager>.Instance._commonStorage[i]._id;
            _commonStorage[i].GetComponent<DepositoryItem>()._storageId = i;
            _commonStorage[i].GetComponent<DepositoryItem>()._kindState = "Common";
            _commonStorage[i].GetComponent<DepositoryItem>()._depositoryManager = this;
            _commonStorage[i].GetComponent<DepositoryItem>()._saveName = SingletonDontDestroy<VerifyManager>.Instance._commonStorage[i].saveName; 
            _commonStorage[i].GetComponent<DepositoryItem>()._storage = SingletonDontDestroy<VerifyManager>.Instance._commonStorage[i];
            _commonStorage[i].transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[SingletonDontDestroy<VerifyManager>.Instance._commonStorage[i]._id];
        }
        // 排列"稀有"。
        _rareStorage = new List<GameObject>(SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Count);
        // Rare cards use the plain ItemButton frame and _rareCharacters icons.
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Count; i++)
        {
            _rareStorage.Add(NGUITools.AddChild(_depositoryGrid.gameObject, _depositoryItem));
            _rareStorage[i].name = "B_depository" + SingletonDontDestroy<VerifyManager>.Instance._rareStorage[i]._id;
            _rareStorage[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(_rareStorage[i].GetComponent<DepositoryItem>().Click));
            _rareStorage[i].GetComponent<UISprite>().spriteName = "ItemButton";
            _rareStorage[i].GetComponent<DepositoryItem>()._id = SingletonDontDestroy<VerifyManager>.Instance._rareStorage[i]._id;
            _rareStorage[i].GetComponent<DepositoryItem>()._storageId = i;
            _rareStorage[i].GetComponent<DepositoryItem>()._kindState = "Rare";
            _rareStorage[i].GetComponent<DepositoryItem>()._depositoryManager = this;
            _rareStorage[i].GetComponent<DepositoryItem>()._saveName = SingletonDontDestroy<VerifyManager>.Instance._rareStorage[i].saveName;
            _rareStorage[i].GetComponent<DepositoryItem>()._storage = SingletonDontDestroy<VerifyManager>.Instance._rareStorage[i];
            _rareStorage[i].transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._rareCharacters[SingletonDontDestroy<VerifyManager>.Instance._rareStorage[i]._id];
        }
        // 排列"傳說"。
        _legendStorage = new List<GameObject>(SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Count);
        // Legend cards use the red frame and _legendCharacters icons.
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Count; i++)
        {
            _legendStorage.Add(NGUITools.AddChild(_depositoryGrid.gameObject, _depositoryItem));
            _legendStorage[i].name = "A_depository" + SingletonDontDestroy<VerifyManager>.Instance._legendStorage[i]._id;
            _legendStorage[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(_legendStorage[i].GetComponent<DepositoryItem>().Click));
            _legendStorage[i].GetComponent<UISprite>().spriteName = "ItemButtonRed";
            _legendStorage[i].GetComponent<DepositoryItem>()._id = SingletonDontDestroy<VerifyManager>.Instance._legendStorage[i]._id;
            _legendStorage[i].GetComponent<DepositoryItem>()._storageId = i;
            _legendStorage[i].GetComponent<DepositoryItem>()._kindState = "Legend";
            _legendStorage[i].GetComponent<DepositoryItem>()._depositoryManager = this;
            _legendStorage[i].GetComponent<DepositoryItem>()._saveName = SingletonDontDestroy<VerifyManager>.Instance._legendStorage[i].saveName;
            _legendStorage[i].GetComponent<DepositoryItem>()._storage = SingletonDontDestroy<VerifyManager>.Instance._legendStorage[i];
            _legendStorage[i].transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._legendCharacters[SingletonDontDestroy<VerifyManager>.Instance._legendStorage[i]._id];
        }
        // The blank-storage message appears only when all four shared lists are empty. Otherwise
        // the label is cleared, so text set on an earlier opening does not remain.
        if(SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Count == 0 &&
            SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Count == 0 &&
            SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Count == 0 &&
            SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Count == 0)
        {
            _blankLabel.text = Language.Instance.StringLocal(45);
        }
        else
        {
            _blankLabel.text = string.Empty;
        }
       

        // Layout is deferred; WaitGrid enables the grid after a short wait.
        StartCoroutine(WaitGrid());
    }

    /// <summary>
    /// While _check is set, reassigns the scroll panel's alpha every frame. Lerp from 0.999 toward
    /// 1 by deltaTime gives a value just below 1, for example 0.999016 for a 0.016 s frame, so the
    /// panel stays visibly opaque while its alpha keeps being written.
    /// </summary>
    void Update()
    {
        // 物件生成排版時，防止UGUI 文字遮蔽。
        if (_check)
        {
            transform.FindChild("CenterAnchor/DepositoryScrollView").GetComponent<UIPanel>().alpha = Mathf.Lerp(0.999f, 1, Time.deltaTime * 1);
        }
    }

    /// <summary>
    /// Waits 0.2 s after the buttons are created, then enables the UIGrid so it lays them out. It
    /// keeps _check on for one more second before clearing it.
    /// </summary>
    IEnumerator WaitGrid()
    {
        yield return new WaitForSeconds(0.2f);
        _check = true;
        _depositoryGrid.GetComponent<UIGrid>().enabled = true;

        yield return new WaitForSeconds(1f);
        _check = false;
    }
    /// <summary>
    /// Destroys every button made in OnEnable. The loops count the shared VerifyManager lists, so
    /// they reach each local button only while YESButton keeps the shared and local counts equal by
    /// removing from both together.
    /// </summary>
    void OnDisable()
    {
        // 列表關閉時，刪除所有產生物件。
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Count; i++)
        {
            Destroy(_itemStorage[i]);
        }
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Count; i++)
        {
            Destroy(_commonStorage[i]);
        }
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Count; i++)
        {
            Destroy(_rareStorage[i]);
        }
        for (int i = 0; i < SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Count; i++)
        {
            Destroy(_legendStorage[i]);
        }
        // Resets the scroll view's position and clip offset to zero, so the next opening starts
        // from the initial scroll position rather than where the player last scrolled.
        transform.FindChild("CenterAnchor/DepositoryScrollView").localPosition = Vector2.zero;
        transform.FindChild("CenterAnchor/DepositoryScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    /// <summary>
    /// Opens the storage view. It calls UIManager.TopCollider(false), activates this object (which
    /// runs OnEnable and builds the grid), and plays every position tween forward.
    /// WaitDepositoryButton then performs the delayed switch.
    /// </summary>
    public void DepositoryButton()
    {
        UIManager.Instance.TopCollider(false);
        this.gameObject.SetActive(true);

        for (int i = 0; i < _tweenPosition.Length; i++)
        {
            _tweenPosition[i].enabled = true;
            _tweenPosition[i].PlayForward();
        }

        StartCoroutine(WaitDepositoryButton());
    }

    /// <summary>
    /// Hides the main panel's buttons at once. After 0.5 s it enables the back button, sets the UI
    /// state to Depository, calls NameChange, and only then deactivates the main panel, so the main
    /// panel stays present during that half second.
    /// </summary>
    IEnumerator WaitDepositoryButton()
    {
        _mainPanelManager.GameStartHideButton();

        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.BackButtonActive();
        UIManager.Instance._uiState = UIState.Depository;
        UIManager.Instance.NameChange();
        
        _mainPanelManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the dialog. It turns off the Sprite child on every button, plays the click sound and
    /// hides ConfirmPanel.
    /// </summary>
    public void Exit()
    {
        SelectButtonSprite();
        SoundManager.Instance.PlaySound("UI/FX0149");
        _clickButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the dialog on the Info view and fills the level text, use-button state, description
    /// and picture from _kindState and _id. For items, _id values 0 to 5 each select a different
    /// VerifyManager level, and a level of 20 disables the use button. Any other _id leaves the
    /// level label and button as the last call set them. For characters, level 10 disables the
    /// button, level 0 clears the level label but keeps the button usable, and any other level is
    /// shown: level 3 ends the label with " : 3".
    /// </summary>
    public void DepositoryItem()
    {
        _clickButton.gameObject.SetActive(true);
        transform.FindChild("CenterAnchor/ConfirmPanel/Info").gameObject.SetActive(true);
        transform.FindChild("CenterAnchor/ConfirmPanel/Sell").gameObject.SetActive(false);

        if (_kindState == "Item")
        {
            Debug.Log(_id);
            if (_id == 0)
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._rocketLevel == 20)
                    ButtonMaxLevel(true, Language.Instance.StringLocal(11));
                else
                    ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._rocketLevel.ToString());
            }
            else if (_id == 1)
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._rocketAttackLevel == 20)
                    ButtonMaxLevel(true, Language.Instance.StringLocal(11));
                else
                    ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._rocketAttackLevel.ToString());
            }
            else if (_id == 2)
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._rocketHealingLevel == 20)
                    ButtonMaxLevel(true, Language.Instance.StringLocal(11));
                else
                    ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._rocketHealingLevel.ToString());
            }
            else if (_id == 3)
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._rocketAddictionLevel == 20)
                    ButtonMaxLevel(true, Language.Instance.StringLocal(11));
                else
                    ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._rocketAddictionLevel.ToString());
            }
            else if (_id == 4)
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._pointLevel == 20)
                    ButtonMaxLevel(true, Language.Instance.StringLocal(11));
                else
                    ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._pointLevel.ToString());
            }
            else if (_id == 5)
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._pointSpeedLevel == 20)
                    ButtonMaxLevel(true, Language.Instance.StringLocal(11));
                else
                    ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._pointSpeedLevel.ToString());
            }
            // The item name is looked up with _id + 1, so _id 0 asks for RocketItemName(1), while
            // the picture indexes _ItemTexture with _id directly.
            _infoDescript.text = string.Format(Language.Instance.StringLocal(93), Language.Instance.RocketItemName(_id + 1));
            _characterTexture.mainTexture = CharacterTexture.Instance._ItemTexture[_id];
        }
        else if (_kindState == "Common")
        {
            if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level == 10)
                ButtonMaxLevel(true, Language.Instance.StringLocal(11));
            else if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level == 0)
                ButtonMaxLevel(false, string.Empty);

            else
                ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level.ToString());

            _infoDescript.text = string.Format(Language.Instance.StringLocal(33), SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].name);
            _characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters[_id];
        }
        else if (_kindState == "Rare")
        {
            if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level == 10)
                ButtonMaxLevel(true, Language.Instance.StringLocal(11));
            else if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level == 0)
                ButtonMaxLevel(false, string.Empty);
            else
                ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level.ToString());

            _infoDescript.text = string.Format(Language.Instance.StringLocal(33), SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].name);
            _characterTexture.mainTexture = CharacterTexture.Instance._rareCharacters[_id];
        }
        else if (_kindState == "Legend")
        {
            if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level == 10)
                ButtonMaxLevel(true, Language.Instance.StringLocal(11));
            else if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level == 0)
                ButtonMaxLevel(false, string.Empty);
            else
                ButtonMaxLevel(false, SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level.ToString());

            _infoDescript.text = string.Format(Language.Instance.StringLocal(33), SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].name);
            _characterTexture.mainTexture = CharacterTexture.Instance._legendCharacters[_id];
        }
    }

    /// <summary>
    /// An empty _level clears the level label; any other value is shown after the localized prefix
    /// and " : ". _con true greys the use button and turns off its BoxCollider so it can't be
    /// clicked; false restores the orange look and the collider. Both branches always write the
    /// state, so a disabled button from the previous selection does not carry over.
    /// </summary>
    void ButtonMaxLevel(bool _con, string _level)
    {
        if (_level == string.Empty)
        {
            transform.FindChild("CenterAnchor/ConfirmPanel/Info/CurrentLevelLabel").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            transform.FindChild("CenterAnchor/ConfirmPanel/Info/CurrentLevelLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(9) + " : " + _level;
        }

        if (_con)
        {
            transform.FindChild("CenterAnchor/ConfirmPanel/Info/UseButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
            transform.FindChild("CenterAnchor/ConfirmPanel/Info/UseButton").GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            transform.FindChild("CenterAnchor/ConfirmPanel/Info/UseButton/Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            transform.FindChild("CenterAnchor/ConfirmPanel/Info/UseButton").GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Items go straight to UIManager.InstantRocketItem with the entry's _id. The rocket info is
    /// then marked with kind "Depository" and given this storage entry, and ConfirmPanel is hidden.
    /// Characters take the power-up path in the else branch instead.
    /// </summary>
    public void UseButton()
    {
        if(_kindState == "Item")
        {
            UIManager.Instance.InstantRocketItem(_storage._id);
            UIManager.Instance._rocketInfo._kind = "Depository";
            _clickButton.SetActive(false); 
            UIManager.Instance._rocketInfo._storage = _storage;
        }
        else
        {
            // Turns off the Sprite child on every button, plays the click sound and opens the
            // power-up view, then fills PowerUpManager's fields.
            SelectButtonSprite();  
            SoundManager.Instance.PlaySound("UI/FX0149");
            
            UIManager.Instance.InstantUsePowerUp();

            // Here PowerUpManager is told it was opened from the depository, and which entry and
            // saved key the card has, before the card view is shown.
            _powerUpManager._instantPowerUpCheck = true;
            UIManager.Instance._instantKind = "Depository";
            _powerUpManager._storage = _storage;
            _powerUpManager._storageKey = _storageKey;

            // The description text depends on whether the character's current level is above 0, so
            // level 0 and levels of 1 or more get different localized strings.
            if (_kindState == "Common")
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._commonCharacter[_id].level > 0)
                {
                    _powerUpManager._descriptLabel.text = Language.Instance.StringLocal(23);
                }
                else
                {
                    _powerUpManager._descriptLabel.text = Language.Instance.StringLocal(24);
                }
            }
            else if (_kindState == "Rare")
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._rareCharacter[_id].level > 0)
                    _powerUpManager._descriptLabel.text = Language.Instance.StringLocal(23);
                else
                    _powerUpManager._descriptLabel.text = Language.Instance.StringLocal(24);
            }
            else if (_kindState == "Legend")
            {
                if (SingletonDontDestroy<VerifyManager>.Instance._legendCharacter[_id].level > 0)
                    _powerUpManager._descriptLabel.text = Language.Instance.StringLocal(23);
                else
                    _powerUpManager._descriptLabel.text = Language.Instance.StringLocal(24);
            }

            // The card frame and icon array match those used for the same kind in OnEnable, and
            // only the scroll view for the selected kind is left active. A kind other than these
            // three leaves the card picture and scroll views unchanged.
            _powerUpManager._newCard.SetActive(true);

            _powerUpManager._characterId = _id;
            _powerUpManager._characterKind = _kindState;

        
            if (_kindState == "Common")
            {
                _powerUpManager._newCard.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[_id];
                _powerUpManager._newCard.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "ItemButtonSkyBlue";

                _powerUpManager.transform.FindChild("CenterAnchor/CommonScrollView").gameObject.SetActive(true);
                _powerUpManager.transform.FindChild("CenterAnchor/RareScrollView").gameObject.SetActive(false);
                _powerUpManager.transform.FindChild("CenterAnchor/LegendScrollView").gameObject.SetActive(false);
            }
            else if (_kindState == "Rare")
            {
               
                _powerUpManager._newCard.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._rareCharacters[_id];
                _powerUpManager._newCard.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "ItemButton";

                _powerUpManager.transform.FindChild("CenterAnchor/CommonScrollView").gameObject.SetActive(false);
                _powerUpManager.transform.FindChild("CenterAnchor/RareScrollView").gameObject.SetActive(true);
                _powerUpManager.transform.FindChild("CenterAnchor/LegendScrollView").gameObject.SetActive(false);
            }
            else if (_kindState == "Legend")
            {
                _powerUpManager._newCard.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._legendCharacters[_id];
                _powerUpManager._newCard.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "ItemButtonRed";

                _powerUpManager.transform.FindChild("CenterAnchor/CommonScrollView").gameObject.SetActive(false);
                _powerUpManager.transform.FindChild("CenterAnchor/RareScrollView").gameObject.SetActive(false);
                _powerUpManager.transform.FindChild("CenterAnchor/LegendScrollView").gameObject.SetActive(true);
            }
         
            // Both views and ConfirmPanel are hidden, so the dialog is closed while the power-up
            // view shows.
            transform.FindChild("CenterAnchor/ConfirmPanel/Info").gameObject.SetActive(false);
            transform.FindChild("CenterAnchor/ConfirmPanel/Sell").gameObject.SetActive(false);
            _clickButton.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the dialog from Info to Sell and shows the sale price from the data tables, keyed
    /// by _id + 1. Items read ItemSell from RocketItem; characters read their rarity's column from
    /// Characters, so a Rare entry with _id 2 reads Characters.map[3].RareSell.
    /// </summary>
    public void SellButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");
        transform.FindChild("CenterAnchor/ConfirmPanel/Info").gameObject.SetActive(false);
        transform.FindChild("CenterAnchor/ConfirmPanel/Sell").gameObject.SetActive(true);

        if (_kindState == "Item")
        {
            _sellDescript.text = string.Format(Language.Instance.StringLocal(34), TBL.DataTable.RocketItem.map[_id + 1].ItemSell);
        }
        else if (_kindState == "Common")
        {
            _sellDescript.text = string.Format(Language.Instance.StringLocal(34), TBL.DataTable.Characters.map[_id + 1].CommonSell);
        }
        else if (_kindState == "Rare")
        {
            _sellDescript.text = string.Format(Language.Instance.StringLocal(34), TBL.DataTable.Characters.map[_id + 1].RareSell);
        }
        else if (_kindState == "Legend")
        {
            _sellDescript.text = string.Format(Language.Instance.StringLocal(34), TBL.DataTable.Characters.map[_id + 1].LegendSell);
        }
    }

    /// <summary>
    /// Completes the sale. The same table value that SellButton showed is added to the coin total
    /// and the entry is removed from the shared list by reference. Its PlayerPrefs key is deleted,
    /// and its button is removed from the local list and destroyed. Removing from both lists in one
    /// step keeps the index-for-index match that OnDisable relies on.
    /// </summary>
    public void YESButton()
    {
        SelectButtonSprite();  
       
        SoundManager.Instance.PlaySound("UI/FX0149");
        
        if (_kindState == "Item")
        {
            SingletonDontDestroy<VerifyManager>.Instance._coin += TBL.DataTable.RocketItem.map[_id + 1].ItemSell;
            SingletonDontDestroy<VerifyManager>.Instance._itemStorage.Remove(_storage);
            PlayerPrefs.DeleteKey(_saveName);
            _itemStorage.Remove(_selectObject);
        }
        else if (_kindState == "Common")
        {
            SingletonDontDestroy<VerifyManager>.Instance._coin += TBL.DataTable.Characters.map[_id + 1].CommonSell;
            SingletonDontDestroy<VerifyManager>.Instance._commonStorage.Remove(_storage);
            PlayerPrefs.DeleteKey(_saveName);
            _commonStorage.Remove(_selectObject);
        }
        else if (_kindState == "Rare")
        {
            SingletonDontDestroy<VerifyManager>.Instance._coin += TBL.DataTable.Characters.map[_id + 1].RareSell;
            SingletonDontDestroy<VerifyManager>.Instance._rareStorage.Remove(_storage);
            PlayerPrefs.DeleteKey(_saveName);
            _rareStorage.Remove(_selectObject);
        }
        else if (_kindState == "Legend")
        {
            SingletonDontDestroy<VerifyManager>.Instance._coin += TBL.DataTable.Characters.map[_id + 1].LegendSell;
            SingletonDontDestroy<VerifyManager>.Instance._legendStorage.Remove(_storage);
            PlayerPrefs.DeleteKey(_saveName);
            _legendStorage.Remove(_selectObject);
        }
        Destroy(_selectObject);
        // Enabling the UIGrid again has it lay out the remaining buttons.
        _depositoryGrid.GetComponent<UIGrid>().enabled = true;
        // The new coin total is written to PlayerPrefs under "Coin" after every sale branch.
        PlayerPrefs.SetInt("Coin", SingletonDontDestroy<VerifyManager>.Instance._coin);

        transform.FindChild("CenterAnchor/ConfirmPanel/Info").gameObject.SetActive(false);
        transform.FindChild("CenterAnchor/ConfirmPanel/Sell").gameObject.SetActive(false);
        _clickButton.SetActive(false);
    }

    /// <summary>
    /// Cancels the sale and goes back to the Info view; ConfirmPanel stays open.
    /// </summary>
    public void NoButton()
    {
        SelectButtonSprite();    
        SoundManager.Instance.PlaySound("UI/FX0149");
        
        transform.FindChild("CenterAnchor/ConfirmPanel/Info").gameObject.SetActive(true);
        transform.FindChild("CenterAnchor/ConfirmPanel/Sell").gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off the child named Sprite on every button in the four local lists. Exit, UseButton,
    /// YESButton and NoButton call it before changing the dialog.
    /// </summary>
    void SelectButtonSprite()
    {
        for (int i = 0; i < _itemStorage.Count; i++)
        {
            _itemStorage[i].transform.FindChild("Sprite").gameObject.SetActive(false);
        }

        for (int i = 0; i < _commonStorage.Count; i++)
        {
            _commonStorage[i].transform.FindChild("Sprite").gameObject.SetActive(false);
        }
        for (int i = 0; i < _rareStorage.Count; i++)
        {
            _rareStorage[i].transform.FindChild("Sprite").gameObject.SetActive(false);
        }
        for (int i = 0; i < _legendStorage.Count; i++)
        {
            _legendStorage[i].transform.FindChild("Sprite").gameObject.SetActive(false);
        }
    }
}
