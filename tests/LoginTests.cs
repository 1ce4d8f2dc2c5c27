/*
 * Drives the login scene through the App base class, which runs scripted commands and then checks
 * the scene reached, the popups shown, what PlayerPrefsManager saved and what the back end reports
 * through Ask. Each test starts from ToLogin or a start-up wait and types into inputs or clicks
 * buttons by object name, so the order of the Run commands is the order a user would act in.
 * Back-end state from AddClient or ChangeAccessType is set before the email is submitted, because
 * that submission is the step the assertions measure.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : App
{
	[Fact]
	public void NewAccountIsCreatedLoggedInAndGetsItsFirstAchievement()
	{
		ToLogin();
		// A new address with an area chosen leads to the confirmation popup, not a direct login,
		// and the area picked here is the one the saved user's area must read below.
		Run("type EmailInput joe@shop.com", "click ChooseFood", "click Next");
		Assert.True(Shown("EmailConfirmationPopUp"));
		Run("click Confirm");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Assert.True(Find("Canvas 2D").GetComponent<CanvasGroup>().blocksRaycasts);
		User user = PlayerPrefsManager.GetLoggedUser();
		Assert.Equal("joe@shop.com", user.email);
		Assert.Equal("Food", user.area);
		Assert.Equal(AccessType.Client, user.accessType);
		// Achievement 1 is checked both in local storage and on the server, so a gap on either
		// side fails the test.
		Assert.Equal(100, PlayerPrefsManager.GetAchievement(user.ID, 1));
		Assert.Equal(100, Ask<Achievement>(BackEndCalls.UpdateAchievement, "userID", user.ID.ToString(), "achievementID", "1", "completePercentage", "100").completePercentage);
	}

	[Fact]
	public void DisclaimerHoldsTheNextButtonUntilAccepted()
	{
		// Four seconds is when the first scene hands over to login (StartTests brackets this), and
		// the disclaimer is up at that point.
		Run("wait 4");
		Assert.True(Shown("Disclaimer"));
		Assert.False(Find("Next").GetComponent<Button>().interactable);
		// The short wait lets the accept take effect before the button is read again.
		Run("click Accept", "wait 0.1");
		Assert.True(Find("Next").GetComponent<Button>().interactable);
		Assert.True(PlayerPrefsManager.GetDisclaimer());
	}

	[Fact]
	public void EmailIsCheckedBeforeTheServerIsAsked()
	{
		ToLogin();
		Run("type EmailInput joe@", "click Next");
		Assert.True(Shown("WrongEmailPopUp"));
		// A malformed address is rejected locally and the shown email text stays empty.
		Assert.Equal("", TextOf("LoginManager/Email"));
		Run("type EmailInput joe@shop.com", "click Next");
		// With a valid address but no area chosen, the business popup appears instead of
		// confirmation, and the server still has no such user, so nothing was created.
		Assert.True(Shown("EmptyBusinessPopUp"));
		Assert.False(Shown("EmailConfirmationPopUp"));
		Assert.False(Ask<bool>(BackEndCalls.UserExists, "email", "joe@shop.com"));
	}

	[Fact]
	public void KnownClientLogsInAtOnce()
	{
		AddClient();
		ToLogin();
		Run("type EmailInput " + ClientEmail, "click Next");
		// A known client skips confirmation and goes straight to Loading, and the last achievement
		// stays at its unset default of -1.
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		Assert.Equal("ann", TextOf("GameInfo/Name"));
		Assert.Equal(-1, PlayerPrefsManager.GetLastAchievement());
	}

	[Fact]
	public void AccountWithPasswordNeedsTheRightOne()
	{
		ToLogin();
		Run("type EmailInput " + AdminEmail, "click Next");
		Assert.True(Shown("RequirePasswordPopUp"));
		Run("type PasswordInput wrong", "click EnterPassword");
		Assert.True(Shown("WrongPasswordPopUp"));
		// A wrong password saves no user, and the retry in the same popup then succeeds.
		Assert.Null(PlayerPrefsManager.GetLoggedUser());
		Run("type PasswordInput " + AdminPassword, "click EnterPassword");
		Assert.Equal(AccessType.Admin, PlayerPrefsManager.GetLoggedUser().accessType);
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
	}

	[Fact]
	public void CompanyAccountStoresItsCompanies()
	{
		// Access type 2 with companies 1 and 2 is set before login, so GetUserCompany reads 1 for
		// both of those company IDs afterwards.
		Ask<bool>(BackEndCalls.ChangeAccessType, "email", AdminEmail, "password", "pw", "accessType", "2", "companiesIDs", "1,2");
		ToLogin();
		Run("type EmailInput " + AdminEmail, "click Next", "type PasswordInput pw", "click EnterPassword");
		Assert.Equal(1, PlayerPrefsManager.GetUserCompany(1, 1));
		Assert.Equal(1, PlayerPrefsManager.GetUserCompany(1, 2));
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
	}

	[Fact]
	public void NoServerShowsNoConnection()
	{
		ToLogin();
		// The shared address is changed only after login is reached, so the next call has no
		// server to answer and the scene stays on login.
		StaticBackEnd.address = "http://127.0.0.1:1/";
		Run("type EmailInput joe@shop.com", "click Next");
		Assert.True(Shown("NoConnectionPopUp"));
		Assert.Equal(Scenes.Login, Application.loadedLevelName);
	}
}
