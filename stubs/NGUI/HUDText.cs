// Stand-in for the HUD Text add-on (HUDText, HUDRoot, UIFollowTarget). HUDText.Add records each
// floating text (numbers as NGUI prints them: "-25", "+10") in the shared `HUDText.log`, which the
// host and tests read; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public class Entry
    {
        public HUDText hud;
        public string text;
        public Color color;
    }

    public static readonly List<Entry> log = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        string text;
        if (obj is int || obj is float || obj is double || obj is long)
        {
            int val = (int)System.Math.Round(System.Convert.ToDouble(obj));
            text = val < 0 ? val.ToString() : "+" + val;
        }
        else text = obj == null ? "" : obj.ToString();
        log.Add(new Entry { hud = this, text = text, color = c });
    }
}

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    void Awake() { go = gameObject; }
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public bool destroyWithTarget = true;

    void Update()
    {
        // The target was set and has since been destroyed: the HUD element goes with it.
        if (destroyWithTarget && (object)target != null && target == null) Destroy(gameObject);
    }
}
