/*
 * Splash step that waits time seconds and then routes the player. With no saved user it loads
 * loginScene directly. Saved users are logged into GameInfo and sent through "Loading" to
 * sceneToLoad. Company accounts first fetch their company IDs from the back end and store them.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadSceneAutomatically : MonoBehaviour
{
    public float time = 4;

    public string loginScene = string.Empty;
    public string sceneToLoad = string.Empty;

    GameInfo manager;

    // Use this for initialization
    void Start ()
    {
        manager = GameInfo.gameInfo;
        Invoke("NextScene", time);
    }

    void NextScene()
    {
        if (PlayerPrefsManager.GetLoggedUser() != null)
        {
            manager.Login();

            // Non-company users go straight on; company users must wait for the company list.
            if (PlayerPrefsManager.GetLoggedUser().accessType != AccessType.Company)
            {
                Debug.Log("loguei com " + PlayerPrefsManager.GetLoggedUser().email);
                GameInfo.gameInfo.sceneToLoad = sceneToLoad;
                Application.LoadLevel("Loading");
            }
            else
            {
                BackEndCalls func = BackEndCalls.GetUserCompanies;
                List<BackEndParameter> param = new List<BackEndParameter>();
                param.Add(new BackEndParameter("userID", PlayerPrefsManager.GetLoggedUser().ID.ToString()));
                StartCoroutine(StaticBackEnd.CallBackEndFunction(func, param, OnGetUserCompanies, OnGetUserCompaniesError,false));
            }
        }
        else
        {
            Application.LoadLevel(loginScene);
        }
    }

    //ve aonde estava para onde vai
    public void OnGetUserCompanies(List<int> result)
    {
        Debug.Log("loguei com company");

        for(int i = 0; i < result.Count; i++)
        {
            // Each returned company ID is saved against the logged-in user.
            PlayerPrefsManager.SetUserCompany(manager.user.ID, result[i]);
        }

        GameInfo.gameInfo.sceneToLoad = sceneToLoad;
        Application.LoadLevel("Loading");
    }

    public void OnGetUserCompaniesError()
    {
        // On failure the player still moves on, without the company list being stored.
        GameInfo.gameInfo.sceneToLoad = sceneToLoad;
        Application.LoadLevel("Loading");
    }

}
