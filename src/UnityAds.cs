/*
 * Initializes ads and plays a rewarded ad on button press. When the ad finishes, it adds 5 gems
 * and sets the next free-gem time 1200 seconds ahead, saving both to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
	public GameObject _BtnUnityAds;
	public int _superCandy;
	public bool _check;

	private ShowOptions _ShowOptGemReward = new ShowOptions();
	
	void Awake()
	{
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		_ShowOptGemReward.resultCallback = OnAdsShowResultGemRewardCallBack;
	}

	void OnAdsShowResultGemRewardCallBack(ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			// Skipped or failed results give nothing.
			VerifyManager.Instance._gem = VerifyManager.Instance._gem + 5;
			PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);

			VerifyManager.Instance._freeGemTimeEnd = Util.Instance.GetTimestamp(System.DateTime.Now.AddSeconds(1200));
			PlayerPrefs.SetInt("FreeGemTimeEnd", VerifyManager.Instance._freeGemTimeEnd);
			_check = true;
		}
	}

	void UpdateButton()
	{
		_BtnUnityAds.SetActive(Advertisement.IsReady());
	}

	public void OnGemRewardUnityAds()
	{
		SoundManager.Instance.PlaySound("UI/FX0149", 0.0f);
		Advertisement.Show(null, _ShowOptGemReward);
	}

	void Update()
	{
		// The ad button's visibility is refreshed only after a completed reward sets _check, and
		// from then on every frame.
		if(_check == true)
		{
			UpdateButton();
		}
	}
}
