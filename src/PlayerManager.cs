/*
 * Scene singleton holding the rocket transform, unit prefab lists by tier and a position object,
 * published through Instance in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public Transform _rocket;
    public List<GameObject> _commonUnit;
    public List<GameObject> _rareUnit;
    public List<GameObject> _legendUnit;
    public List<GameObject> _bossUnit;
    public GameObject _position;
    public static PlayerManager Instance = null;

    void Awake()
    {
        Instance = this;
    }
}
