/*
 * Runs an infection effect for _duration seconds, then turns off emission on every child particle
 * system and destroys the root once the first system's own duration has also passed, so live
 * particles can fade out.
 */
using UnityEngine;

public class Infection : MonoBehaviour
{
    public int _plusInfection;
    public float _duration;

    public ParticleSystem[] _particle;
    public GameObject _rootObject;

    private float _time;

    void Start()
    {
        _particle = GetComponentsInChildren<ParticleSystem>();
    }

    void Update()
    {
        _time += Time.deltaTime;

        if(_time > _duration)
        {
            for (int i = 0; i < _particle.Length; i++)
            {
                ParticleSystem.EmissionModule emission = _particle[i].emission;
                emission.enabled = false;
            }
        }
        // Requires at least one child ParticleSystem, since index 0 is read every frame.
        if (_time > _duration + _particle[0].main.duration)
        {
            Destroy(_rootObject);
        }
    }
}
