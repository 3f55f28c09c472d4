/*
 * Carries a heal amount and destroys the root object after _duration seconds.
 */
using UnityEngine;

public class Healing : MonoBehaviour
{
    public int _plusHeal;
    public float _duration;
    public GameObject _rootObject;

    void Start()
    {
        Destroy(_rootObject, _duration);
    }
}
