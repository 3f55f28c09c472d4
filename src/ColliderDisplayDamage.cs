using UnityEngine;

/// <summary>
/// Spawns a HUDText under the shared HUD root that follows the target and shows floating numbers.
/// </summary>
public class ColliderDisplayDamage : MonoBehaviour {
    public GameObject prefab;
    public Transform target;
    public GameObject child;

    HUDText mText;

    void Start() {
        // Without a HUD root the component removes itself and mText stays unset.
        if (HUDRoot.go == null) {
            Destroy(this);
        }
        else {
            child = NGUITools.AddChild(HUDRoot.go, prefab);
            mText = child.GetComponentInChildren<HUDText>();
            child.AddComponent<UIFollowTarget>().target = target;
        }
    }

    public void DamageHUDText(string _string) {
        if (mText)
            mText.Add(_string, Color.yellow, 0f);
    }

    public void DamageHUDText(int damage) {
        // Like every overload, nothing shows while the HUDText is missing (no HUD root, or before
        // Start); damage is shown negated, so 25 appears as -25.
        if (mText)
            mText.Add(-damage, Color.red, 0f);
    }

    public void HealingHUDText(int heal) {
        if (mText)
            mText.Add(heal, Color.cyan, 0f);
    }

    public void InfectionHUDText(int infection) {
        if (mText)
            mText.Add(infection, Color.green, 0f);
    }
}
