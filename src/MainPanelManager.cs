/*
 * Drives the main menu panel. Start finds its buttons and labels by child path, binds each
 * button's click to a handler, fills label text from Language, and shows a debug-only button when
 * VerifyManager's debug flag is set. Most handlers play a click sound and hand off to another
 * manager (power-up, character batch, depository, item, planet) or to UIManager, and several of
 * them also hide UIManager's rocket and setting buttons. The power-up path tweens its panel in,
 * then after half a second switches UIManager's state and hides this panel. Update keeps the
 * character batch unlock mark in step with a VerifyManager flag, and Awake publishes the static
 * Instance.
 */
using UnityEngine;
using System.Collections;

public class MainPanelManager : MonoBehaviour
{
    #region variable

    private UIButton _archiveButton;

    private UIButton _powerUpButton;
    private UIButton _characterBatchButton;

    private UIButton _characterChooseButton;
    private UIButton _depositoryButton;

    private UIButton _gameStartButton;
    private UIButton _speechBubbleButton;

    /// <summary>
    /// Public and not looked up in Start, so it is assigned in the Inspector if at all.
    /// </summary>
    public UIButton _rocketInfoButton;

    // Test Button
    private UIButton _textButton;

    private UILabel _descript;

    private UILabel _powerUpLabel;
    private UILabel _characterBatchLabel;

    private UILabel _characterChooseLabel;
    private UILabel _depositoryLabel;

    private UILabel _gameStartLabel;

    /// <summary>
    /// The manager references are public and Start never looks them up, so they must be set in the
    /// Inspector before any handler that uses them runs.
    /// </summary>
    public PowerUpManager _powerUpManager;

    public CharacterBatchManager _characterBatchManager;

    public DepositoryManager _depositoryManager;

    public ItemManager _itemManager;

    public PlanetManager _planetManager;

    // Test GameObject
    public GameObject _test;

    /// <summary>
    /// Set in Awake to whichever MainPanelManager woke last; there is no check for an existing
    /// instance.
    /// </summary>
    public static MainPanelManager Instance;

    #endregion variable Declaration Section


