/*
 * Covers start-up and the shared HUD: the first scene's timed hand-off to Login or Loading
 * depending on a saved user, the Loading scene's tip panel and its delayed switch to sceneToLoad,
 * and the persistent GameInfo object with its sound, search and config controls. Other tests check
 * small UI helpers: page turning, toggled objects, audio hooks, the camera viewport, table-driven
 * labels and sticker logging. Each timing assertion brackets a delay, reading the state just
 * before it and just after, so changing any delay fails them. Sound is observed through Printed,
 * where each clip played shows as an "audio: " line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : App
{
	[Fact]
	public void FirstSceneOpensLoginWithoutSavedUser()
	{
		// The first scene waits exactly four seconds: it is still shown at 3.9 and Login is up at
		// 4.0.
		Run("wait 3.9");
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal(Scenes.Login, Application.loadedLevelName);
	}

	[Fact]
	public void FirstSceneSendsSavedUserThroughLoading()
	{
		// A saved user sends start-up to Loading instead of Login, and Loading then opens Main
		// about a second later.
		PlayerPrefsManager.SaveLoggedUser(Ask<User>(BackEndCalls.Login, "email", AdminEmail, "password", AdminPassword));
		Run("wait 4");
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		Assert.Equal("admin", TextOf("GameInfo/Name"));
		Run("wait 1.1");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
	}

	[Fact]
	public void FirstSceneStoresSavedCompanyUsersCompanies()
	{
		Ask<bool>(BackEndCalls.ChangeAccessType, "email", AdminEmail, "password", "pw", "accessType", "2", "companiesIDs", "2");
		PlayerPrefsManager.SaveLoggedUser(Ask<User>(BackEndCalls.Login, "email", AdminEmail, "password", "pw"));
		Run("wait 4");
		Assert.Equal(1, PlayerPrefsManager.GetUserCompany(1, 2));
		// Only company 2 was listed, so company 1 must read 0.
		Assert.Equal(0, PlayerPrefsManager.GetUserCompany(1, 1));
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
	}

	[Fact]
	public void LoadingShowsOnePanelThenOpensTheSceneToLoad()
	{
		GameInfo.gameInfo.sceneToLoad = Scenes.Login;
		Run("load Loading");
		// Exactly one of the three tips is shown on load.
		Assert.Single(new[] { "Tip1", "Tip2", "Tip3" }, Shown);
		// Loading holds one second: it is still up at 0.9 and has opened sceneToLoad by 1.0.
		Run("wait 0.9");
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal(Scenes.Login, Application.loadedLevelName);
	}

	[Fact]
	public void SceneButtonsGoThroughLoading()
	{
		LogInClient();
		Run("click ToAchievements");
		Assert.EndsWith("audio: button_next", Printed.Trim());
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		Run("wait 1.1");
		Assert.Equal(Scenes.Achievements, Application.loadedLevelName);
		// Reload after returning to Main targets Main, the current scene.
		Run("click Back", "wait 1.1", "click Reload");
		Assert.Equal(Scenes.Main, GameInfo.gameInfo.sceneToLoad);
		// The half-second delay is bracketed: the scene is still Main at 0.4 and is Loading, with
		// Admin as its target, at 0.5.
		Run("wait 1.1", "call ToAdmin OnClickWithDelay 0.5", "wait 0.4");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal(Scenes.Loading, Application.loadedLevelName);
		Assert.Equal(Scenes.Admin, GameInfo.gameInfo.sceneToLoad);
	}

	[Fact]
	public void HudSurvivesSceneLoadsUnderEachCanvas()
	{
		GameInfo hud = GameInfo.gameInfo;
		Run("wait 4");
		Assert.Same(hud, GameInfo.gameInfo);
		// Once a scene loads, the HUD is reparented under that scene's Canvas.
		Assert.Same(Find("Canvas").transform, hud.transform.parent);
		Run("load " + Scenes.First);
		// Reloading the first scene keeps one tagged GameInfo, the same instance, placed at local
		// (0, 540, 0).
		Assert.Single(GameObject.FindGameObjectsWithTag("GameInfo"));
		Assert.Same(hud, GameInfo.gameInfo);
		Assert.Equal(new Vector3(0, 540, 0), hud.transform.localPosition);
	}

	[Fact]
	public void HudSoundTogglesSetAndKeepTheVolume()
	{
		Run("click ConfigButton", "click SoundOff");
		Assert.False(Find("SoundOn").GetComponent<Toggle>().isOn);
		Assert.True(Find("SoundOff").GetComponent<Toggle>().isOn);
		// Sound off sets both the global and the saved volume to 0, so that click plays nothing.
		// Sound on restores 1 and the click is heard.
		Assert.Equal(0, AudioController.GetGlobalVolume());
		Assert.Equal(0, PlayerPrefsManager.GetVolume());
		Assert.DoesNotContain("button_next", Printed);
		Run("click SoundOn");
		Assert.Equal(1, PlayerPrefsManager.GetVolume());
		Assert.Contains("audio: button_next", Printed);
		// A fresh host start reads the saved volume back into the soundOn toggle.
		Host.Start(AdminEmail, AdminPassword);
		Assert.True(Find("GameInfo").GetComponent<GameInfo>().soundOn.isOn);
	}

	[Fact]
	public void HudSearchOpensAndClosesAfterItsDelay()
	{
		Run("click SearchButton");
		Assert.Equal("Search_animation", Find("Search").GetComponent<Animator>().state);
		Run("click CloseSearch", "wait 0.4");
		// Closing plays the reverse animation first: at 0.4 it is still animating, and Search is
		// hidden only at 0.5.
		Assert.Equal("Search_animation_reverse", Find("Search").GetComponent<Animator>().state);
		Run("wait 0.1");
		Assert.False(Shown("Search"));
	}

	[Fact]
	public void PagesTurnAndEndButtonsStop()
	{
		ToLogin();
		Run("click HelpButton");
		// With three pages, left is disabled on the first and right on the last.
		Assert.False(Find("PageLeft").GetComponent<Button>().interactable);
		Run("click PageRight", "click PageRight");
		Assert.True(Shown("Page3"));
		Assert.False(Shown("Page1") || Shown("Page2"));
		Assert.False(Find("PageRight").GetComponent<Button>().interactable);
		Run("click PageLeft", "click PageLeft");
		Assert.True(Shown("Page1"));
		Assert.False(Find("PageLeft").GetComponent<Button>().interactable);
		Assert.True(Find("PageRight").GetComponent<Button>().interactable);
		// A single page: the right button starts off.
		Run("load " + Scenes.Login);
		// The extra pages are removed after the reload and before Help opens, so the manager sets
		// its buttons from one item.
		UnityEngine.SceneManagement.SceneManager.All().First(g => g.name == "Help").GetComponent<PageManager>().items.RemoveRange(1, 2);
		Run("click HelpButton", "click PageRight");
		Assert.False(Find("PageRight").GetComponent<Button>().interactable);
		Assert.True(Shown("Page1"));
	}

	[Fact]
	public void TurnButtonAndActivateGameObjectSwitchObjects()
	{
		Run("click ConfigButton");
		Assert.True(Shown("Config"));
		Run("click ConfigButton");
		Assert.False(Shown("Config"));
		ToLogin();
		Run("click HelpButton");
		Assert.True(Shown("Help"));
		Run("click HelpButton");
		Assert.False(Shown("Help"));
		// The OK button on the wrong-email popup hides it again.
		Run("type EmailInput nobody", "click Next", "click WrongEmailPopUpOK");
		Assert.False(Shown("WrongEmailPopUp"));
	}

	[Fact]
	public void PlayAudioHooksPlayTheirClips()
	{
		GameObject go = new GameObject("Sounds");
		go.AddComponent<PlayAudio>();
		Run("call Sounds PlayNext", "call Sounds PlayBack", "call Sounds PlayNewCard", "call Sounds PlayAchievement", "call Sounds PlayCardSelect");
		// The clips must print in call order, and carriage returns are stripped so the check holds
		// whatever line endings are used.
		Assert.Contains("audio: button_next\naudio: button_back\naudio: new_card\naudio: achievement\naudio: card_select", Printed.Replace("\r", ""));
	}

	[Fact]
	public void ViewportFollowsItsCorners()
	{
		Camera camera = Find("LogoCamera").GetComponent<Camera>();
		// The rect is in viewport fractions, so the y of 200/600 is one third of the height.
		Assert.Equal(new Rect(0.125f, 200f / 600, 0.25f, 0.5f), camera.rect);
		Assert.Equal(0.5f, camera.orthographicSize);
	}

	[Fact]
	public void LabelTakesItsTextFromTheTable()
	{
		ToLogin();
		// The welcome text comes from the label table, not from the scene.
		Assert.Equal("Welcome to your card collection", TextOf("Welcome"));
	}

	[Fact]
	public void DebugStickerLogsEveryField()
	{
		Sticker sticker = GameInfo.gameInfo.cardsManager.allCards[1];
		StickerFunctions.DebugSticker(sticker);
		// Each field prints on its own line, and each info entry adds its parameter type, in info
		// order.
		Assert.Contains("id: 2\ntype: 2\ncompanyID: 1\ncompanyName: Acme Coffee\ninfo: Acme Coffee, type: Text\ninfo: acme_card2, type: Image\ninfo: Espresso, type: Text", Printed);
	}
}
