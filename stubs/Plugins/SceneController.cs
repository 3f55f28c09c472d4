// Stand-in for the ItsHarshdeep loading-scene plugin's SceneController: LoadLevel loads the scene
// after the wait (no loading screen of its own). The wait counts unscaled frame time, so a paused
// game (timeScale 0) still leaves.
using System.Collections.Generic;
using UnityEngine;

namespace ItsHarshdeep.LoadingScene.Controller
{
    public class SceneController
    {
        public static void LoadLevel(string sceneName, float loadingSceneWaitTime = 0)
        {
            if (loadingSceneWaitTime <= 0f)
            {
                Engine.LoadScene(sceneName);
                return;
            }
            if (SceneControllerRunner.instance == null)
            {
                GameObject go = new GameObject("SceneControllerRunner");
                Object.DontDestroyOnLoad(go);
                SceneControllerRunner.instance = go.AddComponent<SceneControllerRunner>();
            }
            SceneControllerRunner.instance.pending.Add(new KeyValuePair<string, float>(sceneName, loadingSceneWaitTime));
        }
    }

    // Counts down the delayed loads; the first one due is loaded.
    public class SceneControllerRunner : MonoBehaviour
    {
        internal static SceneControllerRunner instance;
        internal List<KeyValuePair<string, float>> pending = new List<KeyValuePair<string, float>>();

        void Update()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                float left = pending[i].Value - Time.unscaledDeltaTime;
                if (left <= 0f)
                {
                    string scene = pending[i].Key;
                    pending.Clear();
                    Engine.LoadScene(scene);
                    return;
                }
                pending[i] = new KeyValuePair<string, float>(pending[i].Key, left);
            }
        }
    }
}
