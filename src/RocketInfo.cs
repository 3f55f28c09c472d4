/*
 * Shows a rocket upgrade screen with six stats (HP level, attack, healing, addiction, point, point
 * speed). The player buys the next level of each stat with coins through a confirmation panel, and
 * can apply a stored item as a free single-level upgrade. Levels, coins and the upgrade count live
 * on VerifyManager.Instance and are written to PlayerPrefs after each change, while prices and
 * stat values come from TBL.DataTable.Rocket.map indexed by level. A level button records the
 * pending stat in _rocketUpgrade and arms _check, and then the OK button runs Levelup, which
 * charges the price for level + 1, raises the level and refreshes the screen. Reload writes the
 * numeric labels and EnableDisable then recolours or hides the buttons and puts "LV. Max" back on
 * capped stats, so that pair must run in that order. On each enable a coroutine reveals the
 * _showItem objects one by one, and on disable they are all hidden again.
 */
using UnityEngine;
using System.Collections;

public class RocketInfo : MonoBehaviour
{
    // 로켓의 정보창

    public RocketUpgrade _rocketUpgrade;

    UILabel _rocketLevel;               // 로켓의 레벨
    UILabel _rocketHPLabel;             // 로켓의 HP 라벨
    UIButton _rocketLevelupButton;      // 로켓의 레벨업 버튼
    /// <summary>
    /// _attackLevel shows the attack stat value from the table and _attackLabel shows "LV. n"; the
    /// heal and addiction pairs below are split the same way, as Reload shows.
    /// </summary>
    UILabel _attackLevel;
    UILabel _attackLabel;
    UIButton _attackLevelupButton;

    UILabel _healLevel;
    UILabel _healLabel;
    UIButton _healLevelupButton;

    UILabel _addictionLevel;
    UILabel _addictionLabel;
    UIButton _addictionLevelupButton;

    /// <summary>
    /// _pointLevelLabel shows "LV. n" and _pointDescLabel a fixed localized text; unlike the four
    /// stats above, the point rows have no table value label.
    /// </summary>
    UILabel _pointLevelLabel;
    UILabel _pointDescLabel;
    UIButton _pointLevelupButton;

    UILabel _pointSpeedLevel;
    UILabel _pointSpeedDescLabel;
    UIButton _pointSpeedLevelupButton;
    /// <summary>
    /// Confirmation panel opened by each of the six level-up handlers; its OK button runs Levelup
    /// and its NO button runs Close.
    /// </summary>
    GameObject _confirmPanel;
    UIButton _okButton;
    UIButton _noButton;
    /// <summary>
    /// Set to true by each panel opener and cleared by the first Levelup branch that applies an
    /// upgrade, so one opening of the panel charges at most once.
    /// </summary>
    bool _check;

    /// <summary>
    /// Hidden by both ItemLevelUp and ItemLevelUpCancel once the stored-item offer is answered.
    /// </summary>
    public Transform _newItem;
    /// <summary>
    /// When true, ShowDelay keeps six fixed entries of _showItem inactive; both item handlers set
    /// it back to false.
    /// </summary>
    public bool _itemLevelup;
    /// <summary>
    /// Objects revealed in order by ShowDelay on each enable and all hidden again in OnDisable.
    /// </summary>
    public GameObject[] _showItem;
    public string _kind;
    /// <summary>
    /// Storage entry that ItemLevelUp removes from VerifyManager.Instance._itemStorage and whose
    /// saveName key it deletes from PlayerPrefs.
    /// </summary>
    public VerifyManager.Storage _storage;
    /// <summary>
    /// Compared against the ItemState values to pick the stat ItemLevelUp raises, and used there as
    /// an index into the array of six current levels.
    /// </summary>
    public int _item;

