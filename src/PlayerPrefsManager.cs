using System;
using Newtonsoft.Json;
using UnityEngine;
using GoogleFu;

/// <summary>
/// What the app keeps on the device, over PlayerPrefs.
/// </summary>
public static class PlayerPrefsManager {

	/// <summary>
	/// Null when nobody is logged in.
	/// </summary>
	public static User GetLoggedUser() {
		return PlayerPrefs.HasKey("loggedUser") ? JsonConvert.DeserializeObject<User>(PlayerPrefs.GetString("loggedUser")) : null;
	}

	public static void SaveLoggedUser(User user) {
		PlayerPrefs.SetString("loggedUser", JsonConvert.SerializeObject(user));
	}

	public static void SetUserCompany(int userID, int companyID) {
		PlayerPrefs.SetInt("company_" + userID + "_" + companyID, 1);
	}

	/// <summary>
	/// 1 when the company is the user's, else 0.
	/// </summary>
	public static int GetUserCompany(int userID, int companyID) {
		return PlayerPrefs.GetInt("company_" + userID + "_" + companyID);
	}

	public static void SetFavorite(int stickerID, int companyID) {
		PlayerPrefs.SetInt("favoriteCard_" + stickerID, 1);
	}

	public static void UnfavoriteSticker(int stickerID, int companyID) {
		PlayerPrefs.SetInt("favoriteCard_" + stickerID, 0);
	}

	/// <summary>
	/// Above zero when the card is a favourite.
	/// </summary>
	public static int GetFavoriteCard(int stickerID) {
		return PlayerPrefs.GetInt("favoriteCard_" + stickerID);
	}

	/// <summary>
	/// -1 when none was chosen.
	/// </summary>
	public static int GetFavoriteAchievement() {
		return PlayerPrefs.GetInt("favoriteAchievement", -1);
	}

	public static void SetFavoriteAchievement(int achievementID) {
		PlayerPrefs.SetInt("favoriteAchievement", achievementID);
	}

	/// <summary>
	/// -1 when none was completed.
	/// </summary>
	public static int GetLastAchievement() {
		return PlayerPrefs.GetInt("lastAchievement", -1);
	}

	public static void SetLastAchievement(int achievementID) {
		PlayerPrefs.SetInt("lastAchievement", achievementID);
	}

	public static int GetAchievement(int userID, int achievementID) {
		return PlayerPrefs.GetInt("achievement_" + userID + "_" + achievementID);
	}

	/// <summary>
	/// Stores the percentage. Reaching 100 from below calls onCompletion with the row's cupons;
	/// anything else calls onNo.
	/// </summary>
	public static void SaveAchievement(int userID, int achievementID, int percentage, Action<int, int, int> onCompletion, Action onNo) {
		int previous = GetAchievement(userID, achievementID);
		PlayerPrefs.SetInt("achievement_" + userID + "_" + achievementID, percentage);

		if (previous < 100 && percentage >= 100) {
			onCompletion(userID, achievementID, int.Parse(Achievements_GoogleFu.Instance.Rows[achievementID - 1]._cupons));
		}
		else {
			onNo();
		}
	}

	/// <summary>
	/// How many achievements the user has completed.
	/// </summary>
	public static int GetLevel(int userID) {
		int level = 0;
		for (int i = 0; i < Achievements_GoogleFu.Instance.Rows.Count; i++) {
			if (GetAchievement(userID, i + 1) >= 100) {
				level++;
			}
		}
		return level;
	}

	public static bool GetTutorial() {
		return PlayerPrefs.GetInt("tutorial") == 1;
	}

	public static void SetTutorial() {
		PlayerPrefs.SetInt("tutorial", 1);
	}

	public static bool GetDisclaimer() {
		return PlayerPrefs.GetInt("disclaimer") == 1;
	}

	public static void SetDisclaimer() {
		PlayerPrefs.SetInt("disclaimer", 1);
	}

	/// <summary>
	/// 1 when never set.
	/// </summary>
	public static float GetVolume() {
		return PlayerPrefs.GetFloat("volume", 1);
	}

	public static void SetVolume(float volume) {
		PlayerPrefs.SetFloat("volume", volume);
	}
}
