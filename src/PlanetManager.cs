/*
 * Runs the planet-selection map. Awake finds the child widgets, binds the buttons, and shows the
 * planet that matches the player's progress in VerifyManager. The arrow buttons animate the planet
 * picture out and back in with tweens added at runtime, step currentPlanetID down or up, and then
 * lock or unlock the enter button by comparing that index with the progress planet. Entering opens
 * the stage panel with the one stage list for currentPlanetID, and StageClose hides all the lists
 * again. Update polls the shared energy value each frame, and the recharge dialog trades gems for
 * energy by moving the energy timestamp back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds a star container and fill-star objects; nothing in this file reads them.
/// </summary>
public class Planet : MonoBehaviour
{
    public GameObject _stars;
    public GameObject[] _fillStars;
}

public class PlanetManager : MonoBehaviour
{

    /// <summary>
    /// Set in the Inspector. The map-open coroutine uses it to hide the start button and then the
    /// main panel.
    /// </summary>
    public MainPanelManager _mainPanelManager;

    /// <summary>
    /// Played forward by PlanetButton when the map opens.
    /// </summary>
    public TweenPosition[] _tweenPosition;

    private UILabel _planetNameLabel;
    private UITexture _planetSprite;

    private GameObject _lock;

    private UIButton _leftArrowButton;
    private UIButton _rightArrowButton;

    private UILabel _palanetStageLabel;
    private UIButton _planetInButton;

    private UIButton _stageListExitButton;

    private UILabel _energyLabel;
    private UIButton _energyButton;

    private GameObject _rechargeEnergy;

    private UILabel _rechargeLabel;
    private UIButton _rechargeYes;
    private UIButton _rechargeNo;

    private UILabel _needName;
    private UILabel _needConfirm;
    private GameObject _needEnergy;
    private UIButton _needButton;

    private GameObject _stagePanel;

    private PlanetStage _greenPlanetStage;
    private PlanetStage _lavaStonePlanetStage;
    private PlanetStage _poisonMushroomPlanetStage;
    private PlanetStage _mushroomGravePlanetStage;
    private PlanetStage _iceStarPlanetStage;
    private PlanetStage _conchStarPlanetStage;
    private PlanetStage _redGemPlanetStage;
    private PlanetStage _thornStarPlanetStage;
    private PlanetStage _larvaStarPlanetStage;

    /// <summary>
    /// Zero-based index of the planet on screen. It indexes _planetTexture and is passed to
    /// PlanetName as currentPlanetID + 1. Awake starts it at CurrentPlanet(), and after that only
    /// the arrow coroutines change it.
    /// </summary>
    private int currentPlanetID;

    void Awake()
    {
        // Every lookup uses a fixed child path. A missing child makes GetComponent throw on null
        // and stops the rest of Awake, including the button bindings below.
        _planetNameLabel = transform.FindChild("TopAnchor/Panel/Label").GetComponent<UILabel>();
        _planetSprite = transform.FindChild("CenterAnchor/PlanetPanel/PlanetTexture").GetComponent<UITexture>();

        _leftArrowButton = transform.FindChild("CenterAnchor/PlanetPanel/LeftArrowButton").GetComponent<UIButton>();
        _rightArrowButton = transform.FindChild("CenterAnchor/PlanetPanel/RightArrowButton").GetComponent<UIButton>();

        _palanetStageLabel = transform.FindChild("BottomAnchor/Panel/PlanetInButton/Label").GetComponent<UILabel>();
        _planetInButton = transform.FindChild("BottomAnchor/Panel/PlanetInButton").GetComponent<UIButton>();

        _stageListExitButton = transform.FindChild("CenterAnchor/StagePanel/Panel/ExitButton").GetComponent<UIButton>();

        _stagePanel = transform.FindChild("CenterAnchor/StagePanel").gameObject;

        _lock = transform.FindChild("CenterAnchor/PlanetPanel/Lock").gameObject;

        // The point label has no field and gets its text only here.
        transform.FindChild("BottomRightAnchor/Panel/EnergyPlusButton/PointLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(42);
        _energyLabel = transform.FindChild("BottomRightAnchor/Panel/EnergyPlusButton/EnergyLabel").GetComponent<UILabel>();
        _energyButton = transform.FindChild("BottomRightAnchor/Panel/EnergyPlusButton/EnergyPlusButtonSprite").GetComponent<UIButton>();

        _rechargeEnergy = transform.FindChild("CenterAnchor/EnergyPanel").gameObject;
        _rechargeLabel = transform.FindChild("CenterAnchor/EnergyPanel/Label").GetComponent<UILabel>();
        _rechargeYes = transform.FindChild("CenterAnchor/EnergyPanel/YESButton").GetComponent<UIButton>();
        _rechargeNo = transform.FindChild("CenterAnchor/EnergyPanel/NOButton").GetComponent<UIButton>();

        _needEnergy = transform.FindChild("CenterAnchor/NeedEnergyPanel").gameObject;
        _needName = transform.FindChild("CenterAnchor/NeedEnergyPanel/Label").GetComponent<UILabel>();
        _needConfirm = transform.FindChild("CenterAnchor/NeedEnergyPanel/Button/Label").GetComponent<UILabel>();
        _needButton = transform.FindChild("CenterAnchor/NeedEnergyPanel/Button").GetComponent<UIButton>();

        // The nine scroll views map to currentPlanetID 0 to 8 in PlanetInButton, and StageClose
        // hides all of them.
        _greenPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet01ItemScrollView").GetComponent<PlanetStage>();
        _lavaStonePlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet02ItemScrollView").GetComponent<PlanetStage>();
        _poisonMushroomPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet03ItemScrollView").GetComponent<PlanetStage>();
        _mushroomGravePlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet04ItemScrollView").GetComponent<PlanetStage>();
        _iceStarPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet05ItemScrollView").GetComponent<PlanetStage>();
        _conchStarPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet06ItemScrollView").GetComponent<PlanetStage>();
        _redGemPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet07ItemScrollView").GetComponent<PlanetStage>();
        _thornStarPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet08ItemScrollView").GetComponent<PlanetStage>();
        _larvaStarPlanetStage = transform.FindChild("CenterAnchor/StagePanel/Planet09ItemScrollView").GetComponent<PlanetStage>();

        // The lock starts hidden because the first planet shown is the progress planet itself, so
        // it is never above CurrentPlanet().
        _lock.SetActive(false);

        _leftArrowButton.onClick.Add(new EventDelegate(LeftArrowButton));
        _rightArrowButton.onClick.Add(new EventDelegate(RightArrowButton));
        _planetInButton.onClick.Add(new EventDelegate(PlanetInButton));

        // Example: progress 25 gives planet 2, so the texture comes from index 2 and the name from
        // PlanetName(3).
        currentPlanetID = CurrentPlanet();
        _planetSprite.mainTexture = CharacterTexture.Instance._planetTexture[currentPlanetID];

        _planetNameLabel.text = Language.Instance.PlanetName(currentPlanetID + 1);
        _palanetStageLabel.text = Language.Instance.StringLocal(94);

        // _rechargeYes is not bound here, because RechargeEnergy rebinds it every time the dialog
        // opens, depending on gems.
        _stageListExitButton.onClick.Add(new EventDelegate(StageListExit));
        _energyButton.onClick.Add(new EventDelegate(RechargeEnergy));
        _rechargeNo.onClick.Add(new EventDelegate(NoRechargeButton));

        _needButton.onClick.Add(new EventDelegate(ConfirmClose));
    }

    void Update()
    {
        // Exactly 200 energy disables the plus button and grays its sprite. Any other value, such
        // as 150, enables it with the normal sprite.
        if (SingletonDontDestroy<VerifyManager>.Instance._energy == 200)
        {
            _energyButton.GetComponent<UIButton>().enabled = false;
            _energyButton.GetComponent<UISprite>().spriteName = "plusButton_gray";
        }
        else
        {
            _energyButton.GetComponent<UIButton>().enabled = true;
            _energyButton.GetComponent<UISprite>().spriteName = "plusButton";
        }

        _energyLabel.text = SingletonDontDestroy<VerifyManager>.Instance._energy.ToString();

        // The recharge text is rebuilt only while the dialog is visible. With energy 150,
        // tempEnergy is 50 and both placeholders get 50, the same gem cost YesRechargeButton
        // charges.
        if (_rechargeEnergy.activeSelf == true)
        {
            int tempEnergy = 200 - SingletonDontDestroy<VerifyManager>.Instance._energy;

            _rechargeLabel.text = string.Format(Language.Instance.StringLocal(41), tempEnergy, tempEnergy);
        }
    }

    /// <summary>
    /// Hides the panel and every stage list, not only the active one. This means the next
    /// PlanetInButton starts with all lists hidden.
    /// </summary>
    public void StageClose()
    {
        _stagePanel.SetActive(false);

        _greenPlanetStage.gameObject.SetActive(false);
        _lavaStonePlanetStage.gameObject.SetActive(false);
        _poisonMushroomPlanetStage.gameObject.SetActive(false);
        _mushroomGravePlanetStage.gameObject.SetActive(false);
        _iceStarPlanetStage.gameObject.SetActive(false);
        _conchStarPlanetStage.gameObject.SetActive(false);
        _redGemPlanetStage.gameObject.SetActive(false);
        _thornStarPlanetStage.gameObject.SetActive(false);
        _larvaStarPlanetStage.gameObject.SetActive(false);
    }

    #region PlanetButton

    /// <summary>
    /// Called from MainPanelManager.GameStartButton. The object is activated before StartCoroutine
    /// because Unity cannot start a coroutine on an inactive GameObject.
    /// </summary>
    public void PlanetButton()
    {

        UIManager.Instance.TopCollider(false);
        gameObject.SetActive(true);

        for (int i = 0; i < _tweenPosition.Length; i++)
        {
            _tweenPosition[i].enabled = true;
            _tweenPosition[i].PlayForward();
        }

        StartCoroutine(WaitGameStartMapButton());
    }

    /// <summary>
    /// Hides the main panel's start button at once. After 0.5 s it shows the back button, sets
    /// UIManager's state to GameMap, refreshes the name, and hides the main panel last.
    /// </summary>
    private IEnumerator WaitGameStartMapButton()
    {
        _mainPanelManager.GameStartHideButton();

        yield return new WaitForSeconds(0.5f);

        UIManager.Instance.BackButtonActive();
        UIManager.Instance._uiState = UIState.GameMap;
        UIManager.Instance.NameChange();

        _mainPanelManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Enables only the list for currentPlanetID. Lists opened earlier are not hidden here, so
    /// StageClose must run between entries. A value outside 0 to 8 opens the stage panel with no
    /// list.
    /// </summary>
    public void PlanetInButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);

        _stagePanel.SetActive(true);

        if (currentPlanetID == 0)
        {
            _greenPlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 1)
        {
            _lavaStonePlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 2)
        {
            _poisonMushroomPlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 3)
        {
            _mushroomGravePlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 4)
        {
            _iceStarPlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 5)
        {
            _conchStarPlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 6)
        {
            _redGemPlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 7)
        {
            _thornStarPlanetStage.gameObject.SetActive(true);
        }
        else if (currentPlanetID == 8)
        {
            _larvaStarPlanetStage.gameObject.SetActive(true);
        }
    }
    #endregion PlanetButton

    public void LeftArrowButton()
    {
        // StartCoroutine runs WaitLeft up to its first wait before the sound plays, so the lock
        // and collider change in the same call.
        StartCoroutine(WaitLeft());
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
    }

    public void RightArrowButton()
    {
        StartCoroutine(WaitRight());
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
    }

    /// <summary>
    /// Slides the picture to x 500 while fading to alpha 0 over 0.3 s. It then swaps the texture
    /// and slides it in from x -500 to 0 while fading back to 1 over 0.2 s, for 0.5 s in all. The
    /// tween components are added fresh on each run and destroyed after their wait, so they don't
    /// pile up on the texture object.
    /// </summary>
    private IEnumerator WaitLeft()
    {
        _lock.SetActive(false);

        // This arrow's collider stays off for the whole animation, so repeated taps on it cannot
        // start overlapping runs.
        _leftArrowButton.GetComponent<BoxCollider>().enabled = false;

        TweenPosition tp = _planetSprite.gameObject.AddComponent<TweenPosition>();
        tp.to = new Vector3(500f, 0, 0);
        tp.duration = 0.3f;

        TweenAlpha ta = _planetSprite.gameObject.AddComponent<TweenAlpha>();
        ta.to = 0;
        ta.duration = 0.3f;

        yield return new WaitForSeconds(0.3f);

        Destroy(tp);
        Destroy(ta);

        TweenPosition tp1 = _planetSprite.gameObject.AddComponent<TweenPosition>();
        tp1.from = new Vector3(-500f, 0, 0);
        tp1.to = new Vector3(0, 0, 0);
        tp1.duration = 0.2f;

        TweenAlpha ta1 = _planetSprite.gameObject.AddComponent<TweenAlpha>();
        ta1.from = 0;
        ta1.to = 1;
        ta1.duration = 0.2f;

        // Clamped at 0: pressing left on the first planet replays the animation but keeps the same
        // planet.
        if (currentPlanetID == 0)
        {
            currentPlanetID = 0;
        }
        else
        {
            currentPlanetID = currentPlanetID - 1;
        }

        // The texture is swapped while the picture is transparent and off to the side, just before
        // the slide back in.
        _planetSprite.mainTexture = CharacterTexture.Instance._planetTexture[currentPlanetID];

        yield return new WaitForSeconds(0.2f);

        // A planet past the progress planet is shown gray with the lock, and the enter button
        // turns gray and loses its collider. Example: progress 25 gives planet 2, so planet 3 is
        // locked and planets 0 to 2 are open.
        if (CurrentPlanet() < currentPlanetID)
        {
            _lock.SetActive(true);
            _planetSprite.color = Color.gray;

            _planetInButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            _planetInButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _lock.SetActive(false);
            _planetSprite.color = Color.white;

            _planetInButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            _planetInButton.GetComponent<BoxCollider>().enabled = true;
        }

        _leftArrowButton.GetComponent<BoxCollider>().enabled = true;

        // The name changes only after the 0.2 s slide-in, not at the moment the texture changes.
        _planetNameLabel.text = Language.Instance.PlanetName(currentPlanetID + 1);

        Destroy(tp1);
        Destroy(ta1);
    }

    /// <summary>
    /// Mirrors WaitLeft in the other direction: it slides out to x -500 and back in from x 500,
    /// with the same 0.3 s and 0.2 s timing and the same collider guard on its own arrow.
    /// </summary>
    private IEnumerator WaitRight()
    {
        _lock.SetActive(false);

        _rightArrowButton.GetComponent<BoxCollider>().enabled = false;

        TweenPosition tp = _planetSprite.gameObject.AddComponent<TweenPosition>();
        tp.to = new Vector3(-500f, 0, 0);
        tp.duration = 0.3f;

        TweenAlpha ta = _planetSprite.gameObject.AddComponent<TweenAlpha>();
        ta.to = 0;
        ta.duration = 0.3f;

        yield return new WaitForSeconds(0.3f);

        Destroy(tp);
        Destroy(ta);

        TweenPosition tp1 = _planetSprite.gameObject.AddComponent<TweenPosition>();
        tp1.from = new Vector3(500f, 0, 0);
        tp1.to = new Vector3(0, 0, 0);
        tp1.duration = 0.2f;

        TweenAlpha ta1 = _planetSprite.gameObject.AddComponent<TweenAlpha>();
        ta1.from = 0;
        ta1.to = 1;
        ta1.duration = 0.2f;

        // The index stops at 9. Since CurrentPlanet never returns more than 8, index 9 always
        // takes the locked branch below.
        if (currentPlanetID == 9)
        {
            currentPlanetID = 9;
        }
        else
        {
            currentPlanetID = currentPlanetID + 1;
        }

        _planetSprite.mainTexture = CharacterTexture.Instance._planetTexture[currentPlanetID];

        yield return new WaitForSeconds(0.2f);

        if (CurrentPlanet() < currentPlanetID)
        {
            _lock.SetActive(true);
            _planetSprite.color = Color.gray;

            _planetInButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
            _planetInButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {

            _lock.SetActive(false);
            _planetSprite.color = Color.white;

            _planetInButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "OrangeButton";
            _planetInButton.GetComponent<BoxCollider>().enabled = true;
        }

        _rightArrowButton.GetComponent<BoxCollider>().enabled = true;

        _planetNameLabel.text = Language.Instance.PlanetName(currentPlanetID + 1);

        Destroy(tp1);
        Destroy(ta1);
    }

    public void StageListExit()
    {
        // Uses a different clip from the other buttons' sound, then closes every list through
        // StageClose.
        SoundManager.Instance.PlaySound("UI/FX0178", 0f, default(Vector3), false);
        StageClose();
    }

    /// <summary>
    /// Maps progress to a planet, 10 stages per planet. For example 1 to 10 gives 0, 11 to 20 gives
    /// 1, 81 to 90 gives 8. Values of 0 or less give 0, and values over 90 (all cleared) give 8.
    /// </summary>
    private int CurrentPlanet()
    {
        int planetID = 0;

        // Reads VerifyManager's _currentPlanet, which this method treats as a stage number.
        int stageID = SingletonDontDestroy<VerifyManager>.Instance._currentPlanet;

        if (stageID <= 10)
        {
            planetID = 0;
        }
        else if (stageID > 10 && stageID <= 20)
        {
            planetID = 1;
        }
        else if (stageID > 20 && stageID <= 30)
        {
            planetID = 2;
        }
        else if (stageID > 30 && stageID <= 40)
        {
            planetID = 3;
        }
        else if (stageID > 40 && stageID <= 50)
        {
            planetID = 4;
        }
        else if (stageID > 50 && stageID <= 60)
        {
            planetID = 5;
        }
        else if (stageID > 60 && stageID <= 70)
        {
            planetID = 6;
        }
        else if (stageID > 70 && stageID <= 80)
        {
            planetID = 7;
        }
        else if (stageID > 80)
        {
            planetID = 8;
        }
        return planetID;
    }

    #region RechargeEnergy

    /// <summary>
    /// Opens the dialog and sets up its yes button for the current balance. If gems are at least
    /// the missing energy, yes gets YesRechargeButton and a green background; otherwise it gets no
    /// handler and a gray one. Example: energy 150 needs 50 gems, so 49 gems leaves yes with no
    /// action.
    /// </summary>
    public void RechargeEnergy()
    {
        _rechargeEnergy.SetActive(true);

        int tempEnergy = 200 - SingletonDontDestroy<VerifyManager>.Instance._energy;

        if (SingletonDontDestroy<VerifyManager>.Instance._debug == true)
        {
            Debug.Log(tempEnergy);
        }

        // Clearing before binding keeps repeated openings from stacking handlers on the yes
        // button.
        _rechargeYes.onClick.Clear();

        if (SingletonDontDestroy<VerifyManager>.Instance._gem >= tempEnergy)
        {
            _rechargeYes.onClick.Clear();
            _rechargeYes.onClick.Add(new EventDelegate(YesRechargeButton));
            _rechargeYes.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GreenButton";
        }
        else
        {
            _rechargeYes.onClick.Clear();
            _rechargeYes.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
        }
    }

    /// <summary>
    /// Charges one gem per missing energy point and moves the energy timestamp back 60 per point.
    /// Example: 50 missing points take 50 gems and subtract 3000 from the timestamp. Both values go
    /// to PlayerPrefs at once, and _energy itself is not changed here.
    /// </summary>
    public void YesRechargeButton()
    {
        int tempEnergy = 200 - SingletonDontDestroy<VerifyManager>.Instance._energy;
        SingletonDontDestroy<VerifyManager>.Instance._energyTimeStamp -= tempEnergy * 60;
        PlayerPrefs.SetInt("EnergyTimeStamp", SingletonDontDestroy<VerifyManager>.Instance._energyTimeStamp);

        SingletonDontDestroy<VerifyManager>.Instance._gem -= tempEnergy;
        PlayerPrefs.SetInt("Gem", SingletonDontDestroy<VerifyManager>.Instance._gem);

        _rechargeEnergy.SetActive(false);
    }

    public void NoRechargeButton()
    {
        // Closes the dialog without touching gems or the timestamp.
        SoundManager.Instance.PlaySound("UI/FX0178", 0f, default(Vector3), false);
        _rechargeEnergy.SetActive(false);
    }

    #endregion RechargeEnergy

    #region NotPlay

    /// <summary>
    /// NeedNergy and NoCharacterBatch share one dialog and its confirm text and differ only in the
    /// message id. ConfirmClose, bound in Awake, hides the dialog in both cases.
    /// </summary>
    public void NeedNergy()
    {
        _needEnergy.SetActive(true);

        _needConfirm.text = Language.Instance.StringLocal(49);

        _needName.text = Language.Instance.StringLocal(48);
    }

    public void NoCharacterBatch()
    {
        _needEnergy.SetActive(true);

        _needConfirm.text = Language.Instance.StringLocal(49);

        _needName.text = Language.Instance.StringLocal(50);
    }

    public void ConfirmClose()
    {
        SoundManager.Instance.PlaySound("UI/FX0178", 0f, default(Vector3), false);
        _needEnergy.SetActive(false);
    }

    #endregion NotPlay
}
