/*
 * Carries explosion damage; a zero duration leaves the root object alive instead of destroying it
 * after that many seconds.
 */
using UnityEngine;

public class BombEffect : MonoBehaviour
{
    public int _damage;
    public float _duration;
    public GameObject _rootObject;

    void Start()
    {
        if (_duration != 0)
        {
            Destroy(_rootObject, _duration);
        }
    }
}