    /// <summary>
    /// Caches labels and buttons by path under CenterAnchor. Every path must exist, because
    /// GetComponent is called directly on each FindChild result. This runs before OnEnable and
    /// Start, so both can use the fields.
    /// </summary>
    void Awake()
    {
        _rocketLevel = transform.FindChild("CenterAnchor/Panel/LevelLabel").GetComponent<UILabel>();
        _rocketHPLabel = transform.FindChild("CenterAnchor/Panel/LevelHPLabel").GetComponent<UILabel>();
        _rocketLevelupButton = transform.FindChild("CenterAnchor/Panel/LevelupButton").GetComponent<UIButton>();

        _attackLevel = transform.FindChild("CenterAnchor/Panel/AttackLabel").GetComponent<UILabel>();
        _attackLabel = transform.FindChild("CenterAnchor/Panel/AttackLevelLabel").GetComponent<UILabel>();
        _attackLevelupButton = transform.FindChild("CenterAnchor/Panel/AttackLevelupButton").GetComponent<UIButton>();

        _healLevel = transform.FindChild("CenterAnchor/Panel/HealLabel").GetComponent<UILabel>();
        _healLabel = transform.FindChild("CenterAnchor/Panel/HealLevelLabel").GetComponent<UILabel>();
        _healLevelupButton = transform.FindChild("CenterAnchor/Panel/HealLevelupButton").GetComponent<UIButton>();

        _addictionLevel = transform.FindChild("CenterAnchor/Panel/AddictionLabel").GetComponent<UILabel>();
        _addictionLabel = transform.FindChild("CenterAnchor/Panel/AddictionLevelLabel").GetComponent<UILabel>();
        _addictionLevelupButton = transform.FindChild("CenterAnchor/Panel/AddictionLevelupButton").GetComponent<UIButton>();

        _pointLevelLabel = transform.FindChild("CenterAnchor/Panel/PointLevelLabel").GetComponent<UILabel>();
        _pointDescLabel = transform.FindChild("CenterAnchor/Panel/PointDescLabel").GetComponent<UILabel>();
        _pointLevelupButton = transform.FindChild("CenterAnchor/Panel/PointLevelupButton").GetComponent<UIButton>();

        _pointSpeedLevel = transform.FindChild("CenterAnchor/Panel/PointSpeedLevelLabel").GetComponent<UILabel>();
        _pointSpeedDescLabel = transform.FindChild("CenterAnchor/Panel/PointSpeedDescLabel").GetComponent<UILabel>();
        _pointSpeedLevelupButton = transform.FindChild("CenterAnchor/Panel/PointSpeedLevelupButton").GetComponent<UIButton>();

        _confirmPanel = transform.FindChild("CenterAnchor/ConfirmPanel").gameObject;
        _okButton = transform.FindChild("CenterAnchor/ConfirmPanel/Buy/OKButton").GetComponent<UIButton>();
        _noButton = transform.FindChild("CenterAnchor/ConfirmPanel/Buy/NOButton").GetComponent<UIButton>();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        Reload();
        // OnEnable ran first; its "LV. Max" labels, which Reload just overwrote, are set again.
        EnableDisable();
        // Handlers are added in Start, which runs once per component, so each click fires its
        // handler once; adding them on every enable would stack duplicates.
        _rocketLevelupButton.onClick.Add(new EventDelegate(RocketHPLevelUp));
        _attackLevelupButton.onClick.Add(new EventDelegate(RocketAttackLevelUp));
        _healLevelupButton.onClick.Add(new EventDelegate(RocketHealingLevelUp));
        _addictionLevelupButton.onClick.Add(new EventDelegate(RocketAddictionLevelUp));
        _pointLevelupButton.onClick.Add(new EventDelegate(PointLevelUp));
        _pointSpeedLevelupButton.onClick.Add(new EventDelegate(PointSpeedLevelUp));
        _okButton.onClick.Add(new EventDelegate(Levelup));
        _noButton.onClick.Add(new EventDelegate(Close));

        // Button captions come from localized strings 83, 101 and 102, so Language.Instance must
        // be ready by the time Start runs.
        _rocketLevelupButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(83);
        _attackLevelupButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(83);
        _healLevelupButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(83);
        _addictionLevelupButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(83);
        _pointLevelupButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(83);
        _pointSpeedLevelupButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(83);
        _okButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(101);
        _noButton.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(102);
    }

    /// <summary>
    /// 레벨 업 후 변경된 라벨 갱신
    /// </summary>
    void Reload()
    {
        // Each stat value is looked up at the current level: attack level 3 shows map[3].Attack.
        // The map must therefore hold an entry for every level a player can have, up to 20. This
        // overwrites any "LV. Max" text, which is why callers run EnableDisable afterwards.
        _rocketLevel.text = "LV. " + VerifyManager.Instance._rocketLevel;
        _rocketHPLabel.text = Language.Instance.StringLocal(51) + " : " + TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketLevel].HP;

