/*
 * Runs the settings screen. Start fills its labels with localized strings, shows the current music
 * and sound mute states, and builds one language entry for each row of the language table. Each
 * button handler plays a UI sound and then does one job: it toggles a mute flag and saves it to
 * PlayerPrefs, opens an external page or a Google Play screen, or opens a shared confirm window
 * whose OK button is rebound to save or load through GoogleConnet. The language sub-panel takes
 * turns with the main Panel, and both LanguageChange and LanguageCancel index into the lang array
 * that Start builds.
 */
using UnityEngine;
using SA.Common.Pattern;
using ItsHarshdeep.LoadingScene.Controller;

public class SettingManager : MonoBehaviour {
    /// <summary>
    /// Shows the Google ID that Start reads from VerifyManager.
    /// </summary>
    public UILabel _idLabel;

    /// <summary>
    /// One confirm window serves both save and load; DataSave and DataLoad set its title, text and
    /// OK action each time they open it.
    /// </summary>
    public GameObject _confirmWindow;
    public UILabel _confirmNameLabel;
    public UILabel _confirmLabel;
    public UIButton _confirmOK;

    public GameObject _languageItem;
    /// <summary>
    /// Sets the length of lang. Entry i shows language table key i+1 and carries language id i+1.
    /// </summary>
    public int _languageCount;
    /// <summary>
    /// Indexed by language id minus one, because VerifyManager language ids start at 1 and array
    /// indexes start at 0.
    /// </summary>
    public GameObject[] lang;
    /// <summary>
    /// LanguageCancel copies this value back into VerifyManager and PlayerPrefs to undo a language
    /// choice.
    /// </summary>
    public int _oldLanguage;

    /// <summary>
    /// LanguageCancel clears this flag.
    /// </summary>
    public bool _selectCheck;