    void Awake()
    {
        // Set in Awake so it is ready before any other script's Start reads it, because Unity runs
        // Awake on scene objects before their Start.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Each lookup assumes the child path exists. A missing child makes GetComponent throw on
        // null, which stops the rest of Start and leaves the later buttons unbound.
        _archiveButton = transform.FindChild("RightAnchor/Panel/ArchiveButton").GetComponent<UIButton>();

        _powerUpButton = transform.FindChild("RightAnchor/Panel/PowerUpButton").GetComponent<UIButton>();
        _characterBatchButton = transform.FindChild("RightAnchor/Panel/CharacterBatchButton").GetComponent<UIButton>();

        _characterChooseButton = transform.FindChild("RightAnchor/Panel/CharacterChooseButton").GetComponent<UIButton>();
        _depositoryButton = transform.FindChild("RightAnchor/Panel/DepositoryButton").GetComponent<UIButton>();

        _gameStartButton = transform.FindChild("BottomRightAnchor/Panel/GameStartButton").GetComponent<UIButton>();
        _speechBubbleButton = transform.FindChild("TopLeftAnchor/Panel/SpeechBubbleTexture").GetComponent<UIButton>();

        _descript = transform.FindChild("TopLeftAnchor/Panel/SpeechBubbleTexture/DescriptLabel").GetComponent<UILabel>();

        _powerUpLabel = transform.FindChild("RightAnchor/Panel/PowerUpButton/Label").GetComponent<UILabel>();
        _characterBatchLabel = transform.FindChild("RightAnchor/Panel/CharacterBatchButton/Label").GetComponent<UILabel>();

        _characterChooseLabel = transform.FindChild("RightAnchor/Panel/CharacterChooseButton/Label").GetComponent<UILabel>();
        _depositoryLabel = transform.FindChild("RightAnchor/Panel/DepositoryButton/Label").GetComponent<UILabel>();

        _gameStartLabel = transform.FindChild("BottomRightAnchor/Panel/GameStartButton/Label").GetComponent<UILabel>();

        // Handlers are added rather than replaced, so each run of this code stacks one more
        // delegate per button; Unity calls Start only once per component.
        _archiveButton.onClick.Add(new EventDelegate(ArchiveButton));
        _powerUpButton.onClick.Add(new EventDelegate(PowerUpButton));
        _characterBatchButton.onClick.Add(new EventDelegate(CharacterBatchButton));
        _characterChooseButton.onClick.Add(new EventDelegate(CharacterChooseButton));
        _depositoryButton.onClick.Add(new EventDelegate(DepositoryButton));
        _gameStartButton.onClick.Add(new EventDelegate(GameStartButton));
        _speechBubbleButton.onClick.Add(new EventDelegate(SpeechBubbleChangeButton));

        // Called once directly so the bubble already shows a line before the first tap.
        SpeechBubbleChangeButton();

        // Labels are filled once here from Language by numeric id, and nothing in this class sets
        // them again.
        _powerUpLabel.text = Language.Instance.StringLocal(27);
        _characterBatchLabel.text = Language.Instance.StringLocal(28);

        _characterChooseLabel.text = Language.Instance.StringLocal(19);
        _depositoryLabel.text = Language.Instance.StringLocal(29);

        _gameStartLabel.text = Language.Instance.StringLocal(44);

        // The debug button is always looked up; only its handler and visibility depend on the
        // flag, so outside debug it stays hidden and unbound.
        _textButton = transform.FindChild("RightAnchor/Panel/Button").GetComponent<UIButton>();

        if (SingletonDontDestroy<VerifyManager>.Instance._debug == true)
        {
            _textButton.onClick.Add(new EventDelegate(TestButton));
            _textButton.gameObject.SetActive(true);
        }
        else
        {
            _textButton.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is polled every frame instead of being pushed on change. CharacterBatchButton
        // clears the flag, and the mark then disappears on the next frame.
        if (SingletonDontDestroy<VerifyManager>.Instance._characterBatchUnlock == true)
        {
            _characterBatchButton.transform.FindChild("UnlockMark").gameObject.SetActive(true);
        }
        else
        {
            _characterBatchButton.transform.FindChild("UnlockMark").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lets other panels show the start button again; PlanetManager uses GameStartHideButton when
    /// its map opens.
    /// </summary>
    public void GameStartActiveButton()
    {
        _gameStartButton.gameObject.SetActive(true);
    }

    public void GameStartHideButton()
    {
        _gameStartButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a count badge on the archive button: 3 shows the badge with text "3". Zero or a
    /// negative value hides the badge and leaves its old text as it is.
    /// </summary>
    public void ArchiveCount(int num)
    {
        if (num > 0)
        {
            transform.FindChild("RightAnchor/Panel/ArchiveButton/Sprite").gameObject.SetActive(true);
            transform.FindChild("RightAnchor/Panel/ArchiveButton/Sprite/Label").GetComponent<UILabel>().text = num.ToString();
        }
        else
        {
            transform.FindChild("RightAnchor/Panel/ArchiveButton/Sprite").gameObject.SetActive(false);
        }
    }

    public void ArchiveButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        UIManager.Instance._archivementManager.gameObject.SetActive(true);
    }

    public void PowerUpButton()
    {
        // The power-up unlock mark is hidden on the first press, and nothing in this class turns
        // it back on.
        _powerUpButton.transform.FindChild("UnlockMark").gameObject.SetActive(false);
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        UIManager.Instance.TopCollider(false);
        _powerUpManager.gameObject.SetActive(true);

        // Every tween on the power-up panel is enabled and played forward together, and the
        // coroutine then waits 0.5 s before the state change.
        for (int i = 0; i < _powerUpManager._tweenPosition.Length; i++)
        {
            _powerUpManager._tweenPosition[i].enabled = true;
            _powerUpManager._tweenPosition[i].PlayForward();
        }

        UIManager.Instance._rocketButton.gameObject.SetActive(false);
        UIManager.Instance._settingButton.gameObject.SetActive(false);

        _gameStartButton.gameObject.SetActive(false);

        StartCoroutine(WaitPowerButton());
    }

    /// <summary>
    /// The back button, state and name are updated first, and this panel is hidden last.
    /// Deactivating this GameObject also stops coroutines running on it.
    /// </summary>
    private IEnumerator WaitPowerButton()
    {
        yield return new WaitForSeconds(0.5f);

        UIManager.Instance.BackButtonActive();
        UIManager.Instance._uiState = UIState.PowerUp;
        UIManager.Instance.NameChange();

        gameObject.SetActive(false);
    }

    public void CharacterBatchButton()
    {
        // Clearing the shared flag here is what lets Update hide the unlock mark. Unlike the
        // power-up path, this method leaves the panel switch to CharacterBatchManager and does not
        // hide this panel.
        SingletonDontDestroy<VerifyManager>.Instance._characterBatchUnlock = false;
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        UIManager.Instance.TopCollider(false);
        _characterBatchManager.CharacterBatchButton();
        UIManager.Instance._rocketButton.gameObject.SetActive(false);
        UIManager.Instance._settingButton.gameObject.SetActive(false);
    }

    public void CharacterChooseButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        // Only plays the sound and delegates; the rocket and setting buttons are left as they are
        // here.
        UIManager.Instance.ChooseSetButton();
    }

    public void DepositoryButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        _depositoryManager.DepositoryButton();
        UIManager.Instance._rocketButton.gameObject.SetActive(false);
        UIManager.Instance._settingButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start binds no button to this handler.
    /// </summary>
    public void ItemShopButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        _itemManager.ItemButton();
    }

    /// <summary>
    /// PlanetManager.PlanetButton opens the map, hides the start button, and after 0.5 s hides this
    /// panel.
    /// </summary>
    public void GameStartButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        _planetManager.PlanetButton();
        UIManager.Instance._rocketButton.gameObject.SetActive(false);
        UIManager.Instance._settingButton.gameObject.SetActive(false);
    }

    public void SpeechBubbleChangeButton()
    {
        // Random.Range with int arguments excludes the upper bound, so bubble ids 1 to 18 are
        // picked, and two taps in a row can give the same line.
        _descript.text = Language.Instance.SpeechBubble(Random.Range(1, 19));
    }

    #region Test Button

    public void TestButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, default(Vector3), false);
        // _test is already a GameObject, so .gameObject refers to the same object.
        _test.gameObject.SetActive(true);
        UIManager.Instance._settingButton.gameObject.SetActive(false);
    }

    #endregion Test Button

}
