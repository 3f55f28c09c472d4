/*
 * Shows the coupon reward popup. Start localizes its text and wires the close button to
 * ConfirmButton. While the popup is active, OnEnable and OnDisable hide and then restore the main
 * panel, the rocket and setting buttons, and the top collider. ConfirmButton adds the coupons,
 * records the per-planet claim flag, and deactivates itself, and that deactivation triggers
 * OnDisable.
 */
using UnityEngine;

public class StageClearCoupon : MonoBehaviour {

    void Start()
    {
        transform.FindChild("CenterAnchor/InfoPanel/DescriptLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(95);
        transform.FindChild("CenterAnchor/InfoPanel/CloseButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(ConfirmButton));
    }

    /// <summary>
    /// Paired with OnDisable, each hidden element comes back when the popup closes, whatever closes
    /// it.
    /// </summary>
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

    public void ConfirmButton ()
    {
        // The 10 coupons are added and saved before the planet check, so a planet outside the list
        // below still gets them but has no flag recorded.
        VerifyManager.Instance._coupon += 10;
        PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);

        // Planets 11, 21 … 91 map to flag indexes 0 … 8, and each PlayerPrefs key ends in the same
        // index. For example, planet 41 sets flag 3 and "StageClearCouponCheck3".
        if(VerifyManager.Instance._currentPlanet == 11)
        {
            VerifyManager.Instance._stageClearCouponCheck[0] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck0", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 21)
        {
            VerifyManager.Instance._stageClearCouponCheck[1] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck1", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 31)
        {
            VerifyManager.Instance._stageClearCouponCheck[2] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck2", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 41)
        {
            VerifyManager.Instance._stageClearCouponCheck[3] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck3", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 51)
        {
            VerifyManager.Instance._stageClearCouponCheck[4] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck4", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 61)
        {
            VerifyManager.Instance._stageClearCouponCheck[5] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck5", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 71)
        {
            VerifyManager.Instance._stageClearCouponCheck[6] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck6", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 81)
        {
            VerifyManager.Instance._stageClearCouponCheck[7] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck7", 1);
        }
        else if (VerifyManager.Instance._currentPlanet == 91)
        {
            VerifyManager.Instance._stageClearCouponCheck[8] = true;
            PlayerPrefs.SetInt("StageClearCouponCheck8", 1);
        }

        gameObject.SetActive(false);
    }
}
