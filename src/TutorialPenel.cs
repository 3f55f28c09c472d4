/*
 * Starting after 3 seconds, shows a fixed hint through ColliderDisplayDamage every 5 seconds.
 */
using UnityEngine;

public class TutorialPenel : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("TutorialHanel", 3f, 5f);
    }

    void TutorialHanel()
    {
        GetComponent<ColliderDisplayDamage>().DamageHUDText("착지지점을 클릭하면 게임이 시작됩니다.");
    }
}
