/*
 * Checks the admin screen: listing and searching accounts, giving all or chosen cards, changing an
 * account's role, which buttons each role sees, and the back-end display pop-ups. Most tests add a
 * client, log in as admin and move to the Admin scene. They then drive it with click, type and
 * wait commands and confirm results by asking the back end directly. A #n suffix picks the n-th
 * object of that name, so User#1 and User#2 are the admin and the client in list order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdminTests : App
{
	/// <summary>
	/// The client's address contains "ann", which the search below uses to leave only this account
	/// listed.
	/// </summary>
	const string Ann = ClientEmail;

	/// <summary>
	/// The 1.2 s wait lets the scene change finish before the loaded scene name is checked.
	/// </summary>
	void ToAdminScreen()
	{
		AddClient();
		LogInAdmin();
		Run("click ToAdmin", "wait 1.2");
		Assert.Equal(Scenes.Admin, Application.loadedLevelName);
	}

	/// <summary>
	/// Counts the stickers the back end lists for the address, independent of what the screen
	/// shows.
	/// </summary>
	static int Owned(string email)
	{
		return Ask<List<Sticker>>(BackEndCalls.GetUserStickers, "email", email).Count;
	}

	[Fact]
	public void AdminScreenListsAccountsAndGivesAllCards()
	{
		ToAdminScreen();
		Assert.Equal(AdminEmail, TextOf("User#1"));
		Assert.Equal(Ann, TextOf("User#2"));
		Run("type UserSearchField ann", "wait 0.5");
		Assert.Equal(Ann, TextOf("User#1"));
		Assert.False(Shown("User#2"));
		Run("click User");
		Assert.Equal(Ann, TextOf("SelectedUser"));
		Assert.Equal(Ann, TextOf("EnableStaffName"));
		Assert.True(Find("UnlockAllForOne").GetComponent<Button>().interactable);
		// Each account starts with 5 cards. Giving all to the selected one raises only Ann to 20,
		// and the admin stays at 5 until UnlockAll raises it to 20 as well.
		Assert.Equal(5, Owned(Ann));
		Run("click UnlockAllForOne");
		Assert.Equal(20, Owned(Ann));
		Assert.Equal(5, Owned(AdminEmail));
		Assert.True(Shown("CardsUnlocked"));
		Run("click CardsUnlockedOK", "click UnlockAll");
		Assert.Equal(20, Owned(AdminEmail));
		Assert.True(Shown("CardsUnlocked"));
		Run("click Menu", "wait 1.1");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
	}

	[Fact]
	public void AdminButtonsFollowTheLoggedRole()
	{
		// Each character stands for one button, in the order unlock all, unlock all for one,
		// unlock specific, turn into staff; + means the button is active.
		Dictionary<AccessType, string> expected = new Dictionary<AccessType, string>
		{
			{ AccessType.Client, "----" }, { AccessType.Promoter, "-++-" }, { AccessType.Company, "--+-" }, { AccessType.Admin, "++++" },
		};
		foreach (KeyValuePair<AccessType, string> role in expected)
		{
			PlayerPrefsManager.SaveLoggedUser(new User { ID = 1, email = AdminEmail, accessType = role.Key });
			// The scene is loaded again for each role, so the buttons are set from the user just
			// saved.
			Run("load " + Scenes.Admin);
			AdminScreen admin = Find("AdminScreen").GetComponent<AdminScreen>();
			GameObject[] buttons = { admin.unlockAllCardsButton, admin.unlockAllCardsForOneButton, admin.unlockSpecificCardsButton, admin.turnIntoStaffButton };
			Assert.Equal(role.Value, string.Concat(buttons.Select(b => b.activeSelf ? "+" : "-")));
		}
	}

	[Fact]
	public void RoleChangeMakesACompanyAccount()
	{
		ToAdminScreen();
		Run("click User#2", "click EnableStaff");
		TurnAdminButton staff = Find("TurnAdmin").GetComponent<TurnAdminButton>();
		Assert.Equal(staff.chosenColor, staff.promoterImage.color);
		// Choosing Company and confirming lists the companies to pick from and swaps the highlight
		// from the promoter image to the company image.
		Run("click Company", "click ConfirmRole");
		Assert.Equal(new[] { "Acme Coffee", "Blue Bikes" }, new[] { TextOf("CompanyButton/Name#1"), TextOf("CompanyButton/Name#2") });
		Assert.Equal(staff.chosenColor, staff.companyImage.color);
		Assert.Equal(staff.defaultColor, staff.promoterImage.color);
		Assert.False(staff.companyEnterConfimPassword.interactable);
		// A password alone leaves Enter disabled; it becomes usable only once a company is also
		// picked, which also highlights that company's button.
		Run("type CompanyPasswordField pw", "wait 0.1");
		Assert.False(staff.companyEnterConfimPassword.interactable);
		Run("click CompanyButton#2", "wait 0.1");
		Assert.Equal(staff.chosenColor, Find("CompanyButton#2").GetComponent<Image>().color);
		Assert.True(staff.companyEnterConfimPassword.interactable);
		Run("click CompanyEnterConfirmPassword");
		// Enter copies the typed password into the confirm field before Yes applies the change.
		Assert.Equal("pw", TextOf("ConfirmPasswordField"));
		Run("click Yes");
		Assert.Equal("Company", TextOf("AccessType"));
		User ann = Ask<User>(BackEndCalls.Login, "email", Ann, "password", "pw");
		Assert.Equal(AccessType.Company, ann.accessType);
		// The company picked as the second button is stored as the account's only company, ID 2.
		Assert.Equal(new List<int> { 2 }, Ask<List<int>>(BackEndCalls.GetUserCompanies, "userID", ann.ID.ToString()));
	}

	[Fact]
	public void OtherRolesNeedOnlyAPassword()
	{
		ToAdminScreen();
		// Non-company roles go straight to the password pop-up. Enter follows whether the field
		// has text, so clearing it disables Enter again.
		Run("click User#2", "click EnableStaff", "click Admin", "click ConfirmRole");
		Assert.True(Shown("PasswordPopUp"));
		Button enter = Find("EnterConfirmPassword").GetComponent<Button>();
		Assert.False(enter.interactable);
		Run("type PasswordField boss", "wait 0.1");
		Assert.True(enter.interactable);
		Run("type PasswordField ", "wait 0.1");
		Assert.False(enter.interactable);
		Run("type PasswordField boss", "wait 0.1", "click EnterConfirmPassword", "click Yes");
		Assert.Equal("Admin", TextOf("AccessType"));
		Assert.Equal(AccessType.Admin, Ask<User>(BackEndCalls.Login, "email", Ann, "password", "boss").accessType);
	}

	[Fact]
	public void ChosenCardsAreGiven()
	{
		ToAdminScreen();
		Run("click User#2", "click UnlockCard");
		// One row per company, in this order; the first company's row has no second card.
		Assert.Equal(new[] { "Rio Samba", "Sao Paulo Pizza", "Bahia Beach", "Acme Coffee", "Blue Bikes" }, Enumerable.Range(1, 5).Select(i => TextOf("CardRow/Company#" + i)));
		Assert.False(Find("CardRow#1").transform.FindChild("SecondCard").gameObject.activeSelf);
		// A card click toggles its selection: gray while chosen, white again when clicked a second
		// time. GiveCards is usable only while some card is chosen.
		Run("click CardRow/FirstCard#4");
		Assert.Equal(Color.gray, Find("CardRow/FirstCard#4").GetComponent<Image>().color);
		Assert.True(Find("GiveCards").GetComponent<Button>().interactable);
		Run("click CardRow/FirstCard#4");
		Assert.Equal(Color.white, Find("CardRow/FirstCard#4").GetComponent<Image>().color);
		Assert.False(Find("GiveCards").GetComponent<Button>().interactable);
		Run("click CardRow/FirstCard#4", "click CardRow/SecondCard#2", "click GiveCards");
		List<Sticker> owned = Ask<List<Sticker>>(BackEndCalls.GetUserStickers, "email", Ann);
		// The two chosen cards reach the account as stickers 2 and 7.
		Assert.Contains(owned, s => s.ID == 2);
		Assert.Contains(owned, s => s.ID == 7);
		Assert.True(Shown("CardsUnlocked"));
		// Given cards can't be chosen again, and the list still holds all five rows.
		Assert.False(Find("CardRow/FirstCard#4").GetComponent<Button>().interactable);
		Assert.False(Find("CardRow/SecondCard#2").GetComponent<Button>().interactable);
		Assert.Equal(5, Find("CardRows").transform.childCount);
	}

	[Fact]
	public void CompanyAccountGivesOnlyItsCompaniesCards()
	{
		// The admin's own account is first changed, with access type 2 and company 2, so the card
		// list below shows only that company.
		Ask<bool>(BackEndCalls.ChangeAccessType, "email", AdminEmail, "password", AdminPassword, "accessType", "2", "companiesIDs", "2");
		ToAdminScreen();
		Run("click User#2", "click UnlockCard");
		Assert.Equal("Blue Bikes", TextOf("CardRow/Company"));
		Assert.False(Shown("CardRow#2"));
	}

	[Fact]
	public void BackEndResultsFillTheirPopUps()
	{
		// The back-end display scene is loaded on its own, with no login, and its pop-ups are
		// filled by calls that pass JSON.
		Run("load " + Scenes.BackEnd, "call BackEndDisplay ShowFailurePopUp");
		UILabel result = Find("BooleanPopUp/result").GetComponent<UILabel>();
		Assert.Equal("Failure", result.text);
		// Failure shows in red and Success in green, on the same label.
		Assert.Equal(new Color(1, 0, 0), result.color);
		Run("call BackEndDisplay ShowSuccessPopUp");
		Assert.Equal("Success", result.text);
		Assert.Equal(new Color(0, 1, 0), result.color);
		Run("call BackEndDisplay ShowUser {\"ID\":4,\"email\":\"a@b.c\",\"password\":\"0\",\"accessType\":2,\"cupons\":7}",
			"call BackEndDisplay ShowUsers [{\"ID\":1,\"email\":\"a@b.c\",\"accessType\":3},{\"ID\":2,\"email\":\"d@e.f\"}]",
			"call BackEndDisplay ShowStickers [{\"ID\":3,\"cardType\":7,\"companyID\":1},{\"ID\":9,\"cardType\":1,\"companyID\":101}]",
			"call BackEndDisplay ShowSticker {\"ID\":3,\"cardType\":7,\"companyID\":1}",
			"call BackEndDisplay ShowAchievement {\"ID\":5,\"userID\":2,\"achievementID\":1,\"completePercentage\":100}",
			"call BackEndDisplay ShowRequirePasswordPopUp");
		string Label(string path) => Find(path).GetComponent<UILabel>().text;
		Assert.Equal("4 a@b.c 2 7", string.Join(" ", Label("UserPopUp/ID"), Label("UserPopUp/email"), Label("UserPopUp/accessType"), Label("UserPopUp/cupons")));
		// User lists join fields with " | ", with separators at both ends. An account sent without
		// accessType shows 0.
		Assert.Equal(" | a@b.c | d@e.f | ", Label("UsersPopUp/email"));
		Assert.Equal(" | 3 | 0 | ", Label("UsersPopUp/accessType"));
		// Sticker IDs are followed by " | " only, with none before, and are also kept as a list on
		// the manager.
		Assert.Equal("3 | 9 | ", Label("StickersPopUp/ID"));
		Assert.Equal(new List<int> { 3, 9 }, Find("BackEndDisplay").GetComponent<BackEndDisplayManager>().userStickersIDs);
		Assert.Equal("7", Label("StickerPopUp/cardType"));
		Assert.Equal("100", Label("AchievementPopUp/completePercentage"));
		Assert.True(Shown("RequirePasswordPopUp"));
	}
}
