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
        mText.Add(_string, Color.yellow, 0f);
    }

    public void DamageHUDText(int damage) {
        // Only this overload checks for a missing HUDText; damage is shown negated, so 25 appears
        // as -25.
        if (mText)
            mText.Add(-damage, Color.red, 0f);
    }

    public void HealingHUDText(int heal) {
        mText.Add(heal, Color.cyan, 0f);
    }

    public void InfectionHUDText(int infection) {
        mText.Add(infection, Color.green, 0f);
    }
}
