/*
 * Shows one randomly chosen loading panel and, after at least minimumWaitingPeriod seconds, loads
 * GameInfo.sceneToLoad asynchronously.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    public GameObject[] loadingPanels;

    public float minimumWaitingPeriod = 1;

	// Use this for initialization
	void Start ()
    {
        GameInfo.gameInfo.cardsManager.isGettingCards = false;

        // Random.Range over 0 to Length-1, rounded to the nearest whole number, gives an index
        // between the first and the last panel.
        loadingPanels[Mathf.RoundToInt(Random.Range(0f, loadingPanels.Length - 1f))].SetActive(true);
        Invoke("LoadNextScene", minimumWaitingPeriod);
	}

    void LoadNextScene()
    {
        Application.LoadLevelAsync(GameInfo.gameInfo.sceneToLoad);
    }
}
