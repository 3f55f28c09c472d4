/*
 * Adds a hidden starter pack panel under the lock panel and a labelled button on the main panel;
 * clicking the button plays a sound and shows the panel. OneDayEventCheck can also open the panel
 * two seconds after it runs. It stores the timestamp of the coming local midnight in VerifyManager
 * and PlayerPrefs, and it acts only when the stored value differs. Start must run first, since
 * both paths show the panel it creates.
 */
using UnityEngine;
using System.Collections;
using System;

public class StarterPackTime : MonoBehaviour {
    public GameObject _starterPack;
    public GameObject _starterPackButton;

    void Start() {
        GameObject starterPackPanel = Resources.Load("UI/Event/StarterPackPanel") as GameObject;
        _starterPack = NGUITools.AddChild(UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor").gameObject, starterPackPanel);
        _starterPack.name = "StarterPackPanel";
        _starterPack.SetActive(false);
        GameObject starterPackButton = Resources.Load("UI/Event/StarterPackButton") as GameObject;
        _starterPackButton = NGUITools.AddChild(UIManager.Instance.transform.FindChild("MainPanel/RightAnchor/Panel").gameObject, starterPackButton);
        _starterPackButton.name = "StarterPackButton";

        _starterPackButton.transform.FindChild("Label").GetComponent<UILabel>().text = StarterPack.Instance.StarterPackLanguage(1);
        _starterPackButton.transform.localPosition = new Vector3(-500f, 200f, 0f);
        _starterPackButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(StarterPackButton));
    }

    public void StarterPackButton() {
        SoundManager.Instance.PlaySound("UI/FX0149", 0f, Vector3.zero, false);
        _starterPack.SetActive(true);
    }

    public void OneDayEventCheck() {
        // The key changes only when the local date changes, so repeated calls on the same day open
        // the panel at most once.
        if (VerifyManager.Instance._event24 != Util.Instance.GetTimestamp(DateTime.Today.AddDays(1))) {
            VerifyManager.Instance._event24 = Util.Instance.GetTimestamp(DateTime.Today.AddDays(1));
            PlayerPrefs.SetInt("Event24", VerifyManager.Instance._event24);
            StartCoroutine(OpenOneDayEventCheck());
        }
    }

    IEnumerator OpenOneDayEventCheck() {
        yield return new WaitForSeconds(2f);

        _starterPack.SetActive(true);
    }
}
