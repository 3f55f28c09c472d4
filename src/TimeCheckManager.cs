/*
 * Each frame compares the free-gem end timestamp with now. While time remains, it hides the
 * free-gem button and keeps a localized countdown; once time has passed, it shows the button and
 * clears the text.
 */
using UnityEngine;
using System;

public class TimeCheckManager : MonoBehaviour
{
	public string _remainTime;
	public bool _checkShop;

	public static TimeCheckManager Instance = null;

	void Awake()
	{
		Instance = this;
	}
	
	void Update()
	{
		if(VerifyManager.Instance._freeGemTimeEnd > Util.Instance.GetTimestamp())
		{
			_remainTime = TimeCalculate(VerifyManager.Instance._freeGemTimeEnd);
			UIManager.Instance._freeGemButton.gameObject.SetActive(false);
		}
		else
		{
			_remainTime = string.Empty;
			UIManager.Instance._freeGemButton.gameObject.SetActive(true);
		}
	}

	public string TimeCalculate(int time)
	{
		var remainTime = string.Empty;
		int diffTime = time  - Util.Instance.GetTimestamp();
		
		var timeSpan = TimeSpan.FromSeconds(diffTime);
		
		string hourName = Language.Instance.StringLocal(39);
		string minuteName = Language.Instance.StringLocal(12);
		string secondName = Language.Instance.StringLocal(13);


		// Hours are only the hours component, so days drop out: 25 h 5 min left shows as 1 h 5
		// min.
		int hour = timeSpan.Hours;
		int min = timeSpan.Minutes;
		int sec = timeSpan.Seconds;
		
		if(diffTime > 0)
		{
			// Only the two largest units are shown: 3725 s gives 1 hour 2 minutes, and 125 s gives
			// 2 minutes 5 seconds.
			if(timeSpan.Hours >= 1)
			{
				remainTime = string.Format("{0:0}{1}{2:0}{3}", hour, hourName, min, minuteName);
			}
			else if(timeSpan.Minutes >= 1)
			{
				remainTime = string.Format("{0:0}{1}{2:0}{3}", min, minuteName, sec, secondName);
			}
			else if(timeSpan.Seconds >= 1)
			{
				remainTime = string.Format("{0:0}{1}", sec, secondName);
			}
		}
		else
		{
			remainTime = string.Empty;
		}
		
		return remainTime;
	}
}
