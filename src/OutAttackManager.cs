/*
 * Scene singleton exposing spawn transforms through Instance, set in Awake.
 */
using UnityEngine;

public class OutAttackManager : MonoBehaviour 
{
    public Transform[] _spawnPosition;
    public static OutAttackManager Instance = null;
	
    void Awake()
    {
        Instance = this;
    }
}
