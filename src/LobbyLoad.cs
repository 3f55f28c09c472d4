/*
 * Sets up the start screen: Start fills the start label with localized string 44 and the version
 * label from VerifyManager, and logs the system language in debug mode; each button plays a sound,
 * then either loads the Lobby scene or opens an external page.
 */
using UnityEngine;
using UnityEngine.UI;
using ItsHarshdeep.LoadingScene.Controller;

public class LobbyLoad : MonoBehaviour
{
    public UILabel _ver;
    public UILabel _gameStartLabel;

    void Start()
    {
        _gameStartLabel.text = Language.Instance.StringLocal(44);

        _ver.text = "Ver . " + (SingletonDontDestroy<VerifyManager>.Instance._ver);

        if (SingletonDontDestroy<VerifyManager>.Instance._debug)
        {
            Debug.Log(Application.systemLanguage.ToString());
        }
    }

    public void GameStart()
    {
        SoundManager.Instance.PlaySound("UI/FX0149"); 

        SceneController.LoadLevel("Lobby", 0f);
    }

    public void FaceBook()
    {
        SoundManager.Instance.PlaySound("UI/FX0149");

        Application.OpenURL("https://www.facebook.com/example-game-page/");
    }
}
