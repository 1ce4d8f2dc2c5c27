/*
 * Checks the rules beneath the UI: achievement saving and the defaults in PlayerPrefsManager, row
 * lookup in the GoogleFu tables, how CardsManager splits the card table into lists, the callbacks
 * of StaticBackEnd.CallBackEndFunction, and ScrollSnapElements. Most tests call the code directly
 * instead of through Run. Drain runs back-end coroutines to completion synchronously, and Fields
 * turns name/value pairs into the parameter list those calls take.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GoogleFu;
using UnityEngine;
using Xunit;

public class RulesTests : App
{
	[Fact]
	public void AchievementCompletesOnlyFromBelowAHundred()
	{
		List<string> calls = new List<string>();
		// Only the save that moves the value from below 100 to 100 takes the first callback, with
		// 10 as its third argument. The save at 50 and the repeat at 100 both take the second
		// callback, so the list reads no, 7:2:10, no.
		PlayerPrefsManager.SaveAchievement(7, 2, 50, (u, a, c) => calls.Add(u + ":" + a + ":" + c), () => calls.Add("no"));
		PlayerPrefsManager.SaveAchievement(7, 2, 100, (u, a, c) => calls.Add(u + ":" + a + ":" + c), () => calls.Add("no"));
		PlayerPrefsManager.SaveAchievement(7, 2, 100, (u, a, c) => calls.Add(u + ":" + a + ":" + c), () => calls.Add("no"));
		Assert.Equal(new[] { "no", "7:2:10", "no" }, calls);
		// One completion raises user 7 to level 1 and leaves other users at 0.
		Assert.Equal(1, PlayerPrefsManager.GetLevel(7));
		Assert.Equal(0, PlayerPrefsManager.GetLevel(8));
	}

	[Fact]
	public void SavedStateHasItsDefaults()
	{
		Assert.Null(PlayerPrefsManager.GetLoggedUser());
		Assert.Equal(-1, PlayerPrefsManager.GetFavoriteAchievement());
		Assert.Equal(-1, PlayerPrefsManager.GetLastAchievement());
		Assert.Equal(1, PlayerPrefsManager.GetVolume());
		Assert.False(PlayerPrefsManager.GetTutorial());
		Assert.False(PlayerPrefsManager.GetDisclaimer());
		PlayerPrefsManager.SetFavorite(3, 1);
		PlayerPrefsManager.SetFavorite(4, 1);
		// Unfavoriting card 3 clears only its own entry, so card 4 keeps a positive value.
		PlayerPrefsManager.UnfavoriteSticker(3, 1);
		Assert.Equal(0, PlayerPrefsManager.GetFavoriteCard(3));
		Assert.True(PlayerPrefsManager.GetFavoriteCard(4) > 0);
	}

	[Fact]
	public void TablesFindRowsByName()
	{
		Assert.Equal("Your email", GoogleFuLabels.Instance.GetRow("LBL_EMAIL")._text);
		// An unknown row name gives null rather than throwing.
		Assert.Null(GoogleFuLabels.Instance.GetRow("LBL_NONE"));
		Assert.Equal("Collector", Achievements_GoogleFu.Instance.GetGenRow("ACH2").GetStringData("Title"));
		// Row names follow row order, so index i holds ACH followed by i + 1.
		for (int i = 0; i < Achievements_GoogleFu.Instance.Rows.Count; i++) Assert.Equal("ACH" + (i + 1), Achievements_GoogleFu.Instance.rowNames[i]);
		Assert.Equal("000pack3", Stickers_GoogleFu.Instance.GetGenRow("STK20").GetStringData("companyname"));
	}

	[Fact]
	public void CardTableIsSortedIntoItsLists()
	{
		CardsManager cards = GameInfo.gameInfo.cardsManager;
		Assert.Equal(20, cards.allCards.Count);
		// From the 20 rows, only type-7 cards (IDs 4 and 8) become background cards, and the three
		// packs appear in table order.
		Assert.All(cards.backgroundCards, s => Assert.Equal(7, s.cardType));
		Assert.Equal(new[] { 4, 8 }, cards.backgroundCards.Select(s => s.ID));
		Assert.Equal(new[] { "000pack1", "000pack2", "000pack3" }, cards.brasilCards.Select(s => s.companyName));
		Assert.Equal(3, cards.numberOfBrasilPacks);
		Sticker espresso = cards.allCards[1];
		Assert.Equal(30, espresso.color.Third);
		Assert.Equal(StickerParameterType.Image, espresso.info[1].parameterType);
		// Sorting by company 102 gives its four cards ordered by type, 1, 3, 6, 8. It returns a
		// separate list: clearing it leaves a second call still at 4 and allCards still at 20.
		List<Sticker> sorted = cards.SortAllStickersByCompany(102);
		Assert.Equal(new[] { 1, 3, 6, 8 }, sorted.Select(s => s.cardType));
		sorted.Clear();
		Assert.Equal(4, cards.SortAllStickersByCompany(102).Count);
		Assert.Equal(20, cards.allCards.Count);
	}

	[Fact]
	public void FullCompanyPackNeedsNoLockedCards()
	{
		LogInClient("2,3,4");
		// With the client set up with "2,3,4", opening pack 4 lays out its three cards in order
		// and shows no locked marker.
		Run("click Pack#4", "wait 1");
		Assert.Equal(new[] { "Card1", "Card2", "Card3" }, Enumerable.Range(0, 3).Select(i => Find("Cards").transform.GetChild(i).gameObject.name));
		Assert.False(Shown("Locked"));
	}

	[Fact]
	public void BackEndCallAnswersOrFails()
	{
		List<string> seen = new List<string>();
		// The GiveAnyStickers call is expected to end in the error callback, not the success one.
		Drain(StaticBackEnd.CallBackEndFunction(BackEndCalls.GiveAnyStickers, Fields("email", AdminEmail, "stickerIDs", "99"), (bool b) => seen.Add("ok " + b), () => seen.Add("error"), true));
		// An unknown email is not an error: the success callback runs with a null user.
		Drain(StaticBackEnd.CallBackEndFunction(BackEndCalls.Login, Fields("email", "nobody@shop.com"), (User u) => seen.Add("user " + (u == null)), () => seen.Add("error")));
		// In this overload, logging in to an account that has a password without sending one takes
		// the last callback.
		Drain(StaticBackEnd.CallBackEndFunction(BackEndCalls.Login, Fields("email", AdminEmail), true, u => seen.Add("user"), () => seen.Add("password")));
		// Creating an account that already exists still takes the success callback, but with
		// false.
		Drain(StaticBackEnd.CallBackEndFunction(BackEndCalls.NewUser, Fields("email", AdminEmail, "accessType", "0", "area", "", "password", "0"), (bool b) => seen.Add("ok " + b), () => seen.Add("error")));
		Assert.Equal(new[] { "error", "user True", "password", "ok False" }, seen);
		// After every call has finished, the loading indicator under GameInfo is off again.
		Assert.False(Find("GameInfo").transform.FindChild("LoadingIndicator").gameObject.activeSelf);
	}

	static List<BackEndParameter> Fields(params string[] fields)
	{
		List<BackEndParameter> parameters = new List<BackEndParameter>();
		// Entries pair up as name then value, so callers pass an even count.
		for (int i = 0; i < fields.Length; i += 2) parameters.Add(new BackEndParameter(fields[i], fields[i + 1]));
		return parameters;
	}

	static void Drain(IEnumerator call)
	{
		// Steps the enumerator to its end and ignores yielded values, so no waits between steps
		// are honoured.
		while (call.MoveNext())
		{
		}
	}

	[Fact]
	public void ScrollSnapLinesUpTheNearestChild()
	{
		GameObject scroll = new GameObject("Scroll");
		ScrollSnapElements snap = scroll.AddComponent<ScrollSnapElements>();
		snap.snapCenter = (RectTransform)new GameObject("Center").transform;
		// Items sit at local x 100, 300 and 500 under a content object at the origin, with the
		// center at 280, so the middle item is nearest. Snapping shifts everything 20 units and
		// puts child 1 at 280.
		snap.snapCenter.position = new Vector3(280, 0, 0);
		snap.content = new GameObject("Content").transform;
		for (int i = 0; i < 3; i++)
		{
			GameObject item = new GameObject("Item");
			item.transform.SetParent(snap.content, false);
			item.transform.localPosition = new Vector3(100 + 200 * i, 0, 0);
		}
		// The children are registered after all three have been added, so the snap considers each
		// one.
		snap.UpdateContentChilds();
		Run("wait 0.1");
		Assert.Equal(280, snap.content.GetChild(1).position.x);
	}
}
