/*
 * Checks the card packs on the main screen: which packs each tab shows, opening a pack to see
 * owned and locked cards, marking favorites, and the new-card and tutorial pop-up. It also covers
 * opening a pack from a company search in another scene, and how the config menu and loading
 * indicator turn the screen's input off and on. Packs are told apart by their logo sprite names,
 * and input blocking is read from CanvasGroup.blocksRaycasts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardsTests : App
{
	static string Logo(string pack)
	{
		return Find(pack + "/Logo").GetComponent<Image>().sprite.name;
	}

	static GameObject PackPart(int pack, string part)
	{
		return Find("Pack#" + pack).transform.FindChild(part).gameObject;
	}

	/// <summary>
	/// Reads the logos of up to five packs by index, skipping indexes with no pack, so an empty
	/// result means no pack is shown.
	/// </summary>
	static string[] ShownPacks()
	{
		return Enumerable.Range(1, 5).Select(i => Find("Pack/Logo#" + i)).Where(g => g != null).Select(g => g.GetComponent<Image>().sprite.name).ToArray();
	}

	[Fact]
	public void PacksOpenWithTheUsersCardsAndKeepFavorites()
	{
		LogInClient();
		Assert.Equal(new[] { "samba_logo", "pizza_logo", "beach_logo", "acme_logo", "bikes_logo" }, ShownPacks());
		// Pack 5 hides its first lock and shows its second. Its background color comes from 30, 90
		// and 200, each divided by 255.
		Assert.False(PackPart(5, "Lock1").activeSelf);
		Assert.True(PackPart(5, "Lock2").activeSelf);
		Assert.Equal(new Color(30 / 255f, 90 / 255f, 200 / 255f), PackPart(5, "Background").GetComponent<Image>().color);
		Run("click Pack#4", "wait 1");
		Assert.False(Shown("Packs"));
		// While a pack is open, GameInfo stops taking input, and Back gives it back.
		Assert.False(GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts);
		// The client owns the first Acme Coffee card, so the other two slots show as locked with
		// the company's logo.
		Assert.Equal(new[] { "Card1", "Locked", "Locked" }, Enumerable.Range(0, 3).Select(i => Find("TriPack/Scroll/Cards").transform.GetChild(i).gameObject.name));
		Assert.Equal("Acme Coffee", TextOf("Card1/Name"));
		Assert.Equal("acme_card1", Find("Card1/Picture").GetComponent<Image>().sprite.name);
		Assert.Equal("acme_logo", Logo("Locked"));
		Run("click Card1/Star");
		Assert.True(Shown("Card1/GoldenStar"));
		Assert.Equal(1, PlayerPrefsManager.GetFavoriteCard(1));
		Run("click Back", "wait 0.5");
		Assert.True(GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts);
		Assert.False(Shown("TriPack"));
		Assert.True(PackPart(4, "GoldenStar1").activeSelf);
		// Only a pack with a starred card appears under Favorites. Unstarring that card empties
		// the tab again.
		Run("click TabFavorites");
		Assert.Equal(new[] { "acme_logo" }, ShownPacks());
		Run("click TabA-M");
		Assert.Equal(new[] { "acme_logo", "bikes_logo" }, ShownPacks());
		Run("click Pack", "wait 1", "click Card1/GoldenStar");
		Assert.Equal(0, PlayerPrefsManager.GetFavoriteCard(1));
		Assert.True(Shown("Card1/Star"));
		Run("click Back", "wait 0.5", "click TabFavorites");
		Assert.Empty(ShownPacks());
	}

	[Fact]
	public void TabsShowTheirLettersPacks()
	{
		LogInClient();
		Run("click TabN-Z");
		Assert.Empty(ShownPacks());
		Run("click TabBrasil");
		Assert.Equal(new[] { "samba_logo", "pizza_logo", "beach_logo" }, ShownPacks());
		Run("click TabA-M");
		Assert.Equal(new[] { "TabA-M" }, new[] { "TabBrasil", "TabA-M", "TabN-Z", "TabFavorites" }.Where(tab => Find(tab).GetComponent<Toggle>().isOn));
	}

	[Fact]
	public void BrasilPackOpensEachCompanysCardsOrItsLock()
	{
		// With the extra stickers given here, the Brasil pack shows cards 1, 2 and 5 in its three
		// slots.
		LogInClient("10,11");
		Run("click Pack", "wait 1");
		Assert.Equal(new[] { "Card1", "Card2", "Card5" }, Enumerable.Range(0, 3).Select(i => Find("Cards").transform.GetChild(i).gameObject.name));
		Assert.Equal("Drum", TextOf("Card2/Words"));
	}

	[Fact]
	public void TutorialPopUpSendsToTheThirdBrasilPack()
	{
		SignUp("joe@shop.com");
		// On the first sign-up the pop-up shows the tutorial texts without SeeLater and blocks
		// GameInfo input. SeeCard then opens the third Brasil pack.
		Assert.True(Shown("NewCardsPopUp/TutorialTexts"));
		Assert.False(Shown("NewCardsPopUp/SeeLater"));
		Assert.False(GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts);
		Assert.True(PlayerPrefsManager.GetTutorial());
		Run("click SeeCard", "wait 1");
		Assert.False(Shown("NewCardsPopUp"));
		Assert.True(Find("TabBrasil").GetComponent<Toggle>().isOn);
		Assert.Equal("Bahia Beach", TextOf("TriPack/Scroll/Cards/Card1/Name"));
	}

	[Fact]
	public void NewCardShowsItsPopUpAndTab()
	{
		SignUp("joe@shop.com");
		// This sequence dismisses the sign-up pop-up for good, so after the next reload it stays
		// hidden until a new sticker arrives.
		Run("click SeeCard", "wait 1", "click Back", "wait 0.5", "click Reload", "wait 1.1");
		Assert.False(Shown("NewCardsPopUp"));
		Ask<bool>(BackEndCalls.GiveAnyStickers, "email", "joe@shop.com", "stickerIDs", "6");
		Run("click Reload", "wait 1.1");
		// Sticker 6 is now the pop-up's target, and SeeCard switches to the A-M tab and gives
		// input back to GameInfo.
		Assert.Equal(6, Find("NewCardsPopUp").GetComponent<NewCardsPopUp>().targetSticker.ID);
		Assert.True(Shown("NewCardsPopUp/SeeLater"));
		Run("click SeeCard");
		Assert.True(Find("TabA-M").GetComponent<Toggle>().isOn);
		Assert.Equal(new[] { "acme_logo", "bikes_logo" }, ShownPacks());
		Assert.True(GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts);
	}

	[Fact]
	public void CompanySearchOpensThePackFromAnotherScene()
	{
		SignUp("joe@shop.com");
		Run("click ToAchievements", "wait 1.1", "click SearchButton", "type SearchField BI", "wait 0.5");
		Assert.Equal("Blue Bikes", TextOf("Company"));
		Assert.False(Shown("Company#2"));
		// The 2.5 s wait covers the scene change and the pack opening. The starting company is
		// cleared once it has been used.
		Run("click Company", "wait 2.5");
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		Assert.False(Shown("Search"));
		Assert.Equal("Blue Bikes", TextOf("TriPack/Scroll/Cards/Card1/Name"));
		Assert.Null(GameInfo.gameInfo.startingCompany);
	}

	[Fact]
	public void ConfigAndLoadingPairTheMainScreensInput()
	{
		LogInClient();
		CanvasGroup main = Find("Canvas 2D").GetComponent<CanvasGroup>();
		// Cancelling while the menu is closed plays nothing, so the animator state stays empty.
		Run("call GameInfo CancelConfig");
		Assert.True(main.blocksRaycasts);
		Assert.Equal("", Find("GameInfo").GetComponent<GameInfo>().config.GetComponent<Animator>().state);
		// Opening the menu turns off the main canvas's input, and cancelling turns it back on.
		Run("click ConfigButton", "wait 0.1");
		Assert.False(main.blocksRaycasts);
		Run("call GameInfo CancelConfig");
		Assert.True(main.blocksRaycasts);
		// The scene printout shows the Config state played in reverse by the cancel.
		Run("show");
		Assert.Contains("Config (reverse)", Printed);
		// Loading shows the indicator and turns input off, and ending it reverses both.
		Run("call GameInfo StartLoading");
		Assert.True(Shown("LoadingIndicator"));
		Assert.False(main.blocksRaycasts);
		Run("call GameInfo EndLoading");
		Assert.False(Shown("LoadingIndicator"));
		Assert.True(main.blocksRaycasts);
	}
}