    /// <summary>
    /// Set in Awake, so the most recently awakened SettingManager is the one other code reaches.
    /// </summary>
    public static SettingManager Instance;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        // Start runs only once in a component's lifetime, so after Close hides the object and it
        // is shown again, none of these labels or the language list are rebuilt.
        _idLabel.text = VerifyManager.Instance._googleID;
        transform.FindChild("BackSprite/EditLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(99);
        transform.FindChild("Panel/Item1/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(110);
        transform.FindChild("Panel/Item2/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(111);
        transform.FindChild("Panel/Item3/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(112);
        transform.FindChild("Panel/Item4/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(113);
        transform.FindChild("Panel/Item7/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(63);
        transform.FindChild("Panel/Item8/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(64);
        transform.FindChild("Panel/Item9/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(114);
        // The language panel, its confirm and cancel buttons, and the back button all start
        // hidden. LanguageChange shows the panel and the back button.
        transform.FindChild("LanguagePanel").gameObject.SetActive(false);
        transform.FindChild("BackButton").gameObject.SetActive(false);
        transform.FindChild("LanguagePanel/ConfirmButton").gameObject.SetActive(false);
        transform.FindChild("LanguagePanel/CancelButton").gameObject.SetActive(false);
        transform.FindChild("LanguagePanel/ConfirmButton/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(115);
        transform.FindChild("LanguagePanel/CancelButton/Label").GetComponent<UILabel>().text = Language.Instance.StringLocal(116);        

        // Muted items get gray text and sprite with a white outline; unmuted items get white with
        // a black outline. BGM and Sound reuse this same colour scheme.
        if (SoundManager.Instance.bgmMute)
        {
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(57);
            transform.FindChild("Panel/Item5/Sprite (1)").GetComponent<UISprite>().color = Color.gray;
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().color = Color.gray;
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().effectColor = Color.white;
        }
        else
        {
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(58);
            transform.FindChild("Panel/Item5/Sprite (1)").GetComponent<UISprite>().color = Color.white;
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().color = Color.white;
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().effectColor = Color.black;
        }

        if (SoundManager.Instance.soundMute)
        {
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(59);
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().color = Color.gray;
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().effectColor = Color.white;
            transform.FindChild("Panel/Item6/Sprite (1)").GetComponent<UISprite>().color = Color.gray;
        }
        else
        {
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(60);
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().color = Color.white;
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().effectColor = Color.black;
            transform.FindChild("Panel/Item6/Sprite (1)").GetComponent<UISprite>().color = Color.white;
        }

        // Example: with _languageCount 3, the list gets LanguageItem0 to LanguageItem2, labelled
        // with the Kind of table keys 1 to 3 and given _id 1 to 3. The table must have entries for
        // keys 1 to _languageCount.
        lang = new GameObject[_languageCount];
        for (int i = 0; i < lang.Length; i++)
        {
            lang[i] = NGUITools.AddChild(transform.FindChild("LanguagePanel/ItemScrollView/UIGrid").gameObject, _languageItem);
            lang[i].name = "LanguageItem" + i;
            lang[i].transform.FindChild("LanguageLabel").GetComponent<UILabel>().text = TBL.DataTable.Language.map[i + 1].Kind;
            // Every check mark starts hidden; LanguageChange turns on the mark for the current
            // language.
            lang[i].GetComponent<SelectCheck>()._check.SetActive(false);
            lang[i].GetComponent<SelectCheck>()._id = i + 1;
        }
	}
	
    public void LeaderBordOpen()
    {
        // FX0149 is the sound for open, toggle and confirm actions. FX0178, used below, is the
        // sound for cancel, back and close.
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        GooglePlayManager.Instance.ShowAchievementsUI();
    }

    public void AchiveOpen()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }

    public void FaceBookOpen()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        Application.OpenURL("https://social.example/game-page/");
    }

    public void Like()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        Application.OpenURL("https://store.example/apps/details?id=com.example.game");
    }

    public void BGM()
    {
        // Flips the flag first and then branches on the new value. The saved "BGM" pref is 1 when
        // muted and 0 when playing.
        SoundManager.Instance.bgmMute = !SoundManager.Instance.bgmMute;

        if (SoundManager.Instance.bgmMute)
        {
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(57);
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().color = Color.gray;
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().effectColor = Color.white;
            transform.FindChild("Panel/Item5/Sprite (1)").GetComponent<UISprite>().color = Color.gray;

            // Unlike Sound, this branch also calls SoundManager to apply the mute, not just store
            // the flag.
            SoundManager.Instance.BGMMute(true);
            PlayerPrefs.SetInt("BGM", 1);
        }
        else
        {
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(58);
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().color = Color.white;
            transform.FindChild("Panel/Item5/NameLabel").GetComponent<UILabel>().effectColor = Color.black;
            transform.FindChild("Panel/Item5/Sprite (1)").GetComponent<UISprite>().color = Color.white;

            SoundManager.Instance.BGMMute(false);
            PlayerPrefs.SetInt("BGM", 0);
        }

        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
    }

    public void Sound()
    {
        // Same pattern as BGM: flip the flag, restyle Item6, and save "Sound" as 1 when muted or 0
        // when not. No separate SoundManager call is made here.
        SoundManager.Instance.soundMute = !SoundManager.Instance.soundMute;

        if (SoundManager.Instance.soundMute)
        {
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(59);
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().color = Color.gray;
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().effectColor = Color.white;
            transform.FindChild("Panel/Item6/Sprite (1)").GetComponent<UISprite>().color = Color.gray;

            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(60);
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().color = Color.white;
            transform.FindChild("Panel/Item6/NameLabel").GetComponent<UILabel>().effectColor = Color.black;
            transform.FindChild("Panel/Item6/Sprite (1)").GetComponent<UISprite>().color = Color.white;

            PlayerPrefs.SetInt("Sound", 0);
        }

        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
    }

    public void DataSave()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        _confirmWindow.SetActive(true);
        _confirmNameLabel.text = Language.Instance.StringLocal(61);
        _confirmLabel.text = Language.Instance.StringLocal(63);
        // Clearing before adding leaves only the latest action on OK. Without it, opening save and
        // then load would fire both handlers on one click.
        _confirmOK.onClick.Clear();
        _confirmOK.onClick.Add(new EventDelegate(DataSaveButton));
    }

    public void DataSaveButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        // Shows the loading overlay before starting the snapshot save. Nothing in this class hides
        // it again.
        UIManager.Instance._loading.SetActive(true);
        GoogleConnet.Instance.CreateNewSnapshot();
    }

    public void DataLoad()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        _confirmWindow.SetActive(true);
        _confirmNameLabel.text = Language.Instance.StringLocal(62);
        _confirmLabel.text = Language.Instance.StringLocal(64);
        _confirmOK.onClick.Clear();
        _confirmOK.onClick.Add(new EventDelegate(DataLoadButton));
    }

    public void DataLoadButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        UIManager.Instance._loading.SetActive(true);
        // Same flow as DataSaveButton, but it starts loading saved games instead of creating a
        // snapshot.
        GoogleConnet.Instance.LoadSavedGames();
    }

    public void LanguageChange()
    {
        SoundManager.Instance.PlaySound("UI/FX0149", 0, Vector3.zero, false);
        transform.FindChild("LanguagePanel").gameObject.SetActive(true);
        transform.FindChild("Panel").gameObject.SetActive(false);
        // _language is 1-based, so language 2 marks lang[1]. A value of 0, or one above
        // _languageCount, falls outside the array.
        lang[VerifyManager.Instance._language - 1].GetComponent<SelectCheck>()._check.SetActive(true);
        transform.FindChild("BackButton").gameObject.SetActive(true);
    }

    public void LanguageReset()
    {
        // The reset flag is set before the scene load starts, so it is already in place when the
        // "LanguageReset" scene begins.
        VerifyManager.Instance._reset = true;
        SceneController.LoadLevel("LanguageReset", 0);
    }

    public void LanguageCancel()
    {
        SoundManager.Instance.PlaySound("UI/FX0178", 0, Vector3.zero, false);
        // Adds a fresh TweenPosition that moves the panel to the origin over 0.2 s. The component
        // is destroyed after the same 0.2 s, so repeated cancels don't leave tweens piling up on
        // the panel.
        TweenPosition tween = transform.FindChild("LanguagePanel").gameObject.AddComponent<TweenPosition>();
        tween.to = new Vector3(0, 0, 0);
        tween.duration = 0.2f;
        Destroy(tween, 0.2f);
        transform.FindChild("LanguagePanel/ConfirmButton").gameObject.SetActive(false);
        transform.FindChild("LanguagePanel/CancelButton").gameObject.SetActive(false);
        transform.FindChild("BackButton").gameObject.SetActive(true);
        transform.FindChild("ExitButton").gameObject.SetActive(true);

        // Restores the language saved in _oldLanguage and writes it back to PlayerPrefs.
        VerifyManager.Instance._language = _oldLanguage;
        PlayerPrefs.SetInt("Language", VerifyManager.Instance._language);

        // Clears every check mark and then sets only the restored language's mark, so exactly one
        // entry ends up checked.
        for (int i = 0; i < lang.Length; i++)
        {
            lang[i].GetComponent<SelectCheck>()._check.SetActive(false);
        }

        lang[VerifyManager.Instance._language - 1].GetComponent<SelectCheck>()._check.SetActive(true);

        _selectCheck = false;
    }

    /// <summary>
    /// Undoes LanguageChange: hides the back button and the language panel and shows the main Panel
    /// again.
    /// </summary>
    public void SettingBakButton()
    {
        SoundManager.Instance.PlaySound("UI/FX0178", 0, Vector3.zero, false);
        transform.FindChild("BackButton").gameObject.SetActive(false);
        transform.FindChild("LanguagePanel").gameObject.SetActive(false);
        transform.FindChild("Panel").gameObject.SetActive(true);
    }

    public void Close()
    {
        SoundManager.Instance.PlaySound("UI/FX0178", 0, Vector3.zero, false);
        // Hides the whole settings object; Start will not run again when it is re-enabled.
        gameObject.SetActive(false);
    }

    public void ConfirmClose()
    {
        SoundManager.Instance.PlaySound("UI/FX0178", 0, Vector3.zero, false);
        _confirmWindow.SetActive(false);
    }
}
