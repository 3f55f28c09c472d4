/*
 * Builds and maintains a character placement screen with two rows of drop slots and three grids of
 * owned characters (common, rare, legend). OnEnable first restores placed characters from
 * VerifyManager's take lists onto the slot surfaces. It then fills each grid with one item per
 * character whose level is above zero, and locks items already marked in use. WaitGrid then
 * enables grid layout, reveals the tier toggles and rewires their handlers in timed steps. Each
 * frame, Update opens the second row only while all five first-row slots hold an object, and
 * BatchDestroy clears both rows, their saved PlayerPrefs keys and every in-use flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CharacterBatchManager : MonoBehaviour
{
    /// <summary>
    /// Item prefabs spawned once per owned character into the matching tier grid in OnEnable.
    /// </summary>
    public GameObject _commonItem;
    public GameObject _rareItem;
    public GameObject _legendItem;
    /// <summary>
    /// Grid transforms looked up by path in OnEnable; WaitGrid turns on their UIGrid components
    /// after the items exist.
    /// </summary>
    Transform _commonPowerGrid;
    Transform _rarePowerGrid;
    Transform _legendPowerGrid;

    /// <summary>
    /// Indexed by character index, matching VerifyManager's tier arrays; entries for characters
    /// with level 0 stay null, so every loop over these checks the VerifyManager level before
    /// touching an entry.
    /// </summary>
    public CharacterBatchItem[] _commonCharacter;
    public CharacterBatchItem[] _rareCharacter;
    public CharacterBatchItem[] _legendCharacter;

    /// <summary>
    /// Spawned grid objects with the same indexing as the item arrays; OnDisable destroys them so
    /// the next OnEnable rebuilds from scratch.
    /// </summary>
    GameObject[] _commonObject;
    GameObject[] _rareObject;
    GameObject[] _legendObject;

    public UIButton _destroyButton;
    /// <summary>
    /// Object placed on each first-row slot, indexed by the surface's _id; null marks an empty
    /// slot. Update reads indices 0 to 4, so the list needs at least five entries.
    /// </summary>
    public List<GameObject> _takeUnitObject;
    /// <summary>
    /// Second-row counterpart of _takeUnitObject, indexed by the second-row surface's _id.
    /// </summary>
    public List<GameObject> _takeUnitObject2;
    /// <summary>
    /// Prefabs spawned onto drop surfaces when OnEnable restores saved placements, chosen by the
    /// entry's class string.
    /// </summary>
    public GameObject commonPrefab;
    public GameObject rarePrefab;
    public GameObject legendPrefab;

    /// <summary>
    /// Both rows are indexed with the same i as VerifyManager's take lists in OnEnable and
    /// BatchDestroy, so those lists must not be longer than these arrays.
    /// </summary>
    public DragDropCharacterSurface[] _dragDropCharacterSurface = new DragDropCharacterSurface[5];
    public DragDropCharacterSurface[] _dragDropCharacterSurface2 = new DragDropCharacterSurface[5];

    public MainPanelManager _mainPanelManager;
    /// <summary>
    /// Tweens played forward by CharacterBatchButton when the screen opens.
    /// </summary>
    public TweenPosition[] _tweenPosition;

    /// <summary>
    /// Set in Awake; other scripts reach this screen through it.
    /// </summary>
    public static CharacterBatchManager Instance;
    /// <summary>
    /// While true, Update rewrites the three scroll panel alphas every frame; WaitGrid raises it
    /// during setup and WaitLerp2 raises it for half a second after a toggle click.
    /// </summary>
    bool _check;
    /// <summary>
    /// Tier toggles, looked up by path on each OnEnable before the grid-building code hides or
    /// labels them.
    /// </summary>
    UIToggle _commonTogle;
    UIToggle _rareTogle;
    UIToggle _legendTogle;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Runs once: wires the reset button to BatchDestroy and sets every slot label in both rows to
    /// localized string 106. The loop bound is the first array's length, so the second array must
    /// be at least as long.
    /// </summary>
    void Start()
    {
        _destroyButton = transform.FindChild("CenterAnchor/Panel/ResetButton").GetComponent<UIButton>();
        _destroyButton.onClick.Add(new EventDelegate(BatchDestroy));

        for (int i = 0; i < _dragDropCharacterSurface.Length; i++)
        {
            _dragDropCharacterSurface[i].transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(106);
            _dragDropCharacterSurface2[i].transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(106);
        }
    }

    /// <summary>
    /// Last spawned slot object, shared across loop iterations; only the classes Common, Rare and
    /// Legend spawn a new one.
    /// </summary>
    GameObject child;
    /// <summary>
    /// Runs on every activation, including the SetActive(true) call in CharacterBatchButton. It
    /// restores both rows, builds the three grids, then starts WaitGrid, which depends on the grids
    /// and toggles set up here.
    /// </summary>
    void OnEnable()
    {
        _commonTogle = transform.FindChild("BottomAnchor/Panel/CommonButton").GetComponent<UIToggle>();
        _rareTogle = transform.FindChild("BottomAnchor/Panel/RareButton").GetComponent<UIToggle>();
        _legendTogle = transform.FindChild("BottomAnchor/Panel/LegendButton").GetComponent<UIToggle>();

        // Each non-empty take entry spawns its tier prefab under the surface at the same index i.
        // The surface is marked occupied, and the character id and kind are stored on it. The
        // child is then registered in _takeUnitObject at the surface's own _id rather than at i.
        for (int i = 0; i < VerifyManager.Instance._takeCharacter.Count; i++)
        {
            if (VerifyManager.Instance._takeCharacter[i]._class != string.Empty)
            {
                DragDropCharacterSurface _surface = _dragDropCharacterSurface[i];
                if (VerifyManager.Instance._takeCharacter[i]._class == "Common")
                {
                    child = NGUITools.AddChild(_surface.gameObject, commonPrefab);
                }
                else if (VerifyManager.Instance._takeCharacter[i]._class == "Rare")
                {
                    child = NGUITools.AddChild(_surface.gameObject, rarePrefab);
                }
                else if (VerifyManager.Instance._takeCharacter[i]._class == "Legend")
                {
                    child = NGUITools.AddChild(_surface.gameObject, legendPrefab);
                }
                // The child copies the surface's scale and sits at a fixed local offset. Its
                // sprite depth goes up by one so NGUI draws it above the surface sprite.
                child.transform.localScale = _surface.transform.localScale;
                child.transform.localPosition = new Vector3(-3.56f, -5.5f, 0f);
                child.GetComponent<UISprite>().depth++;
                _surface.onCheck = true;
                _surface._inId = VerifyManager.Instance._takeCharacter[i]._id;
                _surface._obj = child;
                _takeUnitObject[_surface._id] = child;
                if (VerifyManager.Instance._takeCharacter[i]._class == "Common")
                {
                    _surface._characterKind = CharacterKind.Common;
                    // Texture arrays are 0-based while the data table map is keyed from 1. For
                    // example, id 0 reads texture 0 and the cost from table row 1.
                    child.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[VerifyManager.Instance._takeCharacter[i]._id];
                    child.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[VerifyManager.Instance._takeCharacter[i]._id + 1].CommonCoast.ToString();
                }
                else if (VerifyManager.Instance._takeCharacter[i]._class == "Rare")
                {
                    _surface._characterKind = CharacterKind.Rare;
                    child.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._rareCharacters[VerifyManager.Instance._takeCharacter[i]._id];
                    child.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[VerifyManager.Instance._takeCharacter[i]._id + 1].RareCoast.ToString();
                }
                else if (VerifyManager.Instance._takeCharacter[i]._class == "Legend")
                {
                    _surface._characterKind = CharacterKind.Legend;
                    child.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._legendCharacters[VerifyManager.Instance._takeCharacter[i]._id];
                    child.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[VerifyManager.Instance._takeCharacter[i]._id + 1].LegendCoast.ToString();
                }
            }
        }

        // Same restore for the second row, writing the spawned child into _takeUnitObject2
        // instead.
        for (int i = 0; i < VerifyManager.Instance._takeCharacter2.Count; i++)
        {
            if (VerifyManager.Instance._takeCharacter2[i]._class != string.Empty)
            {
                DragDropCharacterSurface _surface = _dragDropCharacterSurface2[i];
                if (VerifyManager.Instance._takeCharacter2[i]._class == "Common")
                {
                    child = NGUITools.AddChild(_surface.gameObject, commonPrefab);
                }
                else if (VerifyManager.Instance._takeCharacter2[i]._class == "Rare")
                {
                    child = NGUITools.AddChild(_surface.gameObject, rarePrefab);
                }
                else if (VerifyManager.Instance._takeCharacter2[i]._class == "Legend")
                {
                    child = NGUITools.AddChild(_surface.gameObject, legendPrefab);
                }
                child.transform.localScale = _surface.transform.localScale;
                child.transform.localPosition = new Vector3(-3.56f, -5.5f, 0f);
                child.GetComponent<UISprite>().depth++;
                _surface.onCheck = true;
                _surface._inId = VerifyManager.Instance._takeCharacter2[i]._id;
                _surface._obj = child;
                _takeUnitObject2[_surface._id] = child;
                if (VerifyManager.Instance._takeCharacter2[i]._class == "Common")
                {
                    _surface._characterKind = CharacterKind.Common;
                    child.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[VerifyManager.Instance._takeCharacter2[i]._id];
                    child.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[VerifyManager.Instance._takeCharacter2[i]._id + 1].CommonCoast.ToString();
                }
                else if (VerifyManager.Instance._takeCharacter2[i]._class == "Rare")
                {
                    _surface._characterKind = CharacterKind.Rare;
                    child.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._rareCharacters[VerifyManager.Instance._takeCharacter2[i]._id];
                    child.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[VerifyManager.Instance._takeCharacter2[i]._id + 1].RareCoast.ToString();
                }
                else if (VerifyManager.Instance._takeCharacter2[i]._class == "Legend")
                {
                    _surface._characterKind = CharacterKind.Legend;
                    child.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._legendCharacters[VerifyManager.Instance._takeCharacter2[i]._id];
                    child.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[VerifyManager.Instance._takeCharacter2[i]._id + 1].LegendCoast.ToString();
                }
            }
        }

        // Grid parents for each tier's items, found by fixed hierarchy paths.
        _commonPowerGrid = transform.FindChild("CenterAnchor/CommonContainer/CommonScrollView/UIGrid");
        _rarePowerGrid = transform.FindChild("CenterAnchor/RareContainer/RareScrollView/UIGrid");
        _legendPowerGrid = transform.FindChild("CenterAnchor/LegendContainer/LegendScrollView/UIGrid");

        // Arrays are sized to VerifyManager's tier arrays so index i always refers to character i.
        // Only characters with level above zero get an object, so the other slots stay null.
        _commonCharacter = new CharacterBatchItem[VerifyManager.Instance._commonCharacter.Length];
        _commonObject = new GameObject[VerifyManager.Instance._commonCharacter.Length];
        for (int i = 0; i < _commonCharacter.Length; i++)
        {
            if (VerifyManager.Instance._commonCharacter[i].level > 0)
            {
                _commonObject[i] = NGUITools.AddChild(_commonPowerGrid.gameObject, _commonItem);
                _commonObject[i].name = "CommonObject" + i;
                _commonCharacter[i] = _commonObject[i].GetComponent<CharacterBatchItem>();
                _commonCharacter[i]._id = i;
                // Background sprite name is the only visual tier cue set here: sky blue for
                // common, plain for rare, red for legend.
                _commonCharacter[i]._backSprite.spriteName = "ItemButtonSkyBlue";
                _commonCharacter[i]._characterTexture.mainTexture = CharacterTexture.Instance._commonCharacters[i];
                _commonCharacter[i]._nameLabel.text = Language.Instance.CommonCharacters(i + 1);
                _commonCharacter[i]._pointNameLabel.text = Language.Instance.StringLocal(18);
                // Level 10 shows string 11 in place of the number; any other level shows the
                // number. For example, level 3 gives string 96 followed by " 3".
                if (VerifyManager.Instance._commonCharacter[i].level == 10)
                {
                    _commonCharacter[i]._levelLabel.text = Language.Instance.StringLocal(96) + " " + Language.Instance.StringLocal(11);
                }
                else
                {
                    _commonCharacter[i]._levelLabel.text = Language.Instance.StringLocal(96) + " " + VerifyManager.Instance._commonCharacter[i].level;
                }
                // Cost comes from table row i + 1 with N0 group separators. For example, 1500
                // renders as "1,500" under an en-US culture.
                _commonCharacter[i]._pointLabel.text = TBL.DataTable.Characters.map[i + 1].CommonCoast.ToString("N0");
                // Characters already in use get their drag component disabled and show the use
                // label; BatchDestroy undoes all four steps.
                if (VerifyManager.Instance._commonCharacter[i].use == true)
                {
                    _commonCharacter[i]._useCheck = true;
                    _commonCharacter[i].GetComponent<DragDropCharacterBatch>().enabled = false;
                    _commonCharacter[i]._useLabel.text = Language.Instance.StringLocal(40);
                    _commonCharacter[i]._useLabel.gameObject.SetActive(true);
                }
            }
        }

        // A non-empty rare array hides the rare toggle here. WaitGrid shows it again only if some
        // rare character has a level above zero; the common toggle is never hidden in this method.
        if (VerifyManager.Instance._rareCharacter.Length > 0)
        {
            _rareTogle.gameObject.SetActive(false);
        }

        _rareCharacter = new CharacterBatchItem[VerifyManager.Instance._rareCharacter.Length];
        _rareObject = new GameObject[VerifyManager.Instance._rareCharacter.Length];
        for (int i = 0; i < _rareCharacter.Length; i++)
        {
            if (VerifyManager.Instance._rareCharacter[i].level > 0)
            {
                _rareObject[i] = NGUITools.AddChild(_rarePowerGrid.gameObject, _rareItem);
                _rareObject[i].name = "RareObject" + i;
                _rareCharacter[i] = _rareObject[i].GetComponent<CharacterBatchItem>();
                _rareCharacter[i]._id = i;
                _rareCharacter[i]._backSprite.spriteName = "ItemButton";
                _rareCharacter[i]._characterTexture.mainTexture = CharacterTexture.Instance._rareCharacters[i];
                _rareCharacter[i]._nameLabel.text = Language.Instance.RareCharacters(i + 1);
                _rareCharacter[i]._pointNameLabel.text = Language.Instance.StringLocal(18);
                if (VerifyManager.Instance._rareCharacter[i].level == 10)
                {
                    _rareCharacter[i]._levelLabel.text = Language.Instance.StringLocal(96) + " " + Language.Instance.StringLocal(11);
                }
                else
                {
                    _rareCharacter[i]._levelLabel.text = Language.Instance.StringLocal(96) + " " + VerifyManager.Instance._rareCharacter[i].level;
                }
                _rareCharacter[i]._pointLabel.text = TBL.DataTable.Characters.map[i + 1].RareCoast.ToString("N0");
                if (VerifyManager.Instance._rareCharacter[i].use == true)
                {
                    _rareCharacter[i]._useCheck = true;
                    _rareCharacter[i].GetComponent<DragDropCharacterBatch>().enabled = false;
                    _rareCharacter[i]._useLabel.text = Language.Instance.StringLocal(40);
                    _rareCharacter[i]._useLabel.gameObject.SetActive(true);
                }
            }
        }

        // Same hide step for the legend toggle, shown again later by WaitGrid under the same level
        // rule.
        if (VerifyManager.Instance._legendCharacter.Length > 0)
        {
            _legendTogle.gameObject.SetActive(false);
        }

        _legendCharacter = new CharacterBatchItem[VerifyManager.Instance._legendCharacter.Length];
        _legendObject = new GameObject[VerifyManager.Instance._legendCharacter.Length];
        for (int i = 0; i < _legendCharacter.Length; i++)
        {
            if (VerifyManager.Instance._legendCharacter[i].level > 0)
            {
                _legendObject[i] = NGUITools.AddChild(_legendPowerGrid.gameObject, _legendItem);
                _legendObject[i].name = "LegendObject" + i;
                _legendCharacter[i] = _legendObject[i].GetComponent<CharacterBatchItem>();
                _legendCharacter[i]._id = i;
                _legendCharacter[i]._backSprite.spriteName = "ItemButtonRed";
                _legendCharacter[i]._characterTexture.mainTexture = CharacterTexture.Instance._legendCharacters[i];
                _legendCharacter[i]._nameLabel.text = Language.Instance.LegendCharacters(i + 1);
                _legendCharacter[i]._pointNameLabel.text = Language.Instance.StringLocal(18);
                if (VerifyManager.Instance._legendCharacter[i].level == 10)
                {
                    _legendCharacter[i]._levelLabel.text = Language.Instance.StringLocal(96) + " " + Language.Instance.StringLocal(11);
                }
                else
                {
                    _legendCharacter[i]._levelLabel.text = Language.Instance.StringLocal(96) + " " + VerifyManager.Instance._legendCharacter[i].level;
                }
                _legendCharacter[i]._pointLabel.text = TBL.DataTable.Characters.map[i + 1].LegendCoast.ToString("N0");
                if (VerifyManager.Instance._legendCharacter[i].use == true)
                {
                    _legendCharacter[i]._useCheck = true;
                    _legendCharacter[i].GetComponent<DragDropCharacterBatch>().enabled = false;
                    _legendCharacter[i]._useLabel.text = Language.Instance.StringLocal(40);
                    _legendCharacter[i]._useLabel.gameObject.SetActive(true);
                }
            }
        }

        // The staged reveal runs as a coroutine so the grids are laid out after all children have
        // been added.
        StartCoroutine(WaitGrid());
    }

    /// <summary>
    /// Lerp clamps its factor at 1, so the alpha always lands between 0.999 and 1. For example, at
    /// 60 fps the factor is about 0.83, which gives roughly 0.99983. This write happens only while
    /// _check is true.
    /// </summary>
    void Update()
    {
        if (_check == true)
        {
            transform.FindChild("CenterAnchor/CommonContainer/CommonScrollView").GetComponent<UIPanel>().alpha = Mathf.Lerp(0.999f, 1f, Time.deltaTime * 50f);
            transform.FindChild("CenterAnchor/RareContainer/RareScrollView").GetComponent<UIPanel>().alpha = Mathf.Lerp(0.999f, 1f, Time.deltaTime * 50f);
            transform.FindChild("CenterAnchor/LegendContainer/LegendScrollView").GetComponent<UIPanel>().alpha = Mathf.Lerp(0.999f, 1f, Time.deltaTime * 50f);
        }

        // The second row accepts drops only when all five first-row slots hold an object;
        // otherwise its colliders are off and its sprites turn gray. This is checked every frame,
        // and a destroyed Unity object compares equal to null, so the row updates the frame after
        // any change.
        if (_takeUnitObject[0] == null || _takeUnitObject[1] == null || _takeUnitObject[2] == null || _takeUnitObject[3] == null || _takeUnitObject[4] == null)
        {
            _dragDropCharacterSurface2[0].GetComponent<BoxCollider>().enabled = false;
            _dragDropCharacterSurface2[1].GetComponent<BoxCollider>().enabled = false;
            _dragDropCharacterSurface2[2].GetComponent<BoxCollider>().enabled = false;
            _dragDropCharacterSurface2[3].GetComponent<BoxCollider>().enabled = false;
            _dragDropCharacterSurface2[4].GetComponent<BoxCollider>().enabled = false;
            _dragDropCharacterSurface2[0].GetComponent<UISprite>().color = Color.gray;
            _dragDropCharacterSurface2[1].GetComponent<UISprite>().color = Color.gray;
            _dragDropCharacterSurface2[2].GetComponent<UISprite>().color = Color.gray;
            _dragDropCharacterSurface2[3].GetComponent<UISprite>().color = Color.gray;
            _dragDropCharacterSurface2[4].GetComponent<UISprite>().color = Color.gray;
        }
        else
        {
            _dragDropCharacterSurface2[0].GetComponent<BoxCollider>().enabled = true;
            _dragDropCharacterSurface2[1].GetComponent<BoxCollider>().enabled = true;
            _dragDropCharacterSurface2[2].GetComponent<BoxCollider>().enabled = true;
            _dragDropCharacterSurface2[3].GetComponent<BoxCollider>().enabled = true;
            _dragDropCharacterSurface2[4].GetComponent<BoxCollider>().enabled = true;
            _dragDropCharacterSurface2[0].GetComponent<UISprite>().color = Color.white;
            _dragDropCharacterSurface2[1].GetComponent<UISprite>().color = Color.white;
            _dragDropCharacterSurface2[2].GetComponent<UISprite>().color = Color.white;
            _dragDropCharacterSurface2[3].GetComponent<UISprite>().color = Color.white;
            _dragDropCharacterSurface2[4].GetComponent<UISprite>().color = Color.white;
        }
    }

    /// <summary>
    /// Runs in 0.1 second steps. It enables the grid layouts, shows each tier toggle that has an
    /// owned character, then sets the toggle labels and handlers. _check stays true from the first
    /// step to the end, about 0.4 seconds.
    /// </summary>
    IEnumerator WaitGrid()
    {
        yield return new WaitForSeconds(0.1f);
        _check = true;
        _commonPowerGrid.GetComponent<UIGrid>().enabled = true;
        _rarePowerGrid.GetComponent<UIGrid>().enabled = true;
        _legendPowerGrid.GetComponent<UIGrid>().enabled = true;
        yield return new WaitForSeconds(0.1f);

        // SetActive(true) can run several times for the same button; any single character with a
        // level above zero is enough to show it.
        for (int i = 0; i < VerifyManager.Instance._commonCharacter.Length; i++)
        {
            if (VerifyManager.Instance._commonCharacter[i].level > 0)
            {
                this.transform.FindChild("BottomAnchor/Panel/CommonButton").gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < VerifyManager.Instance._rareCharacter.Length; i++)
        {
            if (VerifyManager.Instance._rareCharacter[i].level > 0)
            {
                this.transform.FindChild("BottomAnchor/Panel/RareButton").gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < VerifyManager.Instance._legendCharacter.Length; i++)
        {
            if (VerifyManager.Instance._legendCharacter[i].level > 0)
            {
                this.transform.FindChild("BottomAnchor/Panel/LegendButton").gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(0.1f);

        _commonTogle.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(103);
        _rareTogle.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(104);
        _legendTogle.transform.FindChild("Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(105);

        // Handlers are cleared before adding because this runs on every enable; without the clear,
        // each reopen would stack another ClickSound and Toggle.
        _commonTogle.onChange.Clear();
        _rareTogle.onChange.Clear();
        _legendTogle.onChange.Clear();

        // ClickSound is added before Toggle, so the sound and the alpha window start before the
        // toggled objects switch.
        _commonTogle.onChange.Add(new EventDelegate(ClickSound));
        _rareTogle.onChange.Add(new EventDelegate(ClickSound));
        _legendTogle.onChange.Add(new EventDelegate(ClickSound));

        _commonTogle.onChange.Add(new EventDelegate(_commonTogle.GetComponent<UIToggledObjects>().Toggle));
        _rareTogle.onChange.Add(new EventDelegate(_rareTogle.GetComponent<UIToggledObjects>().Toggle));
        _legendTogle.onChange.Add(new EventDelegate(_legendTogle.GetComponent<UIToggledObjects>().Toggle));

        _check = false;
    }

    /// <summary>
    /// Destroys the grid items and the placed slot objects, and nulls both slot lists so Update
    /// sees empty slots. VerifyManager data and PlayerPrefs are left as they are, so the next
    /// OnEnable rebuilds the same placements.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < _commonObject.Length; i++)
        {
            Destroy(_commonObject[i]);
        }
        for (int i = 0; i < _rareObject.Length; i++)
        {
            Destroy(_rareObject[i]);
        }
        for (int i = 0; i < _legendObject.Length; i++)
        {
            Destroy(_legendObject[i]);
        }
        for (int i = 0; i < _takeUnitObject.Count; i++)
        {
            Destroy(_takeUnitObject[i]);
            _takeUnitObject[i] = null;
        }
        for (int i = 0; i < _takeUnitObject2.Count; i++)
        {
            Destroy(_takeUnitObject2[i]);
            _takeUnitObject2[i] = null;
        }
    }

    /// <summary>
    /// SetActive(true) runs OnEnable right away, so the grids are built before the tweens start.
    /// The object must also be active before StartCoroutine can run on it.
    /// </summary>
    public void CharacterBatchButton()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < _tweenPosition.Length; i++)
        {
            _tweenPosition[i].enabled = true;
            _tweenPosition[i].PlayForward();
        }
        StartCoroutine(WaitCharacterBatchButton());
    }

    /// <summary>
    /// Hides the main panel buttons at once. After 0.5 seconds it enables the back button, sets the
    /// UI state to CharacterBatch, updates the name and deactivates the main panel.
    /// </summary>
    IEnumerator WaitCharacterBatchButton()
    {
        _mainPanelManager.GameStartHideButton();
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.BackButtonActive();
        UIManager.Instance._uiState = UIState.CharacterBatch;
        UIManager.Instance.NameChange();
        _mainPanelManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears both rows in memory, on screen and in PlayerPrefs, then unlocks every owned grid
    /// item. The loop bounds come from the slot lists, which also index the surfaces and
    /// VerifyManager's take lists, so those must be at least as long.
    /// </summary>
    public void BatchDestroy()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        for (int i = 0; i < _takeUnitObject.Count; i++)
        {
            Destroy(_takeUnitObject[i]);
            _takeUnitObject[i] = null;
            _dragDropCharacterSurface[i].onCheck = false;
            VerifyManager.Instance._takeCharacter[i].name = string.Empty;
            VerifyManager.Instance._takeCharacter[i]._id = 0;
            VerifyManager.Instance._takeCharacter[i]._class = string.Empty;
            VerifyManager.Instance._takeCharacter[i].point = 0;
            // Keys end in the slot index: first-row slot 2 writes "TakeCharacterName2", and
            // second-row slot 2 writes "TakeCharacterName22".
            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", i), string.Empty);
            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", i), 0);
            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", i), string.Empty);
        }

        for (int i = 0; i < _takeUnitObject2.Count; i++)
        {
            Destroy(_takeUnitObject2[i]);
            _takeUnitObject2[i] = null;
            _dragDropCharacterSurface2[i].onCheck = false;
            VerifyManager.Instance._takeCharacter2[i].name = string.Empty;
            VerifyManager.Instance._takeCharacter2[i]._id = 0;
            VerifyManager.Instance._takeCharacter2[i]._class = string.Empty;
            VerifyManager.Instance._takeCharacter2[i].point = 0;
            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", i), string.Empty);
            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", i), 0);
            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", i), string.Empty);
        }

        // Clears the in-use flag both in VerifyManager and on the item, and re-enables dragging.
        // Only characters with a level above zero are touched, because only they have items.
        for (int i = 0; i < _commonCharacter.Length; i++)
        {
            if (VerifyManager.Instance._commonCharacter[i].level > 0)
            {
                VerifyManager.Instance._commonCharacter[i].use = false;
                _commonCharacter[i]._useCheck = false;
                _commonCharacter[i].GetComponent<DragDropCharacterBatch>().enabled = true;
                _commonCharacter[i]._useLabel.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < _rareCharacter.Length; i++)
        {
            if (VerifyManager.Instance._rareCharacter[i].level > 0)
            {
                VerifyManager.Instance._rareCharacter[i].use = false;
                _rareCharacter[i]._useCheck = false;
                _rareCharacter[i].GetComponent<DragDropCharacterBatch>().enabled = true;
                _rareCharacter[i]._useLabel.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < _legendCharacter.Length; i++)
        {
            if (VerifyManager.Instance._legendCharacter[i].level > 0)
            {
                VerifyManager.Instance._legendCharacter[i].use = false;
                _legendCharacter[i]._useCheck = false;
                _legendCharacter[i].GetComponent<DragDropCharacterBatch>().enabled = true;
                _legendCharacter[i]._useLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs first on every tier toggle change: plays the UI click sound and opens a half-second
    /// alpha window.
    /// </summary>
    public void ClickSound()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        StartCoroutine(WaitLerp2());
    }

    /// <summary>
    /// Keeps _check true for 0.5 seconds. With overlapping clicks, an earlier coroutine can set it
    /// false before a later window has ended.
    /// </summary>
    IEnumerator WaitLerp2()
    {
        _check = true;
        yield return new WaitForSeconds(0.5f);
        _check = false;
    }

}
