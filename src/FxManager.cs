/*
 * Publishes the FxManager component through a static field so other code can reach it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class FxManager : MonoBehaviour
{
	public static FxManager Instance;
	void Awake()
	{
		// Each Awake overwrites this, so the last instance to wake wins.
		Instance = this;
	}
}
