using UnityEngine;

/// <summary>
/// The landed rocket takes zombie shots and bombs on its HP, as units do; at 0 the battle ends in
/// defeat.
/// </summary>
public class RocketAI : MonoBehaviour
{
    public HP _hp;

    private bool _check = true;

    void Awake()
    {
        _hp = GetComponent<HP>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ZombieProjectile")
        {
            _hp._hp -= other.GetComponent<Projectile>()._damage;
            Destroy(other.gameObject);
        }
        else if (other.tag == "ZombieBomb")
        {
            _hp._hp -= other.GetComponent<BombEffect>()._damage;
        }
        else if (other.tag == "ZombieBossBomb")
        {
            _hp._hp -= other.GetComponent<BossProjectile>()._damage;
        }

        // _check makes the defeat run once; a battle already won or lost is left as it is.
        if (_hp._hp <= 0 && _check && GameManager.Instance._gameState == GameState.Play)
        {
            _check = false;
            GameManager.Instance._gameState = GameState.FailEnd;
            UISetting.Instance.GameFail();
        }
    }
}