        _attackLevel.text = Language.Instance.StringLocal(52) + " : " + TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAttackLevel].Attack;
        _attackLabel.text = "LV. " + VerifyManager.Instance._rocketAttackLevel;

        _healLevel.text = Language.Instance.StringLocal(53) + " : " + TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketHealingLevel].Healing;
        _healLabel.text = "LV. " + VerifyManager.Instance._rocketHealingLevel;

        _addictionLevel.text = Language.Instance.StringLocal(54) + " : " + TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAddictionLevel].Addiction;
        _addictionLabel.text = "LV. " + VerifyManager.Instance._rocketAddictionLevel;

        _pointLevelLabel.text = "LV. " + VerifyManager.Instance._pointLevel;
        // The point rows show only the level and a fixed localized description, with no value from
        // the table.
        _pointDescLabel.text = Language.Instance.StringLocal(74);

        _pointSpeedLevel.text = "LV. " + VerifyManager.Instance._pointSpeedLevel;
        _pointSpeedDescLabel.text = Language.Instance.StringLocal(79);
    }

    /// <summary>
    /// Coroutine started by OnEnable. It activates one _showItem entry per 0.03 s wait, so entry k
    /// appears about 0.03·k seconds after enable; with 32 entries the last one appears at about
    /// 0.93 s.
    /// </summary>
    IEnumerator ShowDelay()
    {
        int count = 0;
		while (count < _showItem.Length)
        {
            if(_itemLevelup)
            {
                // During a stored-item offer these six indices stay hidden. Indices beyond the
                // array's length are never reached, because the loop stops at _showItem.Length.
                if(count==5 || count ==11 || count ==17 || count==23|| count==27|| count==31)
                {
                    _showItem[count].SetActive(false);
                }
                else
                {
                    _showItem[count].SetActive(true);
                }
            }
            else
            {
                _showItem[count].SetActive(true);
            }            
            yield return new WaitForSeconds(0.03f);
            count++;
        }   
    }

    /// <summary>
    /// Re-evaluates all six level buttons from VerifyManager.Instance. At level 20 a button is
    /// grayed and hidden, and its row's level label is set to "LV. Max". Below 20 a button is
    /// clickable and orange only when the coins cover the next level's price. Example: HP level 4,
    /// map[5].HPPrice 1000 and 999 coins gives a disabled collider and a gray sprite; with 1000
    /// coins the button turns orange.
    /// </summary>
    void EnableDisable()
    {
        // 20 is the cap for every stat here. The else branch reads map[level + 1], so testing the
        // cap first means level 20 never looks up entry 21.
        if (VerifyManager.Instance._rocketLevel == 20)
        {
            _rocketLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            // This label is the same object cached as _rocketLevel, so a later Reload replaces
            // "LV. Max" with "LV. 20" until EnableDisable runs again.
            transform.FindChild("CenterAnchor/Panel/LevelLabel").GetComponent<UILabel>().text = "LV. Max";
            _rocketLevelupButton.gameObject.SetActive(false);
        }
        else
        {
            if (VerifyManager.Instance._coin >= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketLevel + 1].HPPrice)
            {
                // Turning the BoxCollider on or off is what allows or blocks the click; the sprite
                // name only changes the look.
                _rocketLevelupButton.GetComponent<BoxCollider>().enabled = true;
                _rocketLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            }
            else
            {
                _rocketLevelupButton.GetComponent<BoxCollider>().enabled = false;
                _rocketLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            }
        }

        if (VerifyManager.Instance._rocketAttackLevel == 20)
        {
            _attackLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            // Same object as _attackLabel, which Reload fills with "LV. n".
            transform.FindChild("CenterAnchor/Panel/AttackLevelLabel").GetComponent<UILabel>().text = "LV. Max";
            _attackLevelupButton.gameObject.SetActive(false);
        }
        else
        {
            if (VerifyManager.Instance._coin >= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAttackLevel + 1].AttackPrice)
            {
                _attackLevelupButton.GetComponent<BoxCollider>().enabled = true;
                _attackLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            }
            else
            {
                _attackLevelupButton.GetComponent<BoxCollider>().enabled = false;
                _attackLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            }
        }

        if (VerifyManager.Instance._rocketHealingLevel == 20)
        {
            _healLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            // Same object as _healLabel; the addiction, point and point speed rows below likewise
            // write into the labels Reload fills.
            transform.FindChild("CenterAnchor/Panel/HealLevelLabel").GetComponent<UILabel>().text = "LV. Max";
            _healLevelupButton.gameObject.SetActive(false);
        }
        else
        {
            if (VerifyManager.Instance._coin >= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketHealingLevel + 1].HealingPrice)
            {
                _healLevelupButton.GetComponent<BoxCollider>().enabled = true;
                _healLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            }
            else
            {
                _healLevelupButton.GetComponent<BoxCollider>().enabled = false;
                _healLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            }
        }

        if (VerifyManager.Instance._rocketAddictionLevel == 20)
        {
            _addictionLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            transform.FindChild("CenterAnchor/Panel/AddictionLevelLabel").GetComponent<UILabel>().text = "LV. Max";
            _addictionLevelupButton.gameObject.SetActive(false);
        }
        else
        {
            if (VerifyManager.Instance._coin >= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAddictionLevel + 1].AddictionPrice)
            {
                _addictionLevelupButton.GetComponent<BoxCollider>().enabled = true;
                _addictionLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            }
            else
            {
                _addictionLevelupButton.GetComponent<BoxCollider>().enabled = false;
                _addictionLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            }
        }

        if (VerifyManager.Instance._pointLevel == 20)
        {
            _pointLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            transform.FindChild("CenterAnchor/Panel/PointLevelLabel").GetComponent<UILabel>().text = "LV. Max";
            _pointLevelupButton.gameObject.SetActive(false);
        }
        else
        {
            // The point and point speed rows also take their next-level price from
            // TBL.DataTable.Rocket.map, in the PointPrice and PointSpeedPrice columns.
            if (VerifyManager.Instance._coin >= TBL.DataTable.Rocket.map[VerifyManager.Instance._pointLevel + 1].PointPrice)
            {
                _pointLevelupButton.GetComponent<BoxCollider>().enabled = true;
                _pointLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            }
            else
            {
                _pointLevelupButton.GetComponent<BoxCollider>().enabled = false;
                _pointLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            }
        }

        if (VerifyManager.Instance._pointSpeedLevel == 20)
        {
            _pointSpeedLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            transform.FindChild("CenterAnchor/Panel/PointSpeedLevelLabel").GetComponent<UILabel>().text = "LV. Max";
            _pointSpeedLevelupButton.gameObject.SetActive(false);
        }
        else
        {
            if (VerifyManager.Instance._coin >= TBL.DataTable.Rocket.map[VerifyManager.Instance._pointSpeedLevel + 1].PointSpeedPrice)
            {
                _pointSpeedLevelupButton.GetComponent<BoxCollider>().enabled = true;
                _pointSpeedLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            }
            else
            {
                _pointSpeedLevelupButton.GetComponent<BoxCollider>().enabled = false;
                _pointSpeedLevelupButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            }
        }
    }

    /// <summary>
    /// Runs on every activation, and on the first one it runs before Start. The buttons are checked
    /// against the current coin total, which may have changed while the screen was hidden, and the
    /// reveal coroutine restarts from index 0.
    /// </summary>
    void OnEnable()
    {
        EnableDisable();
        StartCoroutine(ShowDelay());
    }

    /// <summary>
    /// On disable.
    /// </summary>
    void OnDisable()
    {
               // Hides every entry, so the next ShowDelay reveals them from a hidden state instead
               // of showing them all at once.
               for (int i = 0; i < _showItem.Length; i++)
        {
            _showItem[i].SetActive(false);
        }
    }

    /// <summary>
    /// Rockets the HP level up.
    /// </summary>
    public void RocketHPLevelUp()
    {
        // Opening the panel only records the pending stat and shows the price of map[_rocketLevel
        // + 1]; nothing is charged until OK runs Levelup.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        _check = true;
        _rocketUpgrade = RocketUpgrade.HP;
        _confirmPanel.SetActive(true);
        // The picture is taken from CharacterTexture.Instance._ItemTexture at the ItemState index
        // of the chosen stat.
        _confirmPanel.transform.FindChild("ItemTexture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[(int)ItemState.Rocket];
        // "N0" formats the price with group separators and no decimals, so 12500 reads 12,500
        // under an English culture.
        _confirmPanel.transform.FindChild("Buy/DescriptLabel").GetComponent<UILabel>().text
            = string.Format(Language.Instance.StringLocal(56), TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketLevel + 1].HPPrice.ToString("N0"));
        Debug.Log("RocketHPLevelUp");
    }

    /// <summary>
    /// 로켓의 공격력 레벨 업 함수
    /// </summary>
    public void RocketAttackLevelUp()
    {
        // Same flow as RocketHPLevelUp, for attack, with the price taken from AttackPrice at the
        // next attack level.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        _check = true;
        _rocketUpgrade = RocketUpgrade.Attack;
        _confirmPanel.SetActive(true);
        _confirmPanel.transform.FindChild("ItemTexture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[(int)ItemState.Attack];
        _confirmPanel.transform.FindChild("Buy/DescriptLabel").GetComponent<UILabel>().text
            = string.Format(Language.Instance.StringLocal(56), TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAttackLevel + 1].AttackPrice.ToString("N0"));
        Debug.Log("RocketAttackLevelUp");
    }

    /// <summary>
    /// 로켓의 치료 레벨업 함수
    /// </summary>
    public void RocketHealingLevelUp()
    {
        // Same flow, for healing, with the price taken from HealingPrice at the next healing
        // level.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        _check = true;
        _rocketUpgrade = RocketUpgrade.Healing;
        _confirmPanel.SetActive(true);
        _confirmPanel.transform.FindChild("ItemTexture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[(int)ItemState.Healing];
        _confirmPanel.transform.FindChild("Buy/DescriptLabel").GetComponent<UILabel>().text
            = string.Format(Language.Instance.StringLocal(56), TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketHealingLevel + 1].HealingPrice.ToString("N0"));
        Debug.Log("RocketHealingLevelUp");
    }

    /// <summary>
    /// 로켓의 중독 레벨업 함수
    /// </summary>
    public void RocketAddictionLevelUp()
    {
        // Same flow, for addiction, with the price taken from AddictionPrice at the next addiction
        // level.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        _check = true;
        _rocketUpgrade = RocketUpgrade.Addiction;
        _confirmPanel.SetActive(true);
        _confirmPanel.transform.FindChild("ItemTexture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[(int)ItemState.Addiction];
        _confirmPanel.transform.FindChild("Buy/DescriptLabel").GetComponent<UILabel>().text
            = string.Format(Language.Instance.StringLocal(56), TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAddictionLevel + 1].AddictionPrice.ToString("N0"));
        Debug.Log("RocketAddictionLevelUp");
    }

    /// <summary>
    /// 로켓의 포인트 레벨업
    /// </summary>
    public void PointLevelUp()
    {
        // Same flow, for the point stat, with the price taken from PointPrice at the next point
        // level.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        _check = true;
        _rocketUpgrade = RocketUpgrade.Point;
        _confirmPanel.SetActive(true);
        _confirmPanel.transform.FindChild("ItemTexture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[(int)ItemState.Point];
        _confirmPanel.transform.FindChild("Buy/DescriptLabel").GetComponent<UILabel>().text
            = string.Format(Language.Instance.StringLocal(56), TBL.DataTable.Rocket.map[VerifyManager.Instance._pointLevel + 1].PointPrice.ToString("N0"));
        Debug.Log("PointLevelUp");
    }

    /// <summary>
    /// 포인트 스피드 레벨업
    /// </summary>
    public void PointSpeedLevelUp()
    {
        // Same flow, for point speed, with the price taken from PointSpeedPrice at the next point
        // speed level.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        _check = true;
        _rocketUpgrade = RocketUpgrade.PointSpeed;
        _confirmPanel.SetActive(true);
        _confirmPanel.transform.FindChild("ItemTexture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._ItemTexture[(int)ItemState.PointSpeed];
        _confirmPanel.transform.FindChild("Buy/DescriptLabel").GetComponent<UILabel>().text
            = string.Format(Language.Instance.StringLocal(56), TBL.DataTable.Rocket.map[VerifyManager.Instance._pointSpeedLevel + 1].PointSpeedPrice.ToString("N0"));
        Debug.Log("PointSpeedLevelUp");
    }

    /// <summary>
    /// 로켓 레벨업 결정 함수
    /// </summary>
    public void Levelup()
    {
        // Runs from the OK button. The sound, the saved LevelUpCount and the achievement step
        // happen before the switch on every call, and then the case for _rocketUpgrade makes the
        // purchase.
        SoundManager.Instance.PlaySound("UI/FX0178");      // 버튼 소리
        VerifyManager.Instance._levelUpCount++;
        PlayerPrefs.SetInt("LevelUpCount", VerifyManager.Instance._levelUpCount);
        GoogleConnet.Instance.LevelUp_IncrementAchievement();      // 레벨업 총 횟수 업적 증가
        switch (_rocketUpgrade)
        {            
            case RocketUpgrade.HP:
                // Each branch reads the price at level + 1 before incrementing, so the player pays
                // for the level being bought. Example: HP level 4, map[5].HPPrice 1000 and 2500
                // coins leaves 1500 coins and level 5, and both values are saved.
                if (_check)
                {
                    // Cleared before anything else, so a second OK while the panel is still open
                    // applies nothing.
                    _check = false;
                    VerifyManager.Instance._coin -= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketLevel + 1].HPPrice;
                    PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                    VerifyManager.Instance._rocketLevel++;
                    PlayerPrefs.SetInt("RocketLevel", VerifyManager.Instance._rocketLevel);
                    // Reload, then Close hides the panel, then EnableDisable runs last. That way a
                    // stat that just reached 20 gets "LV. Max" and a hidden button, and the other
                    // buttons are checked against the lower coin total.
                    Reload();
                    Close();
                    EnableDisable();
                }
                break;
            case RocketUpgrade.Attack:
                if (_check)
                {
                    _check = false;
                    VerifyManager.Instance._coin -= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAttackLevel + 1].AttackPrice;
                    PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                    VerifyManager.Instance._rocketAttackLevel++;
                    PlayerPrefs.SetInt("RocketAttackLevel", VerifyManager.Instance._rocketAttackLevel);
                    Reload();
                    Close();
                    EnableDisable();
                }
                break;
            case RocketUpgrade.Healing:
                if (_check)
                {
                    _check = false;
                    VerifyManager.Instance._coin -= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketHealingLevel + 1].HealingPrice;
                    PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                    VerifyManager.Instance._rocketHealingLevel++;
                    PlayerPrefs.SetInt("RocketHealingLevel", VerifyManager.Instance._rocketHealingLevel);
                    Reload();
                    Close();
                    EnableDisable();
                }
                break;
            case RocketUpgrade.Addiction:
                if (_check)
                {
                    _check = false;
                    VerifyManager.Instance._coin -= TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAddictionLevel + 1].AddictionPrice;
                    PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                    VerifyManager.Instance._rocketAddictionLevel++;
                    PlayerPrefs.SetInt("RocketAddictionLevel", VerifyManager.Instance._rocketAddictionLevel);
                    Reload();
                    Close();
                    EnableDisable();
                }
                break;
            case RocketUpgrade.Point:
                if (_check)
                {
                    _check = false;
                    VerifyManager.Instance._coin -= TBL.DataTable.Rocket.map[VerifyManager.Instance._pointLevel + 1].PointPrice;
                    PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                    VerifyManager.Instance._pointLevel++;
                    // The point levels are saved under RocketPointLevel and RocketPointSpeedLevel,
                    // the same keys ItemLevelUp writes for these stats.
                    PlayerPrefs.SetInt("RocketPointLevel", VerifyManager.Instance._pointLevel);
                    Reload();
                    Close();
                    EnableDisable();
                }
                break;
            case RocketUpgrade.PointSpeed:
                if (_check)
                {
                    _check = false;
                    VerifyManager.Instance._coin -= TBL.DataTable.Rocket.map[VerifyManager.Instance._pointSpeedLevel + 1].PointSpeedPrice;
                    PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
                    VerifyManager.Instance._pointSpeedLevel++;
                    PlayerPrefs.SetInt("RocketPointSpeedLevel", VerifyManager.Instance._pointSpeedLevel);
                    Reload();
                    Close();
                    EnableDisable();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 스토리지에 있는 아이템으로 로켓의 레벨업 결정
    /// </summary>
    public void ItemLevelUp()
    {
        // Applies the pending stored item. Unlike Levelup, it does not use _check, _rocketUpgrade
        // or the confirm panel.
        SoundManager.Instance.PlaySound("UI/FX0149");       // 버튼 소리
        // As Use is off at 20, a stat raised to 20 with coins while the card is shown takes no
        // item; Cancel keeps it.
        if (new int[] { VerifyManager.Instance._rocketLevel, VerifyManager.Instance._rocketAttackLevel, VerifyManager.Instance._rocketHealingLevel,
            VerifyManager.Instance._rocketAddictionLevel, VerifyManager.Instance._pointLevel, VerifyManager.Instance._pointSpeedLevel }[_item] == 20)
            return;
        // Applies a stored item for free. No coins are spent, and the upgrade count and
        // achievement are not advanced here. _item is one of the six ItemState stats, 0 to 5.
        if (_item == (int)ItemState.Rocket) // 획득한 아이템이 로켓
        {
            // Each branch saves under the same PlayerPrefs key as the matching Levelup case, so
            // bought levels and item levels are stored together.
            VerifyManager.Instance._rocketLevel++;
            PlayerPrefs.SetInt("RocketLevel", VerifyManager.Instance._rocketLevel);
        }
        else if (_item == (int)ItemState.Attack) // 공격력
        {
            VerifyManager.Instance._rocketAttackLevel++;
            PlayerPrefs.SetInt("RocketAttackLevel", VerifyManager.Instance._rocketAttackLevel);
        }
        else if (_item == (int)ItemState.Healing) // 치료
        {
            VerifyManager.Instance._rocketHealingLevel++;
            PlayerPrefs.SetInt("RocketHealingLevel", VerifyManager.Instance._rocketHealingLevel);
        }
        else if (_item == (int)ItemState.Addiction) // 중독
        {
            VerifyManager.Instance._rocketAddictionLevel++;
            PlayerPrefs.SetInt("RocketAddictionLevel", VerifyManager.Instance._rocketAddictionLevel);
        }
        else if (_item == (int)ItemState.Point) // 포인트
        {
            VerifyManager.Instance._pointLevel++;
            PlayerPrefs.SetInt("RocketPointLevel", VerifyManager.Instance._pointLevel);
        }
        else if (_item == (int)ItemState.PointSpeed) // 포인트 스피드
        {
            VerifyManager.Instance._pointSpeedLevel++;
            PlayerPrefs.SetInt("RocketPointSpeedLevel", VerifyManager.Instance._pointSpeedLevel);
        }
        // The entry is removed from the in-memory list and from PlayerPrefs, so the item is no
        // longer stored in either place after this use.
        VerifyManager.Instance._itemStorage.Remove(_storage);
        PlayerPrefs.DeleteKey(_storage.saveName);
        // Only the labels are refreshed here; the button states stay as they were until
        // EnableDisable runs next.
        Reload();
        _itemLevelup = false;
        _newItem.gameObject.SetActive(false);
        // Both item handlers end with these same three steps, then hand control to
        // UIManager.Instance.RocketInfoLevelUp.
        UIManager.Instance.RocketInfoLevelUp();
    }

    /// <summary>
    /// 스토리지에 있는 아이템으로 업그레이드 하지 않기
    /// </summary>
    public void ItemLevelUpCancel()
    {
        // Declines the offer. No level changes, and _storage stays in the item storage and in
        // PlayerPrefs, so the item is kept.
        SoundManager.Instance.PlaySound("UI/FX0178");
        _itemLevelup = false;
        _newItem.gameObject.SetActive(false);
        UIManager.Instance.RocketInfoLevelUp();
    }

    /// <summary>
    /// 레벨업 결정창 닫기
    /// </summary>
    public void Close()
    {
        // Hides the confirm panel without clearing _check or _rocketUpgrade; the next opener sets
        // both again. Levelup also calls this, so a purchase plays FX0178 twice, once in Levelup
        // and once here.
        SoundManager.Instance.PlaySound("UI/FX0178");      // 버튼 소리
        _confirmPanel.SetActive(false);
    }
}
