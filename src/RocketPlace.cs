/*
 * Scene singleton holding rocket and boss spawn points, a collider and six waypoint arrays,
 * published through Instance in Awake. In the editor, OnDrawGizmos draws each array as an iTween
 * path when its flag is set: warkPosition in blue and the five zombieWarkPosition arrays in red.
 * Within this class the flags only switch that drawing.
 */
using UnityEngine;

public class RocketPlace : MonoBehaviour
{
    public Transform _spawnPosition;
    public Collider _collision;
    public Transform[] _bossSpawnPosition;
    public bool warkCheck;
    public Transform[] warkPosition;
    public bool zombieCheck;
    public Transform[] zombieWarkPosition;
    public bool zombieCheck1;
    public Transform[] zombieWarkPosition1;
    public bool zombieCheck2;
    public Transform[] zombieWarkPosition2;
    public bool zombieCheck3;
    public Transform[] zombieWarkPosition3;
    public bool zombieCheck4;
    public Transform[] zombieWarkPosition4;
    public static RocketPlace Instance = null;

    void Awake()
    {
        Instance = this;
    }

    void OnDrawGizmos()
    {
        if (warkCheck == true)
        {
            iTween.DrawPath(warkPosition, Color.blue);
        }
        if(zombieCheck == true)
        {
            iTween.DrawPath(zombieWarkPosition, Color.red);
        }
        if(zombieCheck1 == true)
        {
            iTween.DrawPath(zombieWarkPosition1, Color.red);
        }
        if(zombieCheck2 == true)
        {
            iTween.DrawPath(zombieWarkPosition2, Color.red);
        }
        if(zombieCheck3 == true)
        {
            iTween.DrawPath(zombieWarkPosition3, Color.red);
        }
        if(zombieCheck4 == true)
        {
            iTween.DrawPath(zombieWarkPosition4, Color.red);
        }
    }
}
