/*
 * Builds the achievements screen from the Achievements_GoogleFu table and shows the current user's
 * level, coupons, email, area and chosen favorite achievement. Start caches the grid position,
 * fills the labels and calls CreateAchievements. That method makes one list item per table row,
 * moves completed ones to the front and parents them under the grid. Update waits until
 * AchievementsManager is no longer fetching achievements before it shows the stored favorite's
 * sprite. If no favorite is stored, it adopts the last achieved one. SetFavorite changes the
 * favorite only for achievements whose stored progress is at least 100.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementsScreen : MonoBehaviour {

	public GameObject listItem;
	public Transform grid;

    public Image favorite;
    public Text cuponsLabel;
    public Text levelLabel;
    public Text achievementsLabel;
    public Text emailLabel;
    public Text areaLabel;

	private Vector3 gridPos;

    private AchievementsManager manager;

	private List<AchievementDisplay> achievementsList = new List<AchievementDisplay>();

    /// <summary>
    /// Set only once achievements are no longer being fetched, so the favorite sprite is applied a
    /// single time.
    /// </summary>
    private bool achievementsCreated;

	// Use this for initialization
	public void Start () {
        achievementsCreated = false;
        manager = GameInfo.gameInfo.GetComponent<AchievementsManager>();
		// Captured before CreateAchievements, which moves the grid back here every time it
		// rebuilds the list.
		gridPos = grid.position;

        User curUser = GameInfo.gameInfo.user;

        levelLabel.text = PlayerPrefsManager.GetLevel(curUser.ID).ToString();
        cuponsLabel.text = curUser.cupons.ToString();

        emailLabel.text = curUser.email;
        areaLabel.text = curUser.area;

		CreateAchievements();
	}

    void Update()
    {
        // A value of -1 means no favorite is stored. Other values are 1-based IDs, so ID 3 maps to
        // Rows[2].
        int favoriteAchievement = PlayerPrefsManager.GetFavoriteAchievement();

        if (!GameInfo.gameInfo.achievementsManager.isGettingAchievements && !achievementsCreated)
        {
            achievementsCreated = true;
            
            if (favoriteAchievement != -1)
            {
                for (int i = 0; i < manager.achievementsImages.Count; i++)
                {
                    // The sprite is found by name match against the row's _image. If several
                    // match, the last one wins. If none match, the favorite image stays as it was.
                    if(manager.achievementsImages[i].name == GoogleFu.Achievements_GoogleFu.Instance.Rows[favoriteAchievement - 1]._image)
                    {
                        favorite.sprite = manager.achievementsImages[i];
                    }
                }
            }
        }

        // This runs every frame. When there is no favorite and the last achievement ID is above 0,
        // that achievement becomes the favorite and the manager is told about it.
        if (favoriteAchievement == -1)
        {
            int lastAchievedAchievement = PlayerPrefsManager.GetLastAchievement();

            if (lastAchievedAchievement > 0)
            {

                PlayerPrefsManager.SetFavoriteAchievement(lastAchievedAchievement);

                for (int i = 0; i < manager.achievementsImages.Count; i++)
                {
                    if (manager.achievementsImages[i].name == GoogleFu.Achievements_GoogleFu.Instance.Rows[lastAchievedAchievement - 1]._image)
                    {
                        favorite.sprite = manager.achievementsImages[i];
                    }
                }

                manager.SetFavoriteAchievement();
            }
        }
    }

    public void SetFavorite(AchievementDisplay achievement, Sprite newImage)
    {
        // A progress of 100 or more counts as completed. Only completed achievements can be
        // chosen.
        if (PlayerPrefsManager.GetAchievement(GameInfo.gameInfo.user.ID, achievement.achievementID) >= 100)
        {
            AudioController.Play("button_next");

            favorite.sprite = newImage;
            PlayerPrefsManager.SetFavoriteAchievement(achievement.achievementID);

            manager.SetFavoriteAchievement();
        }
        else
        {
            AudioController.Play("button_back");

            Debug.Log("achievement locked");
        }
    }

    public void CreateAchievements()
    {
		// Destroys items from an earlier call so that rebuilding does not duplicate entries.
		for (int i = 0; i < achievementsList.Count; i++) 
		{
			Destroy(achievementsList[i].gameObject);
		}

		achievementsList = new List<AchievementDisplay>();

		for (int i = 0; i < GoogleFu.Achievements_GoogleFu.Instance.rowNames.Length; i++) 
		{
			GameObject item = Instantiate(listItem, Vector3.zero, Quaternion.identity) as GameObject;
			Sprite spr = null;
            for (int j = 0; j < manager.achievementsImages.Count; j++)
            {
                // If no image name matches the row, spr stays null and the item gets a null
                // sprite.
                if (manager.achievementsImages[j].name == GoogleFu.Achievements_GoogleFu.Instance.Rows[i]._image)
                {
                    spr = manager.achievementsImages[j];
                }
            }

            item.GetComponent<AchievementDisplay>().SetInfo(spr, 
				GoogleFu.Achievements_GoogleFu.Instance.Rows[i]._title, 
				GoogleFu.Achievements_GoogleFu.Instance.Rows[i]._description,
				int.Parse(GoogleFu.Achievements_GoogleFu.Instance.rowNames[i].Substring(3, (GoogleFu.Achievements_GoogleFu.Instance.rowNames[i].Length - 3)))
				);
			achievementsList.Add(item.GetComponent<AchievementDisplay>());
		}

		grid.position = gridPos;

        int userID = GameInfo.gameInfo.user.ID;

        int achievementCount = 0;

		//place all completed achievement first
		for (int i = 0; i < achievementsList.Count; i++) 
		{
			// Each completed achievement is removed and reinserted at index 0, which groups
			// completed items at the front of the list.
			if (PlayerPrefsManager.GetAchievement(userID, achievementsList[i].achievementID) >= 100)
			{
                achievementCount++;

                achievementsList[i].GetComponent<Image>().color = new Color(255, 255, 255, 255);
                achievementsList[i].image.color = new Color(255, 255, 255, 255);

                AchievementDisplay temp = achievementsList[i];
				achievementsList.Remove(achievementsList[i]);
				achievementsList.Insert(0, temp);
			}
		}

        // Example: 4 completed out of 20 rows shows "4 / 20".
        achievementsLabel.text = achievementCount + " / " + achievementsList.Count;

        for (int i = 0; i < achievementsList.Count; i++) 
		{
			// worldPositionStays false keeps each item's local layout, and items take their grid
			// order from the sorted list.
			achievementsList[i].transform.SetParent(grid, false);
		}
	}
}
