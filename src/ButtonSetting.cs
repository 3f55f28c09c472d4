/*
 * Builds the in-game button bar and drives it each frame. Start creates up to five unit buttons
 * for each of two character sets read from VerifyManager, item buttons filled from the item table,
 * a point level-up button, a place button and a set-swap button. It wires each click either to a
 * handler here or to the button's own ActionProgress or ItemActionProgress, which get this object
 * as a back-reference. Update keeps the level-up button's look in step with the points held, and
 * it turns the camera root while a place request runs. ChangeButton swaps which unit set takes
 * clicks and which is drawn on top.
 */
using UnityEngine;
using System.Collections;

public class ButtonSetting : MonoBehaviour {
    public PinchZoom _pinchZoom;
    public Transform _camRoot;
    /// <summary>
    /// Start overwrites both left counts with 5, so inspector values for them are ignored, and
    /// _takeCharacter and _takeCharacter2 must each hold at least five entries. _bottomRCount is
    /// used as the inspector sets it.
    /// </summary>
    public int _bottomLCount, _bottomLCount2;
    public int _bottomRCount;
    public GameObject _pointLevelUpButton;
    public GameObject[] _bottomLButton;
    public GameObject[] _bottomLButton2;
    /// <summary>
    /// Tracks which unit set is active. Start inverts the inspector value and each ChangeButton
    /// call inverts it again; a call that leaves it false hands clicks to the second set. With the
    /// inspector value false, Start leaves it true, which matches the first set being clickable as
    /// built, so the first click swaps to the second set.
    /// </summary>
    public bool _second;
    public GameObject[] _bottomRButton;
    Transform _panelLeftPosition;
    Transform _panelLeftPosition2;
    Transform _panelRightPosition;
    Transform _panelAttackPosition;
    public UIButton _placeButton;
    UILabel _placeLabel;
    /// <summary>
    /// Euler angles the camera root turns toward while _placeCheck is set. Start fixes them at
    /// zero, so the target is the unrotated orientation.
    /// </summary>
    Vector3 _placePosition;
    UIButton _changeButton;
    /// <summary>
    /// True from the start of a PlaceAuto coroutine until its 0.75 second wait ends; Update reads
    /// it every frame.
    /// </summary>
    bool _placeCheck;
    float _attackCount;

