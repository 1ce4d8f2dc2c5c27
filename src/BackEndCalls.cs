//Functions available on the back end
[System.Serializable]
public enum BackEndCalls
{
	NewUser = 0,
	UpdateUser = 1,
	SelectSingleUser = 2,
	Login = 3,
	NewSticker = 4,
	GiveAllStickers = 5,
	GiveAnySticker = 6,
	/// <summary>
	/// UnlockCards.GiveStickers sends this with an email and a comma-joined stickerIDs string, such
	/// as "3,7".
	/// </summary>
	GiveAnyStickers = 7,
	GiveCompanySticker = 8,
	GiveCompanyStickers = 9,
	/// <summary>
	/// UnlockCards.PrepareStickers sends this with an email; its reply arrives as a list of
	/// Sticker.
	/// </summary>
	GetUserStickers = 10,
	ListAllUsers = 11,
	ListAllUsersWithSticker = 12,
	ListAllUsersWithoutSticker = 13,
	GiveCuponToUser = 14,
	UpdateAchievement = 15,
	GetAchievement = 16,
	GetUserAchievements = 17,
	UserExists = 18,
	UnlockAll = 19,
	DefineCompany = 20,
	ChangeAccessType = 21,
	GetUserCompanies = 22,
	UpdateAchievements = 23,
}
