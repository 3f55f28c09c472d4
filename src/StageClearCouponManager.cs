/*
 * Waits one second after start and then opens the coupon panel under UIManager, but only when the
 * current planet is one of 11, 21 … 91 and that planet's claim flag is still false.
 * StageClearCoupon.ConfirmButton sets the flag, so each of these planets shows the popup only
 * until the reward is claimed. Start is a coroutine here, so the check runs once, after the delay.
 */
using UnityEngine;
using System.Collections;

public class StageClearCouponManager : MonoBehaviour {

    IEnumerator Start()
    {
        // The one-second delay means the check reads VerifyManager values as they stand one second
        // after start, not at the moment the scene loads.
        yield return new WaitForSeconds(1.0f);

        // Example: on planet 31 with flag 2 false, the panel opens. If flag 2 is already true, or
        // the planet is 32, no branch matches and nothing opens.
        if (VerifyManager.Instance._currentPlanet == 11 && !VerifyManager.Instance._stageClearCouponCheck[0])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 21 && !VerifyManager.Instance._stageClearCouponCheck[1])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 31 && !VerifyManager.Instance._stageClearCouponCheck[2])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 41 && !VerifyManager.Instance._stageClearCouponCheck[3])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 51 && !VerifyManager.Instance._stageClearCouponCheck[4])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 61 && !VerifyManager.Instance._stageClearCouponCheck[5])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 71 && !VerifyManager.Instance._stageClearCouponCheck[6])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 81 && !VerifyManager.Instance._stageClearCouponCheck[7])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
        else if (VerifyManager.Instance._currentPlanet == 91 && !VerifyManager.Instance._stageClearCouponCheck[8])
        {
            UIManager.Instance.transform.FindChild("LockPanel/CenterAnchor/StageClearCouponPanel").gameObject.SetActive(true);
        }
    }
}
