using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement, on the achievements screen or as a pop-up.
/// </summary>
public class AchievementDisplay : MonoBehaviour {
	public Image image;
	public Text title;
	public Text description;

	[System.NonSerialized] public int achievementID;

	public void SetInfo(Sprite _sprite, string _title, string _description, int _achievementID) {
		image.sprite = _sprite;
		title.text = _title;
		description.text = _description;
		achievementID = _achievementID;
	}

	public void OnClick() {
		GameObject.Find("Achievements Screen").GetComponent<AchievementsScreen>().SetFavorite(this, image.sprite);
	}
}
