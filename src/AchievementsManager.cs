/*
 * Reports achievement unlocks to a backend and then shows each newly unlocked achievement as a
 * timed pop-up. UnlockMultipleAchievements sends the IDs in one request. OnUnlockAchievements
 * resets the display queue, hands each result to PlayerPrefsManager.SaveAchievement with
 * OnAchievementCompletion as its callback, and schedules StartShowingAchievements.
 * OnAchievementCompletion queues the ID and posts a per-achievement update.
 * StartShowingAchievements then shows one queued ID per call and reschedules itself until the
 * queue is consumed.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleFu;
using System;

public class AchievementsManager : MonoBehaviour {

	/// <summary>
	/// IDs waiting to be shown; replaced by OnUnlockAchievements and appended to by
	/// OnAchievementCompletion.
	/// </summary>
	List<int> unlockedAchievements;
    public bool isGettingAchievements = false;
	public GameObject achievementPopUp;
	/// <summary>
	/// Index into unlockedAchievements of the next ID to display.
	/// </summary>
	int achievementsUnlockedCounter;
	public List<Sprite>achievementsImages;
    public float timeBetweenAchievements = 5;
    public string achievementSceneName = "APEX - Achievements";

    public void UnlockFirstAchievement()
    {
    }

    public void OnAchievementCompletion(int userID, int achievementID, int cupomReward)
    {
        unlockedAchievements.Add(achievementID);

        PlayerPrefsManager.SetLastAchievement(achievementID);
        SetFavoriteAchievement();

        List<BackEndParameter> parameters = new List<BackEndParameter>();

        parameters.Add(new BackEndParameter("userID", userID.ToString()));
        parameters.Add(new BackEndParameter("achievementID", achievementID.ToString()));
        // Completion is always reported as "100", i.e. fully complete.
        parameters.Add(new BackEndParameter("completePercentage", "100"));

        StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.UpdateAchievement, parameters, OnAchievementUpdated, OnAchievementUpdatedError, true));
    }

    public void OnAchievementUpdated(Achievement result = null)
    {
    }

	public void OnAchievementUpdatedError()
	{
		Debug.Log ("cannot update achievements");
	}

    public void OnNoAchievements()
    {
    }
    
    public void StartShowingAchievements()
    {
        // Ends the chain when there is no queue or every queued ID has been shown.
        if (unlockedAchievements == null || achievementsUnlockedCounter >= unlockedAchievements.Count)
        {
            isGettingAchievements = false;
            return;
        }

        GameObject newPopUp = Instantiate(achievementPopUp) as GameObject;
        newPopUp.transform.position = new Vector3(38, -550, 0);

        newPopUp.transform.SetParent(GameObject.Find("Canvas").transform, false);

        AudioController.Play("achievement");

		int rowID = -1;
		for(int i=0; i< Achievements_GoogleFu.Instance.Rows.Count;i++)
		{
			// Drops the first three characters of the row name and parses the rest as an integer,
			// so a name like "abc12" matches ID 12; if several rows match, the last one wins.
			if(int.Parse(Achievements_GoogleFu.Instance.rowNames[i].Substring(3,Achievements_GoogleFu.Instance.rowNames[i].Length-3)) 
			   == unlockedAchievements[achievementsUnlockedCounter])
			{
				rowID = i;
			}
		}

		Sprite sp = null;

		// Picks the sprite whose asset name equals the row's _image value; sp stays null if none
		// match.
		for(int i=0; i< achievementsImages.Count; i++)
		{
			if(achievementsImages[i].name == Achievements_GoogleFu.Instance.Rows[rowID]._image)
			{
				sp = achievementsImages[i];
			}
		}

		newPopUp.GetComponent<AchievementDisplay>().SetInfo(sp,
		                                                    Achievements_GoogleFu.Instance.Rows[rowID]._title,
		                                                    Achievements_GoogleFu.Instance.Rows[rowID]._description, unlockedAchievements[achievementsUnlockedCounter]);

		// Advanced before the check below so the next call shows the following ID.
		achievementsUnlockedCounter++;

        if (achievementsUnlockedCounter < unlockedAchievements.Count)
        {
			// Invoke calls by method name, so renaming the method breaks this. For example, with
			// three IDs and a delay of 5, pop-ups appear about 1, 6 and 11 seconds after
			// OnUnlockAchievements.
			Invoke("StartShowingAchievements", timeBetweenAchievements);
        }
        else
        {
            isGettingAchievements = false;
        }
    }

    public void UnlockMultipleAchievements(List<int> achievementIDs)
    {
        // Attempts a login, then re-checks the user because the request needs a user ID.
        if (GameInfo.gameInfo.user == null)
        {
            GameInfo.gameInfo.Login();
        }

        if (GameInfo.gameInfo.user != null)
        {
            isGettingAchievements = true;
        
            string stringAchievementIDs = string.Empty;

            for (int i = 0; i < achievementIDs.Count; i++)
            {
                stringAchievementIDs += achievementIDs[i] + ",";
            }    

            // Strips the trailing comma, so IDs 3 and 7 become "3,7," and then "3,7".
            stringAchievementIDs = stringAchievementIDs.Substring(0, stringAchievementIDs.Length - 1);
        
            List<BackEndParameter> parameters = new List<BackEndParameter>();

            parameters.Add(new BackEndParameter("userID", GameInfo.gameInfo.user.ID.ToString()));
            parameters.Add(new BackEndParameter("achievementIDs", stringAchievementIDs));

            StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.UpdateAchievements, parameters, OnUnlockAchievements, OnUnlockAchievementsError, true));
        }
        else
        {
            Debug.Log("please, Login first");
        }
    }

    public void OnUnlockAchievements(List<Achievement> result)
    {
		achievementsUnlockedCounter = 0;

        if (Application.loadedLevelName == achievementSceneName)
        {
        }

        // A fresh list, so IDs from an earlier batch are not shown again.
        unlockedAchievements = new List<int>();

        for (int i = 0; i < result.Count; i++)
        {
            PlayerPrefsManager.SaveAchievement(result[i].userID, result[i].achievementID, result[i].completePercentage, OnAchievementCompletion, OnNoAchievements);
        }


        if (Application.loadedLevelName == achievementSceneName)
        {
            // Re-runs the screen's Start so an open achievements screen picks up the newly saved
            // data.
            GameObject.Find("Achievements Screen").GetComponent<AchievementsScreen>().Start();
        }

        // The first pop-up is delayed by one second; later ones use timeBetweenAchievements.
        Invoke("StartShowingAchievements", 1f);
    }

	public void OnUnlockAchievementsError()
	{
		Debug.Log ("cannot unlock achievements");
	}

    public void SetFavoriteAchievement()
    {
        GameInfo.gameInfo.SetFavoriteAchievement();
    }
}
