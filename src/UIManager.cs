/*
 * Runs the main-menu HUD. The _uiState field records which sub-panel is open. Each opening handler
 * shows a panel, sets that state, refreshes the header title through NameChange and reveals the
 * back button. BackButton slides the current panel out by reversing its tweens and starts
 * WaitPowerUp, which half a second later deactivates the panel that matches _uiState, restores the
 * main-screen buttons and top-bar colliders, and resets the state to Main. Start caches widgets by
 * hierarchy path, localizes labels, binds clicks and runs a once-per-day coupon grant. Update
 * eases the shown coin, coupon and gem totals toward the values held by VerifyManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

/// <summary>
/// Each value names one sub-panel that the HUD can have open; NameChange, BackButton and
/// WaitPowerUp each branch on it.
/// </summary>
public enum UIState
{
    Main, // Default State
    PowerUp, // PowerUp UI State
    CharacterBatch, // Character Batch UI State
    CharacterCommonChoose, // Character Common Choose UI State
    CharacterRareChoose, // Character Rare Choose UI State
    Depository, // Depository UI State
    Item, //Item UI State
    GameMap, //GameMap UI State
    Gem, // Gem UI State
    RocketInfo // RocketInfomation UI State
};

public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Main is the enum's first value, so it is the default. WaitPowerUp reads this field after its
    /// delay to pick the panel to deactivate, so the field must still name the open panel until
    /// that point.
    /// </summary>
    public UIState _uiState; // Current Game State

    private UILabel _coinLabel;
    private UILabel _couponLabel;
    private UILabel _gemLabel;
    private UILabel _nameLabel;
    private UILabel _settingLabel;
    private UILabel _rocketInfoLabel;

    private UIButton _backButton;
    private UIButton _coinButton;
    private UIButton _couponButton;
    private UIButton _gemButton;
    public UIButton _freeGemButton;
    private UIButton _commonChooseButton;
    private UIButton _rareChooseButton;
    private UIButton _chooseExitButton;
    public UIButton _rocketButton;
    public UIButton _settingButton;

    private GameObject _oneDay;
    private GameObject _chooseSet;

    /// <summary>
    /// These hold the displayed values, not the real balances. Because they start at zero, the
    /// labels count up from 0 to the saved totals when the scene loads.
    /// </summary>
    private float _coinCount = 0f;
    private float _couponCount = 0f;
    private float _gemCount = 0f;

    public ArchivementManager _archivementManager;
    public PowerUpManager _powerUpManager;
    public MainPanelManager _mainPanelManager;
    public CharacterBatchManager _characterBatchManager;
    public CommonCharacterChooseManager _commonCharacterChooseManager;
    public RareCharacterChooseManager _rareCharacterChooseManager;
    public DepositoryManager _depositoryManager;
    public ItemManager _itemManager;
    public PlanetManager _planetManager;
    public GemManager _gemManager;
    public RocketInfo _rocketInfo;
    public GameObject _loading;
    public SettingManager _settingManager;

    public static UIManager Instance;

    /// <summary>
    /// Multiplied by Time.deltaTime to give the Lerp fraction. At 60 fps that is 10/60 ≈ 0.17, so
    /// each frame closes about a sixth of the gap. Below 10 fps the fraction reaches 1 and Lerp
    /// clamps it, so the label jumps straight to the target.
    /// </summary>
    private float smooth = 10f;

    /// <summary>
    /// WaitChooseState and WaitChoose compare this field against "Common", "Rare" and "Depository".
    /// Any other value makes them do nothing after their wait.
    /// </summary>
    public string _instantKind = "Common";

    void Awake()
    {
        // Each Awake overwrites Instance, so if two UIManagers exist the one that awoke last wins.
        Instance = this;
    }

    //Find Dom Component and Set Default Function
    void Start()
    {
        SoundManager.Instance.PlayBGM("BGM/042714657-st-tropez-15s-edit");
        //Find OneDay GameObject
        _oneDay = transform.FindChild("LockPanel/CenterAnchor/OnedayPanel").gameObject;
        _oneDay.transform.FindChild("AttendanceLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(122);
        _oneDay.transform.FindChild("BackSprite/AttendanceLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(121);
        _oneDay.transform.FindChild("ConfirmButton/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(49);
        // This runs right after _oneDay is found because OpenOneDay activates it. The two-second
        // wait in OpenOneDay means the lookups below finish before the panel appears.
        OneDayCheck();//Click NextDay Check

        //Find Text Component
        _nameLabel = transform.FindChild("LockPanel/TopLeftAnchor/Panel/NameLabel").GetComponent<UILabel>();
        _coinLabel = transform.FindChild("LockPanel/TopRightAnchor/Panel/CoinLabel").GetComponent<UILabel>();
        _couponLabel = transform.FindChild("LockPanel/TopRightAnchor/Panel/CouponLabel").GetComponent<UILabel>();
        _gemLabel = transform.FindChild("LockPanel/TopRightAnchor/Panel/GemLabel").GetComponent<UILabel>();

        //Find Button Component
        _backButton = transform.FindChild("LockPanel/BottomLeftAnchor/Panel/BackButton").GetComponent<UIButton>();
        _coinButton = transform.FindChild("LockPanel/TopRightAnchor/Panel/CoinPlusButtonSprite").GetComponent<UIButton>();
        _couponButton = transform.FindChild("LockPanel/TopRightAnchor/Panel/CouponPlusButtonSprite").GetComponent<UIButton>();
        _gemButton = transform.FindChild("LockPanel/TopRightAnchor/Panel/GemPlusButtonSprite").GetComponent<UIButton>();
        _freeGemButton = transform.FindChild("LockPanel/TopRightAnchor/Panel/GemFreeButtonSprite").GetComponent<UIButton>();
        transform.FindChild("LockPanel/TopRightAnchor/Panel/GemFreeButtonSprite/FreeGemLabel").GetComponent<UILabel>().text = Language.Instance.GemMenu(1);
        _commonChooseButton = transform.FindChild("LockPanel/CenterAnchor/Panel/CommonCharacterButton").GetComponent<UIButton>();
        _rareChooseButton = transform.FindChild("LockPanel/CenterAnchor/Panel/RareCharacterButton").GetComponent<UIButton>();
        _chooseExitButton = transform.FindChild("LockPanel/CenterAnchor/Panel/ExitButton").GetComponent<UIButton>();
        _chooseSet = transform.FindChild("LockPanel/CenterAnchor/Panel").gameObject;
        _rocketButton = transform.FindChild("LockPanel/BottomAnchor/Panel/RocketInfoButton").GetComponent<UIButton>();
        _settingButton = transform.FindChild("LockPanel/BottomLeftAnchor/Panel/SettingButton").GetComponent<UIButton>();
        _settingLabel = transform.FindChild("LockPanel/BottomLeftAnchor/Panel/SettingButton/Label").GetComponent<UILabel>();
        _rocketInfoLabel = transform.FindChild("LockPanel/BottomAnchor/Panel/RocketInfoButton/Label").GetComponent<UILabel>();

        //OnClick Event Binding Button
        _backButton.onClick.Add(new EventDelegate(BackButton));
        _coinButton.onClick.Add(new EventDelegate(CoinButton));
        _couponButton.onClick.Add(new EventDelegate(CouponButton));
        _gemButton.onClick.Add(new EventDelegate(GemButton));
        // The free-gem button opens the same gem panel as the gem plus button.
        _freeGemButton.onClick.Add(new EventDelegate(GemButton));
        // The back button starts hidden because the HUD opens in Main, where BackButton has
        // nothing to close.
        _backButton.gameObject.SetActive(false);

        _commonChooseButton.onClick.Add(new EventDelegate(CommonCharacterChooseButton));
        _rareChooseButton.onClick.Add(new EventDelegate(RareCharacterChooseButton));
        _chooseExitButton.onClick.Add(new EventDelegate(ChooseExitButton));
        // This binds the RocketInfo method, not the _rocketInfo field with the similar name.
        _rocketButton.onClick.Add(new EventDelegate(RocketInfo));
        _settingButton.onClick.Add(new EventDelegate(SettingButton));

        _commonChooseButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(90);
        _rareChooseButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(91);
        _settingLabel.text = Language.Instance.StringLocal(99);
        _rocketInfoLabel.text = Language.Instance.StringLocal(100);

        StartCoroutine(UnlockPanel());
        NameChange();

        // Both gem buttons stay greyed out and unclickable until the store has loaded its products
        // (GoogleBillingManager.UpdateStoreData opens them; it runs once per app run).
        if(GoogleBillingManager.isInited == false)
        {
            GemCollider(false);
        }
    }

    /// <summary>
    /// One second after Start, shows the unlock panel with a fanfare when the current planet is 2,
    /// 4, 6 or 8 and the matching _characterUnlock slot (0, 1, 2 or 3) is still false. For example,
    /// planet 4 with slot 1 false shows it. The branches are exclusive, so at most one fires. This
    /// method never sets the flag, so the panel reappears on each Start while the flag stays false.
    /// </summary>
    IEnumerator UnlockPanel()
    {
        yield return new WaitForSeconds(1.0f);
        if(VerifyManager.Instance._currentPlanet == 2 && VerifyManager.Instance._characterUnlock[0] == false)
        {
            transform.FindChild("LockPanel/CenterAnchor/LockPanel").gameObject.SetActive(true);
            SoundManager.Instance.PlaySound("BGM/037685998-victory-fanfare-08-synth-brass");
        }
        else if (VerifyManager.Instance._currentPlanet == 4 && VerifyManager.Instance._characterUnlock[1] == false)
        {
            transform.FindChild("LockPanel/CenterAnchor/LockPanel").gameObject.SetActive(true);
            SoundManager.Instance.PlaySound("BGM/037685998-victory-fanfare-08-synth-brass");
        }
        else if (VerifyManager.Instance._currentPlanet == 6 && VerifyManager.Instance._characterUnlock[2] == false)
        {
            transform.FindChild("LockPanel/CenterAnchor/LockPanel").gameObject.SetActive(true);
            SoundManager.Instance.PlaySound("BGM/037685998-victory-fanfare-08-synth-brass");
        }
        else if (VerifyManager.Instance._currentPlanet == 8 && VerifyManager.Instance._characterUnlock[3] == false)
        {
            transform.FindChild("LockPanel/CenterAnchor/LockPanel").gameObject.SetActive(true);
            SoundManager.Instance.PlaySound("BGM/037685998-victory-fanfare-08-synth-brass");
        }
    }

    //The Next Day Check
    public void OneDayCheck()
    {
        // _today24 holds the timestamp of the next local midnight. If it differs from tomorrow's
        // midnight, this is the first check since the date changed, or the first check ever, so
        // the new stamp is stored.
        if (VerifyManager.Instance._today24 != Util.Instance.GetTimestamp(System.DateTime.Today.AddDays(1)))
        {
            VerifyManager.Instance._today24 = Util.Instance.GetTimestamp(System.DateTime.Today.AddDays(1));
            // The new day is saved to PlayerPrefs before the coupon is granted. Later checks on
            // the same day then find a match and grant nothing more.
            PlayerPrefs.SetInt("Today24", VerifyManager.Instance._today24);
            StartCoroutine(OpenOneDay());

            Debug.Log("Today24" + VerifyManager.Instance._today24);
        }
    }
    //Open OneDay Attendance
    IEnumerator OpenOneDay()
    {
        // After two seconds, adds one coupon to the balance, saves it under "Coupon" and shows the
        // attendance panel. The coupon label then counts up to the new total through CouponCount.
        yield return new WaitForSeconds(2.0f);
        VerifyManager.Instance._coupon++;
        PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
        _oneDay.SetActive(true);
        _oneDay.transform.FindChild("ConfirmButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(OneDayClose));
    }
    //Close OneDay Attendance
    void OneDayClose()
    {
        _oneDay.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // All three counters run every frame, so any change to a VerifyManager balance shows up
        // gradually, with no explicit refresh.
        CoinCount();
        CouponCount();
        GemCount();
    }

    void CoinCount()
    {
        // Trace: shown value 0, target 1000, deltaTime 0.016. The fraction is 0.16, giving 160
        // after the first frame and 160 + 0.16 × 840 ≈ 294 after the second. Lerp only approaches
        // the target, so rounding to an int is what lets the label settle on the exact total.
        _coinCount = Mathf.Lerp(_coinCount, VerifyManager.Instance._coin, Time.deltaTime * smooth);
        int res = Mathf.RoundToInt(_coinCount);

        // "N0" adds group separators for the current culture and no decimals. Replacing dots turns
        // dot-grouped output such as "1.234.567" into "1,234,567". Other separator styles pass
        // through unchanged.
        _coinLabel.text = res.ToString("N0").Replace(".", ",");
    }
    void CouponCount()
    {
        // Coupons use the same easing and formatting as coins.
        _couponCount = Mathf.Lerp(_couponCount, VerifyManager.Instance._coupon, Time.deltaTime * smooth);
        int res = Mathf.RoundToInt(_couponCount);

        _couponLabel.text = res.ToString("N0").Replace(".", ",");
    }
    void GemCount()
    {
        // Gems use the same easing and formatting as coins.
        _gemCount = Mathf.Lerp(_gemCount, VerifyManager.Instance._gem, Time.deltaTime * smooth);
        int res = Mathf.RoundToInt(_gemCount);

        _gemLabel.text = res.ToString("N0").Replace(".", ",");
    }


    //Name Label Text Change
    public void NameChange()
    {
        // Every UIState value has a case. A new enum value needs one here, or the header keeps
        // whatever text it showed before.
        switch (_uiState)
        {
            //Default State NameLabel
            case UIState.Main:
                _nameLabel.text = Language.Instance.StringLocal(20);
                break;
            //Power Up UI State NameLabel
            case UIState.PowerUp:
                _nameLabel.text = Language.Instance.StringLocal(27);
                break;
            //Character Batch UI State NameLabel
            case UIState.CharacterBatch:
                _nameLabel.text = Language.Instance.StringLocal(28);
                break;
            //Character Common Choose UI State NameLabel
            case UIState.CharacterCommonChoose:
                _nameLabel.text = Language.Instance.StringLocal(19);
                break;
            //Character Rare Choose UI State NameLabel
            case UIState.CharacterRareChoose:
                _nameLabel.text = Language.Instance.StringLocal(25);
                break;
            //Depository UI State NameLabel
            case UIState.Depository:
                _nameLabel.text = Language.Instance.StringLocal(29);
                break;
            //Item UI State NameLabel
            case UIState.Item:
                _nameLabel.text = Language.Instance.StringLocal(30);
                break;
            //GameMap UI State NameLabel
            case UIState.GameMap:
                _nameLabel.text = Language.Instance.StringLocal(31);
                break;
            //Gem UI State NameLabel
            case UIState.Gem:
                _nameLabel.text = Language.Instance.StringLocal(32);
                break;
            case UIState.RocketInfo:
                _nameLabel.text = Language.Instance.StringLocal(55);
                break;
        }
    }

    /// <summary>
    /// Enables or disables all four top-bar buttons. It swaps each sprite for its gray variant and
    /// toggles the BoxCollider, because the collider is what lets the button receive clicks.
    /// </summary>
    public void TopCollider(bool chek)
    {
        if(chek == true)
        {
            _coinButton.GetComponent<UISprite>().spriteName = "plusButton";
            _couponButton.GetComponent<UISprite>().spriteName = "plusButton";
            _gemButton.GetComponent<UISprite>().spriteName = "plusButton";
            _freeGemButton.GetComponent<UISprite>().spriteName = "Exclamation";
        }
        else
        {
            _coinButton.GetComponent<UISprite>().spriteName = "plusButton_gray";
            _couponButton.GetComponent<UISprite>().spriteName = "plusButton_gray";
            _gemButton.GetComponent<UISprite>().spriteName = "plusButton_gray";
            _freeGemButton.GetComponent<UISprite>().spriteName = "Exclamation_gray";
        }
        _coinButton.GetComponent<BoxCollider>().enabled = chek;
        _couponButton.GetComponent<BoxCollider>().enabled = chek;
        _gemButton.GetComponent<BoxCollider>().enabled = chek;
        _freeGemButton.GetComponent<BoxCollider>().enabled = chek;
        // The gem buttons stay shut until the store has loaded its products, as at Start.
        if(GoogleBillingManager.isInited == false)
        {
            GemCollider(false);
        }
    }

    /// <summary>
    /// Touches only the two gem buttons, leaving the coin and coupon buttons as they are.
    /// </summary>
    public void GemCollider(bool check)
    {
        if(check == true)
        {
            _gemButton.GetComponent<UISprite>().spriteName = "plusButton";
            _freeGemButton.GetComponent<UISprite>().spriteName = "Exclamation";
        }
        else
        {
            _gemButton.GetComponent<UISprite>().spriteName = "plusButton_gray";
            _freeGemButton.GetComponent<UISprite>().spriteName = "Exclamation_gray";
        }
        _gemButton.GetComponent<BoxCollider>().enabled = check;
        _freeGemButton.GetComponent<BoxCollider>().enabled = check;
    }

    /// <summary>
    /// Opens the rocket info panel. It hides the new-item marker, locks the top bar, shows the
    /// panel, sets the state and header, shows the back button, and hides the rocket, settings and
    /// game-start buttons. InstantRocketItem calls this and then shows the marker again, so the
    /// hide here serves the plain button path.
    /// </summary>
    public void RocketInfo()
    {
        _rocketInfo._newItem.gameObject.SetActive(false);
        TopCollider(false);
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _rocketInfo.gameObject.SetActive(true);
        _uiState = UIState.RocketInfo;
        NameChange();
        BackButtonActive();
        _rocketButton.gameObject.SetActive(false);
        _settingButton.gameObject.SetActive(false);
        _mainPanelManager.GameStartHideButton();
        SoundManager.Instance.PlaySound("UI/Metal228");
    }

    public void BackButtonActive()
    {
        _backButton.gameObject.SetActive(true);
    }

    private void BackButtonDisable()
    {
        _backButton.gameObject.SetActive(false);
    }

    //Power Up Instant Use Button
    public void InstantUsePowerUp()
    {
        // BackButton closes the current panel, and WaitPowerUp resets the state to Main after 0.5
        // s. The one-second wait below therefore opens PowerUp only after that reset, so the Main
        // assignment cannot overwrite it.
        BackButton();
        StartCoroutine(WaitPowerUpState());
    }

    IEnumerator WaitPowerUpState()
    {
        yield return new WaitForSeconds(1.0f);
        MainPanelManager.Instance.PowerUpButton();
        _uiState = UIState.PowerUp;
        NameChange();
    }

    //Instant Use Power Up End
    public void InstantUsePowerUpCancel()
    {
        // Slides the power-up panel out and restores the main screen at once. It deactivates the
        // panel and its three rarity buttons immediately, not after a delay, then hands off to
        // WaitChooseState to reopen the panel named by _instantKind.
        for (int i = 0; i < _powerUpManager._tweenPosition.Length; i++)//Coup RockImage Sharing Tween
        {
            _powerUpManager._tweenPosition[i].enabled = true;
            _powerUpManager._tweenPosition[i].PlayReverse();
        }
        BackButtonDisable();
        _mainPanelManager.GameStartActiveButton();
        TopCollider(true);
        _powerUpManager.gameObject.SetActive(false);
        _powerUpManager.transform.FindChild("TopAnchor/Panel/CommonButton").gameObject.SetActive(false);
        _powerUpManager.transform.FindChild("TopAnchor/Panel/RareButton").gameObject.SetActive(false);
        _powerUpManager.transform.FindChild("TopAnchor/Panel/LegendButton").gameObject.SetActive(false);
        NameChange();
        // Deactivating the power-up panel does not change _uiState; WaitChooseState sets the new
        // state a second later.
        StartCoroutine(WaitChooseState());
    }

    //Instaned Use Power Up End WaitTime
    IEnumerator WaitChooseState()
    {
        yield return new WaitForSeconds(1.0f);
        // For Common and Rare, the choose method runs first and the state is set afterward,
        // because those methods do not set it themselves. Depository sets the state, hides the
        // chooser and opens the depository directly. An unmatched kind leaves everything as it is.
        if (_instantKind == "Common")
        {
            CommonCharacterChooseButton();
            _uiState = UIState.CharacterCommonChoose;
        }
        else if (_instantKind == "Rare")
        {
            RareCharacterChooseButton();
            _uiState = UIState.CharacterRareChoose;
        }
        else if (_instantKind == "Depository")
        {
            _uiState = UIState.Depository;
            _chooseSet.SetActive(false);
            _depositoryManager.gameObject.SetActive(true);
            _depositoryManager.DepositoryButton();
        }
    }

    //Back Button Function
    //If _uiState is Main Back Button is Not Actived. if you push the BackButton _uiState == Main(Always Default State)
    public void BackButton()
    {
        // The sound always plays. Main has no case, so pressing back in Main does nothing else.
        // For the other states, every case slides its panel out and then starts WaitPowerUp.
        SoundManager.Instance.PlaySound("UI/FX0178");
        switch (_uiState)
        {
            //PowerUp BackButton Function
            case UIState.PowerUp:
                // Each position tween is enabled and played backward so the panel slides out
                // before WaitPowerUp deactivates it.
                for (int i = 0; i < _powerUpManager._tweenPosition.Length; i++)//Coup RockImage Sharing Tween
                {
                    _powerUpManager._tweenPosition[i].enabled = true;
                    _powerUpManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;

            //CharacterBatch BackButton Function
            case UIState.CharacterBatch:
                for (int i = 0; i < _characterBatchManager._tweenPosition.Length; i++)//Character Batch Tween
                {
                    _characterBatchManager._tweenPosition[i].enabled = true;
                    _characterBatchManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;

            //CharacterCommonChoose BackButton Function
            case UIState.CharacterCommonChoose:
                for (int i = 0; i < _commonCharacterChooseManager._tweenPosition.Length; i++)
                {
                    _commonCharacterChooseManager._tweenPosition[i].enabled = true;
                    _commonCharacterChooseManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;

            //CharacterRareChoose BackButton Function
            case UIState.CharacterRareChoose:
                for (int i = 0; i < _rareCharacterChooseManager._tweenPosition.Length; i++)
                {
                    _rareCharacterChooseManager._tweenPosition[i].enabled = true;
                    _rareCharacterChooseManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;

            //Depository BackButton Function
            case UIState.Depository:
                for (int i = 0; i < _depositoryManager._tweenPosition.Length; i++)
                {
                    _depositoryManager._tweenPosition[i].enabled = true;
                    _depositoryManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;

            //Item BackButton Function
            case UIState.Item:
                for (int i = 0; i < _itemManager._tweenPosition.Length; i++)
                {
                    _itemManager._tweenPosition[i].enabled = true;
                    _itemManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;

            //GameMap BackButton Function
            case UIState.GameMap:
                // The map closes its open stage first, then slides out like the other panels.
                _planetManager.StageClose();
                for (int i = 0; i < _planetManager._tweenPosition.Length; i++)
                {
                    _planetManager._tweenPosition[i].enabled = true;
                    _planetManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;
            //Gem BackButton Function
            case UIState.Gem:
                for (int i = 0; i < _gemManager._tweenPosition.Length; i++)
                {
                    _gemManager._tweenPosition[i].enabled = true;
                    _gemManager._tweenPosition[i].PlayReverse();
                }
                StartCoroutine(WaitPowerUp());
                break;
            //RocketInfomation BackButton Function
            case UIState.RocketInfo:

                StartCoroutine(WaitPowerUp());
                break;
        }
    }

    /// <summary>
    /// The main panel is activated at once, while the closing panel is still sliding. After half a
    /// second, the hidden buttons and top-bar colliders are restored.
    /// </summary>
    IEnumerator WaitPowerUp()
    {
        BackButtonDisable();
        _mainPanelManager.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        _rocketButton.gameObject.SetActive(true);
        _mainPanelManager.GameStartActiveButton();
        _settingButton.gameObject.SetActive(true);
        TopCollider(true);
        // _uiState is read after the wait. If the state changes during that half second, a
        // different panel is deactivated.
        if (_uiState == UIState.PowerUp)
        {
            _powerUpManager.gameObject.SetActive(false);
            _powerUpManager.transform.FindChild("TopAnchor/Panel/CommonButton").gameObject.SetActive(false);
            _powerUpManager.transform.FindChild("TopAnchor/Panel/RareButton").gameObject.SetActive(false);
            _powerUpManager.transform.FindChild("TopAnchor/Panel/LegendButton").gameObject.SetActive(false);
        }
        else if (_uiState == UIState.CharacterBatch)
        {
            _characterBatchManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.CharacterCommonChoose)
        {
            _commonCharacterChooseManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.CharacterRareChoose)
        {
            _rareCharacterChooseManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.Depository)
        {
            _depositoryManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.Item)
        {
            _itemManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.GameMap)
        {
            _planetManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.Gem)
        {
            _gemManager.gameObject.SetActive(false);
        }
        else if (_uiState == UIState.RocketInfo)
        {
            _rocketInfo.gameObject.SetActive(false);
            _rocketButton.gameObject.SetActive(true);
        }
        // The reset to Main comes last so the branches above still see the state being closed.
        _uiState = UIState.Main;
        NameChange();
    }

    //Instant Ready Rocket Item
    public void InstantRocketItem(int item)
    {
        RocketInfo();
        _rocketInfo._newItem.gameObject.SetActive(true);
        _rocketInfo._itemLevelup = true;
        _rocketInfo._item = item;
        _rocketInfo.transform.FindChild("BottomAnchor/Panel/NewCard/Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[item];
        _rocketInfo.transform.FindChild("BottomAnchor/Panel/CancelButton").GetComponent<UIButton>().onClick.Clear();
        _rocketInfo.transform.FindChild("BottomAnchor/Panel/CancelButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(_rocketInfo.ItemLevelUpCancel));
        _rocketInfo.transform.FindChild("BottomAnchor/Panel/ConfirmButton").GetComponent<UIButton>().onClick.Clear();
        _rocketInfo.transform.FindChild("BottomAnchor/Panel/ConfirmButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(_rocketInfo.ItemLevelUp));
        if (_commonCharacterChooseManager.gameObject.activeSelf)
        {
            for (int i = 0; i < _commonCharacterChooseManager._tweenPosition.Length; i++)
            {
                _commonCharacterChooseManager._tweenPosition[i].enabled = true;
                _commonCharacterChooseManager._tweenPosition[i].PlayReverse();
            }
        }
        else if (_depositoryManager.gameObject.activeSelf)
        {
            for (int i = 0; i < _depositoryManager._tweenPosition.Length; i++)
            {
                _depositoryManager._tweenPosition[i].enabled = true;
                _depositoryManager._tweenPosition[i].PlayReverse();
            }
        }
        StartCoroutine(WaitRocketUp());
    }

    /// <summary>
    /// Activates the main panel, then deactivates it half a second later with the start, settings
    /// and rocket buttons hidden. Rocket info therefore stands alone. The panel that was open is
    /// chosen by its activeSelf, not by _uiState, which RocketInfo has already set to RocketInfo.
    /// </summary>
    IEnumerator WaitRocketUp()
    {
        BackButtonDisable();
        _mainPanelManager.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        _mainPanelManager.gameObject.SetActive(false);
        _mainPanelManager.GameStartHideButton();
        _settingButton.gameObject.SetActive(false);
        _rocketButton.gameObject.SetActive(false);
        TopCollider(false);
        if (_commonCharacterChooseManager.gameObject.activeSelf)
        {
            _commonCharacterChooseManager.gameObject.SetActive(false);
        }
        else if (_depositoryManager.gameObject.activeSelf)
        {
            _depositoryManager.gameObject.SetActive(false);
        }
        // The header is refreshed here because _uiState already reads RocketInfo.
        NameChange();
    }

    //Coin Plus Button Function
    public void CoinButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _itemManager.ItemButton();
        _itemManager._couponPosition = false;
        _itemManager.CoinDesc();
        _rocketButton.gameObject.SetActive(false);
        _settingButton.gameObject.SetActive(false);
    }

    //Coupon Plus Button Function
    public void CouponButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _itemManager.ItemButton();
        _itemManager._couponPosition = true;
        _itemManager.CouponDesc();
        _rocketButton.gameObject.SetActive(false);
        _settingButton.gameObject.SetActive(false);
    }

    //Gem Plus Button Function
    public void GemButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _gemManager.GemButton();
        _rocketButton.gameObject.SetActive(false);
        _settingButton.gameObject.SetActive(false);
    }

    //Open ChooseSet
    public void ChooseSetButton()
    {
        _chooseSet.SetActive(true);
    }

    //Close ChooseSet
    public void ChooseExitButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _chooseSet.SetActive(false);
    }

    //Click Setting Button
    public void SettingButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _settingManager.gameObject.SetActive(true);
    }

    //Common Character Choose Button
    public void CommonCharacterChooseButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _chooseSet.SetActive(false);
        _commonCharacterChooseManager.gameObject.SetActive(true);
        _commonCharacterChooseManager.CommonCharacterChooseButton();
        _rocketButton.gameObject.SetActive(false);
        _settingButton.gameObject.SetActive(false);
    }

    //Rare Character Choose Button
    public void RareCharacterChooseButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");//Character Batch Button Play Sound
        _chooseSet.SetActive(false);
        _rareCharacterChooseManager.gameObject.SetActive(true);
        _rareCharacterChooseManager.RareCharacterChooseButton();
        _rocketButton.gameObject.SetActive(false);
        _settingButton.gameObject.SetActive(false);
    }

    //Instant Use Power Up Event between Character Choose
    public void WaitChooseRun()
    {
        // Together with WaitChoose, this takes about two seconds: one second here, then one more
        // in WaitChooseState, which InstantUsePowerUpCancel schedules.
        StartCoroutine(WaitChoose());
    }

    IEnumerator WaitChoose()
    {
        yield return new WaitForSeconds(1.0f);
        // For Common and Rare, the power-up panel is closed and that chooser's selection tweens
        // are played backward. Depository only closes the power-up panel. Any other kind does
        // nothing.
        if (_instantKind == "Common")
        {
            InstantUsePowerUpCancel();
            for (int i = 0; i < _commonCharacterChooseManager._tweenChoose.Length; i++)
            {
                _commonCharacterChooseManager._tweenChoose[i].PlayReverse();
            }
        }
        else if (_instantKind == "Rare")
        {
            InstantUsePowerUpCancel();
            for (int i = 0; i < _rareCharacterChooseManager._tweenChoose.Length; i++)
            {
                _rareCharacterChooseManager._tweenChoose[i].PlayReverse();
            }
        }
        else if (_instantKind == "Depository")
        {
            InstantUsePowerUpCancel();
        }
    }

    public void RocketInfoLevelUp()
    {
        StartCoroutine(WaitLevelUp());
    }

    //Instant Use LevelUp Character
    IEnumerator WaitLevelUp()
    {
        yield return new WaitForSeconds(0.5f);
        _rocketInfo.gameObject.SetActive(false);
        _mainPanelManager.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (_rocketInfo._kind == "Choose")
        {
            CommonCharacterChooseButton();
            _uiState = UIState.CharacterCommonChoose;
        }
        else if (_rocketInfo._kind == "Depository")
        {
            _mainPanelManager.DepositoryButton();
            _uiState = UIState.Depository;
        }
        NameChange();
    }
}
