/*
 * Handles a tap on one language option: picking a language other than the one recorded at the
 * start moves the check mark here, saves the id under "Language" in PlayerPrefs, hides the back
 * and exit buttons, and on the first pick slides the panel and then shows confirm and cancel.
 */
using UnityEngine;
using System.Collections;

public class SelectCheck : MonoBehaviour {

	public int _id;
	public GameObject _check;
	public UIButton _checkButton;

	public void Check() {

		// The old language is recorded only before the first pick, so later picks in the same
		// session still compare against the starting language.
		if(!SettingManager.Instance._selectCheck){
			SettingManager.Instance._oldLanguage = SingletonDontDestroy<VerifyManager>.Instance._language;
		}

		if(SettingManager.Instance._oldLanguage != _id){
			for(int i=0; i<SettingManager.Instance.lang.Length; i++) {
				SettingManager.Instance.lang[i].GetComponent<SelectCheck>()._check.SetActive(false);
			}
			_check.SetActive(true);
			SingletonDontDestroy<VerifyManager>.Instance._language = _id;
			PlayerPrefs.SetInt("Language", SingletonDontDestroy<VerifyManager>.Instance._language);
			SettingManager.Instance.transform.FindChild("BackButton").gameObject.SetActive(false);
			SettingManager.Instance.transform.FindChild("ExitButton").gameObject.SetActive(false);
			if(!SettingManager.Instance._selectCheck){
				SettingManager.Instance._selectCheck = true;
				TweenPosition _tweenCheckLanguage = SettingManager.Instance.transform.FindChild("LanguagePanel").gameObject.AddComponent<TweenPosition>();
				_tweenCheckLanguage.to = new Vector3(-120, 0 ,0);
				_tweenCheckLanguage.duration = 0.2f;
				// The tween and the WaitButton delay both last 0.2 seconds, so the buttons appear
				// when the slide ends.
				Destroy(_tweenCheckLanguage, 0.2f);
				StartCoroutine(WaitButton());
			}
		}
		else{
			// Choosing the starting language again hands control to LanguageCancel instead of
			// saving.
			SettingManager.Instance.LanguageCancel();
		}
	}

	IEnumerator WaitButton() {
		yield return new WaitForSeconds(0.2f);
		SettingManager.Instance.transform.FindChild("LanguagePanel/ConfirmButton").gameObject.SetActive(true);
		SettingManager.Instance.transform.FindChild("LanguagePanel/CancelButton").gameObject.SetActive(true);
	}
}
