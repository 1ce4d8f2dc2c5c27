/*
 * Button handler that plays an optional sound, unloads unused assets and then loads the "Loading"
 * scene, which opens sceneName.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public string sceneName;
    public string audioName;

    public void OnClick()
    {
        Resources.UnloadUnusedAssets();

        if(audioName != string.Empty)
            AudioController.Play(audioName);

        if (!sceneName.Equals(string.Empty))
        {
            GameInfo.gameInfo.sceneToLoad = sceneName;
            Application.LoadLevel("Loading");
        }
        else
        {
            // An empty sceneName reloads the current scene through the same loading path.
            GameInfo.gameInfo.sceneToLoad = Application.loadedLevelName;
            Application.LoadLevel("Loading");
        }
    }

    public void OnClickWithDelay(float delay)
    {
        Invoke("OnClick", delay);
    }

}
