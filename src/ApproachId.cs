/*
 * Holds a player kind, an approach value and an id.
 */
using UnityEngine;

public class ApproachId : MonoBehaviour
{
	public KindPlayer _kindPlayer;
	public float _approach;
	public int _id;
}
