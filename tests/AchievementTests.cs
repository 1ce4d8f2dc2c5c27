/*
 * Drives an account through achievements and checks the HUD, the achievements screen, the unlock
 * pop-ups and what the back end stores. Most tests start from a sign-up, which already completes
 * Welcome, since the HUD title is Welcome and the count reads 1 / 4 right after it. Host commands
 * (call, click, wait) then act on the scene, and names, texts, sprites and colors are read back.
 * Because wait advances time, the pop-up test can pin the moment each pop-up appears.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : App
{
	[Fact]
	public void HudShowsTheAccountAndItsAchievement()
	{
		SignUp("joe@shop.com");
		Assert.Equal("joe", TextOf("GameInfo/Name"));
		Assert.Equal("Welcome", TextOf("GameInfo/Title"));
		Assert.Equal("ach_welcome", Find("GameInfo/Image").GetComponent<Image>().sprite.name);
		// Login is run again after the favorite changes, so the HUD is refilled from it; its title
		// and image then follow achievement 3 instead of Welcome.
		PlayerPrefsManager.SetFavoriteAchievement(3);
		Run("call GameInfo Login");
		Assert.Equal("1", TextOf("GameInfo/Level"));
		Assert.Equal("0", TextOf("GameInfo/Cupons"));
		Assert.Equal("Fan", TextOf("GameInfo/Title"));
		Assert.Equal("ach_fan", Find("GameInfo/Image").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void AchievementsScreenListsCompletedFirstAndSetsTheFavorite()
	{
		SignUp("joe@shop.com");
		Run("call GameInfo UnlockMultipleAchievements [3]", "click ToAchievements", "wait 1.1");
		Assert.Equal(Scenes.Achievements, Application.loadedLevelName);
		Transform grid = Find("Grid").transform;
		Assert.Equal(4, grid.childCount);
		// The two completed achievements, Fan and Welcome, come before the locked Collector, and
		// the grid holds all four entries.
		Assert.Equal(new[] { "Fan", "Welcome", "Collector" }, new[] { 0, 1, 2 }.Select(i => grid.GetChild(i).GetComponent<AchievementDisplay>().title.text));
		// A completed entry's color is built from 255 components, while a locked entry is
		// Color.gray.
		Assert.Equal(new Color(255, 255, 255, 255), grid.GetChild(1).GetComponent<Image>().color);
		Assert.Equal(Color.gray, grid.GetChild(2).GetComponent<Image>().color);
		// Welcome from sign-up plus the unlocked 3 make two of four, and the level shows 2,
		// against 1 on the HUD when only Welcome is done.
		Assert.Equal("2 / 4", TextOf("Achievements Screen/Count"));
		Assert.Equal("2", TextOf("Achievements Screen/Level"));
		Assert.Equal("joe@shop.com", TextOf("Achievements Screen/Email"));
		Assert.Equal("Food", TextOf("Achievements Screen/Area"));
		Assert.Equal(3, PlayerPrefsManager.GetFavoriteAchievement());
		// Clicking a completed entry makes it the favorite and updates this screen and the HUD
		// title. Clicking a locked entry only plays the back sound and prints the locked message,
		// so the favorite stays 1.
		Run("click Achievement#2");
		Assert.Equal(1, PlayerPrefsManager.GetFavoriteAchievement());
		Assert.Equal("ach_welcome", Find("Favorite").GetComponent<Image>().sprite.name);
		Assert.Equal("Welcome", TextOf("GameInfo/Title"));
		Assert.EndsWith("audio: button_next", Printed.Trim());
		Run("click Achievement#3");
		Assert.EndsWith("audio: button_back\nachievement locked", Printed.Trim().Replace("\r", ""));
		Assert.Equal(1, PlayerPrefsManager.GetFavoriteAchievement());
	}

	[Fact]
	public void UnlockedAchievementsAreRecordedAndShownOneAtATime()
	{
		SignUp("joe@shop.com");
		Run("wait 1");
		Assert.Equal("Welcome", TextOf("AchievementPopUp/Title"));
		Run("call GameInfo UnlockMultipleAchievements [2,3]");
		Assert.Equal(3, PlayerPrefsManager.GetLastAchievement());
		// 100 is the stored completion percentage of achievement 2 for the logged-in account.
		Assert.Equal(100, PlayerPrefsManager.GetAchievement(PlayerPrefsManager.GetLoggedUser().ID, 2));
		Run("wait 1");
		Assert.Equal("Collector", TextOf("AchievementPopUp/Title#2"));
		Assert.False(Shown("AchievementPopUp#3"));
		// Collector showed 1 s after the unlock, and Fan must wait 5 s after it: 4.9 s is too
		// little and 0.1 s more is enough, so the pop-ups come one after another.
		Run("wait 4.9");
		Assert.False(Shown("AchievementPopUp#3"));
		Run("wait 0.1");
		Assert.Equal("Fan", TextOf("AchievementPopUp/Title#3"));
		// With the queue emptied, the manager no longer reports that it is working through
		// achievements.
		Assert.False(GameInfo.gameInfo.achievementsManager.isGettingAchievements);
		List<Achievement> recorded = Ask<List<Achievement>>(BackEndCalls.UpdateAchievements, "userID", "2", "achievementIDs", "1,2,3");
		Assert.Equal(new[] { 1, 2, 3 }, recorded.Select(a => a.ID));
	}

	[Fact]
	public void OpenAchievementsScreenRefreshesOnUnlock()
	{
		SignUp("joe@shop.com");
		Run("click ToAchievements", "wait 1.1");
		Assert.Equal("1 / 4", TextOf("Achievements Screen/Count"));
		Run("call GameInfo UnlockMultipleAchievements [4]");
		Assert.Equal("2 / 4", TextOf("Achievements Screen/Count"));
		Assert.Equal(4, Find("Grid").transform.childCount);
	}

	[Fact]
	public void UnlockingWithoutAccountSendsNothing()
	{
		Run("call GameInfo UnlockMultipleAchievements [2]");
		Assert.Contains("please, Login first", Printed);
		Assert.Equal(-1, PlayerPrefsManager.GetLastAchievement());
		// An ID of 1 shows this is the first achievement record the back end stores, so the
		// refused unlock above stored nothing.
		Assert.Equal(1, Ask<Achievement>(BackEndCalls.UpdateAchievement, "userID", "1", "achievementID", "2", "completePercentage", "0").ID);
	}
}
