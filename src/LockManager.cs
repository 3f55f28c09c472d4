/*
 * Shows an unlock notice panel: while enabled it hides the main panel and the rocket and settings
 * buttons and calls TopCollider(false), and disabling it reverses each of these. Start looks up
 * the description label and close button by child path, fills the label with localized string 80
 * and hooks Confirm to the button. Confirm plays a sound, shows the power-up unlock mark, records
 * a character unlock for planets 2, 4, 6 and 8, then disables the panel, which triggers OnDisable.
 */
using UnityEngine;

public class LockManager : MonoBehaviour
{
    private UILabel _descLabel;
    private UIButton _confirmButton;

    void Start()
    {
        _descLabel = transform.FindChild("CenterAnchor/InfoPanel/DescriptLabel").GetComponent<UILabel>() as UILabel;
        _confirmButton = transform.FindChild("CenterAnchor/InfoPanel/CloseButton").GetComponent<UIButton>() as UIButton;

        _descLabel.text = Language.Instance.StringLocal(80);
        _confirmButton.onClick.Add(new EventDelegate(Confirm));
    }

    void OnEnable()
    {
        MainPanelManager.Instance.gameObject.SetActive(false);
        UIManager.Instance._rocketButton.gameObject.SetActive(false);
        UIManager.Instance._settingButton.gameObject.SetActive(false);
        UIManager.Instance.TopCollider(false);
    }

    void OnDisable()
    {
        MainPanelManager.Instance.gameObject.SetActive(true);
        UIManager.Instance._rocketButton.gameObject.SetActive(true);
        UIManager.Instance._settingButton.gameObject.SetActive(true);
        UIManager.Instance.TopCollider(true);
    }

    public void Confirm()
    {
        SoundManager.Instance.PlaySound("UI/FX0178", 0.0f, Vector3.zero, false);
        MainPanelManager.Instance.transform.FindChild("RightAnchor/Panel/PowerUpButton/UnlockMark").gameObject.SetActive(true);
        // Planets 2, 4, 6 and 8 map to unlock slots 0 to 3, saved both to PlayerPrefs and to the
        // VerifyManager array; any other planet records nothing but the panel still closes.
        if(SingletonDontDestroy<VerifyManager>.Instance._currentPlanet == 2)
        {
            PlayerPrefs.SetInt("CharacterUnlock0", 1);
            SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[0] = true;
        }
        else if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet == 4)
        {
            PlayerPrefs.SetInt("CharacterUnlock1", 1);
            SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[1] = true;
        }
        else if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet == 6)
        {
            PlayerPrefs.SetInt("CharacterUnlock2", 1);
            SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[2] = true;
        }
        else if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet == 8)
        {
            PlayerPrefs.SetInt("CharacterUnlock3", 1);
            SingletonDontDestroy<VerifyManager>.Instance._characterUnlock[3] = true;
        }
        gameObject.SetActive(false);
    }
}
