/*
 * Immediately loads the Lobby scene through SceneController on start.
 */
using UnityEngine;
using ItsHarshdeep.LoadingScene.Controller;

public class LanguageReset : MonoBehaviour
{
    void Start()
    {
        SceneController.LoadLevel("Lobby", 0);
    }
}
