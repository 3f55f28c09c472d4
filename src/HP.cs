/*
 * Plain per-unit store of level, health, infection and attack values.
 */
using UnityEngine;

public class HP : MonoBehaviour
{
	public int _level;
	public int _hp;
	public int _maxHP;
	public int _infection;
	public int _maxInfection;
	public int _attack;
}