    void Start() {
        _second = !_second;

        _bottomLCount = 5;
        _bottomLCount2 = 5;

        // Instantiated before the button loops below, which read their textures through
        // GameTexture.Instance.
        GameObject gameTexture = Util.Instance.LoadPrefabInstance("Game/GameTexture");
        gameTexture.name = "GameTexture";

        _placePosition = new Vector3(0f, 0f, 0f);

        // These paths end at the Grid children, so buttons parented to them land inside each
        // scroll view's grid, and ChangeButton's tweens move the grids themselves.
        _panelLeftPosition = transform.FindChild("BottomLeftAnchor/ButtonPanel/LeftScroll View/Grid");
        _panelLeftPosition2 = transform.FindChild("BottomLeftAnchor/ButtonPanel/LeftScroll View2/Grid");
        _panelRightPosition = transform.FindChild("BottomRightAnchor/ButtonPanel/RightScroll View/Grid");
        _panelAttackPosition = transform.FindChild("BottomRightAnchor/Panel");

        _pointLevelUpButton = Util.Instance.LoadPrefabInstance("UI/LeftLevelUpButton");
        _pointLevelUpButton.name = "LeftLevelUpButton";
        _pointLevelUpButton.transform.parent = _panelAttackPosition;
        _pointLevelUpButton.transform.localPosition = new Vector3(-80f, 213f, 0f);
        _pointLevelUpButton.transform.localScale = Vector3.one;
        // The level label shows the localized text plus the current point level. The price label
        // reads the Point table row keyed by that same level, which is the amount LevelUp charges
        // next.
        _pointLevelUpButton.transform.FindChild("LevelLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(9) + " " + UISetting.Instance.pointLevel;
        _pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().text = TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice.ToString();
        _pointLevelUpButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(LevelUp));

        _changeButton = transform.FindChild("BottomLeftAnchor/ButtonPanel/ChangeButton").GetComponent<UIButton>();
        _changeButton.onClick.Add(new EventDelegate(ChangeButton));

        _placeButton = transform.FindChild("TopRightAnchor/Panel/PlaceButton").GetComponent<UIButton>();
        _placeLabel = transform.FindChild("TopRightAnchor/Panel/PlaceButton/Label").GetComponent<UILabel>();
        _placeButton.onClick.Add(new EventDelegate(PlacePosition));
        _placeLabel.text = Language.Instance.StringLocal(17);

        // Slots whose character has zero or negative point stay null, so the array can have gaps,
        // and ChangeButton skips null entries.
        _bottomLButton = new GameObject[_bottomLCount];
        for (int i = 0; i < _bottomLCount; i++) {
            if (VerifyManager.Instance._takeCharacter[i].point > 0) {
                _bottomLButton[i] = Util.Instance.LoadPrefabInstance("UI/ActionButtonItem");
                _bottomLButton[i].name = "UnitActionButton" + i;
                _bottomLButton[i].transform.parent = _panelLeftPosition;
                _bottomLButton[i].transform.localScale = Vector3.one;

                // _remainTime starts equal to _time. The back-reference set below lets the
                // button's ActionProgress reach this component.
                _bottomLButton[i].GetComponent<ActionProgress>()._id = VerifyManager.Instance._takeCharacter[i]._id;
                _bottomLButton[i].GetComponent<ActionProgress>()._time = VerifyManager.Instance._takeCharacter[i].time;
                _bottomLButton[i].GetComponent<ActionProgress>()._remainTime = VerifyManager.Instance._takeCharacter[i].time;
                _bottomLButton[i].GetComponent<ActionProgress>()._pointLabel.text = VerifyManager.Instance._takeCharacter[i].point.ToString();
                _bottomLButton[i].GetComponent<ActionProgress>()._point = VerifyManager.Instance._takeCharacter[i].point;
                _bottomLButton[i].GetComponent<ActionProgress>()._buttonSetting = this;
                // The class string picks the kind, the texture pair indexed by the character's
                // _id, and the back sprite; any class other than these three leaves those as the
                // prefab set them.
                if (VerifyManager.Instance._takeCharacter[i]._class == "Common") {
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterKind = CharacterKind.Common;
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterTexture.mainTexture = GameTexture.Instance._commonTexture[VerifyManager.Instance._takeCharacter[i]._id];
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterGrayTexture.mainTexture = GameTexture.Instance._commonGrayTexture[VerifyManager.Instance._takeCharacter[i]._id];
                    _bottomLButton[i].transform.FindChild("BackSprite").GetComponent<UISprite>().spriteName = "ItemButtonSkyBlue";
                    _bottomLButton[i].transform.FindChild("FrontSprite").GetComponent<UISprite>().spriteName = "ItemButtonGray";
                }
                else if (VerifyManager.Instance._takeCharacter[i]._class == "Rare") {
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterKind = CharacterKind.Rare;
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterTexture.mainTexture = GameTexture.Instance._rareTexture[VerifyManager.Instance._takeCharacter[i]._id];
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterGrayTexture.mainTexture = GameTexture.Instance._rareGrayTexture[VerifyManager.Instance._takeCharacter[i]._id];
                    _bottomLButton[i].transform.FindChild("BackSprite").GetComponent<UISprite>().spriteName = "ItemButton";
                    _bottomLButton[i].transform.FindChild("FrontSprite").GetComponent<UISprite>().spriteName = "ItemButtonGray";
                }
                else if (VerifyManager.Instance._takeCharacter[i]._class == "Legend") {
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterKind = CharacterKind.Legend;
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterTexture.mainTexture = GameTexture.Instance._legendTexture[VerifyManager.Instance._takeCharacter[i]._id];
                    _bottomLButton[i].GetComponent<ActionProgress>()._characterGrayTexture.mainTexture = GameTexture.Instance._legendGrayTexture[VerifyManager.Instance._takeCharacter[i]._id];
                    _bottomLButton[i].transform.FindChild("BackSprite").GetComponent<UISprite>().spriteName = "ItemButtonRed";
                    _bottomLButton[i].transform.FindChild("FrontSprite").GetComponent<UISprite>().spriteName = "ItemButtonGray";
                }
                // Clicks go straight to this button's own ActionProgress.ActionButton, not to a
                // handler in this class.
                _bottomLButton[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(_bottomLButton[i].GetComponent<ActionProgress>().ActionButton));
            }
        }

        // Built the same way as the first set, but from _takeCharacter2 and into the second grid.
        // The names repeat the first set's, so both sets can hold a UnitActionButton0.
        _bottomLButton2 = new GameObject[_bottomLCount2];
        for (int i = 0; i < _bottomLCount2; i++) {
            if (VerifyManager.Instance._takeCharacter2[i].point > 0) {
                _bottomLButton2[i] = Util.Instance.LoadPrefabInstance("UI/ActionButtonItem");
                _bottomLButton2[i].name = "UnitActionButton" + i;
                _bottomLButton2[i].transform.parent = _panelLeftPosition2;
                _bottomLButton2[i].transform.localScale = Vector3.one;

                _bottomLButton2[i].GetComponent<ActionProgress>()._id = VerifyManager.Instance._takeCharacter2[i]._id;
                _bottomLButton2[i].GetComponent<ActionProgress>()._time = VerifyManager.Instance._takeCharacter2[i].time;
                _bottomLButton2[i].GetComponent<ActionProgress>()._remainTime = VerifyManager.Instance._takeCharacter2[i].time;
                _bottomLButton2[i].GetComponent<ActionProgress>()._pointLabel.text = VerifyManager.Instance._takeCharacter2[i].point.ToString();
                _bottomLButton2[i].GetComponent<ActionProgress>()._point = VerifyManager.Instance._takeCharacter2[i].point;
                _bottomLButton2[i].GetComponent<ActionProgress>()._buttonSetting = this;
                if (VerifyManager.Instance._takeCharacter2[i]._class == "Common") {
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterKind = CharacterKind.Common;
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterTexture.mainTexture = GameTexture.Instance._commonTexture[VerifyManager.Instance._takeCharacter2[i]._id];
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterGrayTexture.mainTexture = GameTexture.Instance._commonGrayTexture[VerifyManager.Instance._takeCharacter2[i]._id];
                    _bottomLButton2[i].transform.FindChild("BackSprite").GetComponent<UISprite>().spriteName = "ItemButtonSkyBlue";
                    _bottomLButton2[i].transform.FindChild("FrontSprite").GetComponent<UISprite>().spriteName = "ItemButtonGray";
                }
                else if (VerifyManager.Instance._takeCharacter2[i]._class == "Rare") {
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterKind = CharacterKind.Rare;
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterTexture.mainTexture = GameTexture.Instance._rareTexture[VerifyManager.Instance._takeCharacter2[i]._id];
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterGrayTexture.mainTexture = GameTexture.Instance._rareGrayTexture[VerifyManager.Instance._takeCharacter2[i]._id];
                    _bottomLButton2[i].transform.FindChild("BackSprite").GetComponent<UISprite>().spriteName = "ItemButton";
                    _bottomLButton2[i].transform.FindChild("FrontSprite").GetComponent<UISprite>().spriteName = "ItemButtonGray";
                }
                else if (VerifyManager.Instance._takeCharacter2[i]._class == "Legend") {
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterKind = CharacterKind.Legend;
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterTexture.mainTexture = GameTexture.Instance._legendTexture[VerifyManager.Instance._takeCharacter2[i]._id];
                    _bottomLButton2[i].GetComponent<ActionProgress>()._characterGrayTexture.mainTexture = GameTexture.Instance._legendGrayTexture[VerifyManager.Instance._takeCharacter2[i]._id];
                    _bottomLButton2[i].transform.FindChild("BackSprite").GetComponent<UISprite>().spriteName = "ItemButtonRed";
                    _bottomLButton2[i].transform.FindChild("FrontSprite").GetComponent<UISprite>().spriteName = "ItemButtonGray";
                }
                _bottomLButton2[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(_bottomLButton2[i].GetComponent<ActionProgress>().ActionButton));
                // Second-set colliders start off, so only the first set takes clicks until
                // ChangeButton swaps them.
                _bottomLButton2[i].GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Index 0 is skipped, so _bottomRButton[0] stays null and State never receives 0 from
        // here; IsOnDisable skips it too. The item table is keyed i + 1 while the textures use i.
        // For i = 2, the button reads Item row 3 and item texture 2, and it gets Action.Infection.
        _bottomRButton = new GameObject[_bottomRCount];
        for (int i = 0; i < _bottomRCount; i++) {
            if (i == 0)
                continue;
            _bottomRButton[i] = Util.Instance.LoadPrefabInstance("UI/ItemActionButton");
            _bottomRButton[i].name = "ItemActionButton" + i;
            _bottomRButton[i].transform.parent = _panelRightPosition;
            _bottomRButton[i].transform.localScale = Vector3.one;

            ItemActionProgress itemProgress = _bottomRButton[i].GetComponent<ItemActionProgress>();
            itemProgress._time = TBL.DataTable.Item.map[i + 1].Time;
            itemProgress._remainTime = TBL.DataTable.Item.map[i + 1].Time;
            itemProgress._characterTexture.mainTexture = GameTexture.Instance._itemTexture[i];
            itemProgress._characterGrayTexture.mainTexture = GameTexture.Instance._itemGrayTexture[i];
            itemProgress._pointLabel.text = TBL.DataTable.Item.map[i + 1].Point.ToString();
            itemProgress._point = TBL.DataTable.Item.map[i + 1].Point;
            itemProgress._buttonKind = State(i);
            itemProgress._buttonSetting = this;
            _bottomRButton[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(itemProgress.ActionButton));
        }
        // Runs last because it needs _changeButton, which is looked up above.
        SecondEnable();
    }

    /// <summary>
    /// Counts second-set slots with a positive point and shows the change button only when there is
    /// at least one. With no usable second set, the swap cannot be triggered.
    /// </summary>
    void SecondEnable() {
        int j = 0;
        for (int i = 0; i < _bottomLCount2; i++) {
            if (VerifyManager.Instance._takeCharacter2[i].point > 0)
                j++;
        }
        if (j > 0)
            _changeButton.gameObject.SetActive(true);
        else
            _changeButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps an item slot index to its action: 0 gives PositionPlace, 1 Healing, 2 Infection and 3
    /// Attack. Any other index gives Action.Max, so slots from 4 up, if _bottomRCount allows them,
    /// get Action.Max.
    /// </summary>
    Action State(int _id) {
        Action action = Action.Max;
        if (_id == 0)
            action = Action.PositionPlace;
        else if (_id == 1)
            action = Action.Healing;
        else if (_id == 2)
            action = Action.Infection;
        else if (_id == 3)
            action = Action.Attack;

        return action;
    }

    void Update() {
        // Level 9 is the cap shared with LevelUp. Once it is reached, this block stops running and
        // the button keeps whatever look the last pass gave it.
        if (UISetting.Instance.pointLevel < 9) {
            // The level-up is affordable when the price keyed by the current level is at most the
            // points held. For example, with a price of 300 and 350 points, the FrontSprite is
            // hidden, the labels turn orange (1, 0.7, 0) and the button is enabled; otherwise all
            // of this is reversed. It runs every frame, so the look follows point changes made
            // anywhere.
            if (TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice <= UISetting.Instance.pointCount) {
                _pointLevelUpButton.transform.FindChild("FrontSprite").gameObject.SetActive(false);
                _pointLevelUpButton.transform.FindChild("LevelLabel").GetComponent<UILabel>().color = new Color(1f, 0.7f, 0f);
                _pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().color = new Color(1f, 0.7f, 0f);
                _pointLevelUpButton.GetComponent<UIButton>().enabled = true;
            }
            else {
                _pointLevelUpButton.transform.FindChild("FrontSprite").gameObject.SetActive(true);
                _pointLevelUpButton.transform.FindChild("LevelLabel").GetComponent<UILabel>().color = Color.white;
                _pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().color = Color.white;
                _pointLevelUpButton.GetComponent<UIButton>().enabled = false;
            }
        }

        if (GameManager.Instance._gameState == GameState.Play) { }

        // Each frame covers the fraction Time.deltaTime * 5 of the remaining turn toward the
        // target. At 60 fps that fraction is about 0.083, so each frame closes roughly 8% of the
        // remaining angle during the 0.75 seconds that PlaceAuto holds the flag.
        if (_placeCheck)
            _camRoot.rotation = Quaternion.Lerp(_camRoot.rotation, Quaternion.Euler(_placePosition), Time.deltaTime * 5);
    }

    /// <summary>
    /// Clicks are ignored outside the Play and Ready states. Each accepted click starts its own
    /// PlaceAuto, and the first one to finish clears the shared flag.
    /// </summary>
    public void PlacePosition() {
        if (GameManager.Instance._gameState == GameState.Play || GameManager.Instance._gameState == GameState.Ready)
            StartCoroutine(PlaceAuto());
    }

    /// <summary>
    /// Lets Update rotate the camera for 0.75 seconds, then calls PlacePositionPitchYaw on the
    /// pinch-zoom component and stops the rotation.
    /// </summary>
    IEnumerator PlaceAuto() {
        _placeCheck = true;
        yield return new WaitForSeconds(0.75f);
        _pinchZoom.PlacePositionPitchYaw();
        _placeCheck = false;
    }

    /// <summary>
    /// Repeats Update's level and price checks, so a click is ignored when the level is capped or
    /// the points fall short.
    /// </summary>
    public void LevelUp() {
        if (UISetting.Instance.pointLevel < 9) {
            if (TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice <= UISetting.Instance.pointCount) {
                SoundManager.Instance.PlaySound("Game/effectNotify", 0f, Vector3.zero, false);
                // Passes the price keyed by the old level, read before the increment below. For
                // example, at level 3 the row-3 price goes to PointCount, the level becomes 4, and
                // the label then shows the row-4 price.
                UISetting.Instance.PointCount(TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice, true);
                UISetting.Instance.pointLevel++;

                _pointLevelUpButton.transform.FindChild("LevelLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(9) + " " + UISetting.Instance.pointLevel;
                // At the cap, the point label shows a localized string instead of a price, and no
                // Point row keyed 9 is read.
                if (UISetting.Instance.pointLevel == 9)
                    _pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(11);
                else
                    _pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().text = TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice.ToString();
            }
        }
    }

    /// <summary>
    /// Hides the SelectSprite on each item button. Index 0 is skipped because that slot was never
    /// created.
    /// </summary>
    public void IsOnDisable() {
        for (int i = 0; i < _bottomRCount; i++) {
            if (i == 0)
                continue;
            _bottomRButton[i].transform.FindChild("SelectSprite").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the active unit set. Colliders are turned on for the set being brought forward and off
    /// for the other, the two grids slide past each other over 0.2 seconds, and WaitPosition swaps
    /// the panel depths when the slide ends.
    /// </summary>
    public void ChangeButton() {
        _second = !_second;
        if (!_second) {
            for (int i = 0; i < _bottomLButton2.Length; i++) {
                if (_bottomLButton2[i] == null)
                    continue;
                Debug.Log(i);
                _bottomLButton2[i].GetComponent<BoxCollider>().enabled = true;
            }
            for (int i = 0; i < _bottomLButton.Length; i++) {
                if (_bottomLButton[i] == null)
                    continue;
                _bottomLButton[i].GetComponent<BoxCollider>().enabled = false;
            }

            // Depth 1 for the first scroll view and 2 for the second puts the second set on top.
            // The 0.2 second wait matches the tween duration.
            StartCoroutine(WaitPosition(1, 2));

            // The first grid slides from (-560, -320) to (-550, -330) while the second slides the
            // opposite way. Each added tween is destroyed after its 0.2 second run, so repeated
            // clicks do not leave extra components behind.
            TweenPosition tp = ((GameObject)_panelLeftPosition.gameObject).AddComponent<TweenPosition>();
            tp.from = new Vector3(-560, -320, 0);
            tp.to = new Vector3(-550, -330, 0);
            tp.duration = 0.2f;

            TweenPosition tp2 = ((GameObject)_panelLeftPosition2.gameObject).AddComponent<TweenPosition>();
            tp2.from = new Vector3(-550, -330, 0);
            tp2.to = new Vector3(-560, -320, 0);
            tp2.duration = 0.2f;

            Destroy(tp, 0.2f);
            Destroy(tp2, 0.2f);
        }
        else {
            for (int i = 0; i < _bottomLButton2.Length; i++) {
                if (_bottomLButton2[i] == null)
                    continue;
                _bottomLButton2[i].GetComponent<BoxCollider>().enabled = false;
            }
            for (int i = 0; i < _bottomLButton.Length; i++) {
                if (_bottomLButton[i] == null)
                    continue;
                _bottomLButton[i].GetComponent<BoxCollider>().enabled = true;
            }

            // Mirrors the other branch: depth 2 for the first scroll view and 1 for the second
            // puts the first set back on top.
            StartCoroutine(WaitPosition(2, 1));

            TweenPosition tp = ((GameObject)_panelLeftPosition.gameObject).AddComponent<TweenPosition>();
            tp.from = new Vector3(-550, -330, 0);
            tp.to = new Vector3(-560, -320, 0);
            tp.duration = 0.2f;

            TweenPosition tp2 = ((GameObject)_panelLeftPosition2.gameObject).AddComponent<TweenPosition>();
            tp2.from = new Vector3(-560, -320, 0);
            tp2.to = new Vector3(-550, -330, 0);
            tp2.duration = 0.2f;

            Destroy(tp, 0.2f);
            Destroy(tp2, 0.2f);
        }
    }

    /// <summary>
    /// depth is applied to the first scroll view's UIPanel and second to the second's. The panel
    /// with the higher value draws above the other.
    /// </summary>
    IEnumerator WaitPosition(int depth, int second) {
        yield return new WaitForSeconds(0.2f);

        transform.FindChild("BottomLeftAnchor/ButtonPanel/LeftScroll View").GetComponent<UIPanel>().depth = depth;
        transform.FindChild("BottomLeftAnchor/ButtonPanel/LeftScroll View2").GetComponent<UIPanel>().depth = second;
    }
}
