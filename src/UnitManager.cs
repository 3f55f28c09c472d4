/*
 * Exposes the last awakened instance as Instance; TutorialManager parents spawned zombies under
 * it.
 */
using UnityEngine;

public class UnitManager : MonoBehaviour {

	public static UnitManager Instance;

	void Awake() {
		Instance = this;
	}

}
