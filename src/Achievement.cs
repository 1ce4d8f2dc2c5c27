/*
 * Serializable record tying a user to an achievement, with its completion percentage and prize
 * state, filled in field by field through SetInfo.
 */
using UnityEngine;

[System.Serializable]
public class Achievement {
	public int ID;
	public int userID;
	public int achievementID;
	public int completePercentage;
	public int receivedPrize;

	public Achievement () {
	}

	/// <summary>
	/// Passing -1 leaves a field as it is, so -1 itself can never be stored through this method.
	/// </summary>
	public void SetInfo(int _ID = -1, int _userID = -1, int _achievementID = -1, int _completePercentage = -1, int _receivedPrize = -1) {
		if (_ID != -1) {
			ID = _ID;
		}
		if (_userID != -1) {
			userID = _userID;
		}
		if (_achievementID != -1) {
			achievementID = _achievementID;
		}
		if (_completePercentage != -1) {
			completePercentage = _completePercentage;
		}
		if (_receivedPrize != -1) {
			receivedPrize = _receivedPrize;
		}
	}
}
