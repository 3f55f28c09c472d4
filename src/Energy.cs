/*
 * Draws health and infection bars over this object with the immediate-mode GUI, reading the HP
 * component fetched once in Awake. Each OnGUI call projects the object's world position to screen
 * space and draws a bar only while its value is strictly between zero and its maximum, so full or
 * empty values show no bar.
 */
using UnityEngine;

public class Energy : MonoBehaviour
{
    private HP _hp;
    public Texture2D Bar_bg;
    public Texture2D Bar_hp;
    public Texture2D Bar_infection;
    public float pivot;

    void Awake()
    {
        _hp = GetComponent<HP>();
    }

    void OnGUI()
    {
        if (Camera.main)
        {
            Vector3 vscreen = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Vector3 obDir = (Camera.main.transform.position - transform.position).normalized;
            float dot = Vector3.Dot(obDir, Camera.main.transform.forward);
            // obDir points back at the camera, so the dot is below 0 only for objects in front of
            // it; behind it the screen point would be mirrored.
            if(dot < 0f)
            {
                if (_hp._hp < _hp._maxHP && _hp._hp > 0)
                {
                    // GUI y grows downward while screen y grows upward, hence Screen.height -
                    // vscreen.y; the 84-wide group is centred by -42, raised 100 pixels and
                    // shifted by pivot.
                    GUI.BeginGroup(new Rect(vscreen.x - 42, Screen.height - vscreen.y + -100 + pivot, 84, 17 + 11));
                    GUI.DrawTexture(new Rect(0, 0, 84, 9), Bar_bg);
                    // Fill width scales 80 pixels by the ratio: _hp 25 of _maxHP 100 gives 80 /
                    // 100 * 25 = 20 pixels.
                    GUI.DrawTexture(new Rect(2, 2, 80f / _hp._maxHP * _hp._hp, 5), Bar_hp);
                    GUI.EndGroup();
                }
                if(_hp._infection < _hp._maxInfection && _hp._infection > 0)
                {
                    GUI.BeginGroup(new Rect(vscreen.x - 42, Screen.height - vscreen.y + -100 + pivot, 84, 17 + 11));
                    // Same group rectangle as the health bar, but drawn 6 pixels lower, so both
                    // bars stack when both are shown.
                    GUI.DrawTexture(new Rect(0, 6, 84, 9), Bar_bg);
                    GUI.DrawTexture(new Rect(2, 8, 80f / _hp._maxInfection * _hp._infection, 5), Bar_infection);
                    GUI.EndGroup();
                }
            }
        }
    }
}
