using System.Collections.Generic;
using UnityEngine;
using GoogleFu;

/// <summary>
/// Sits on the GameInfo object: the card table, and the logged user's cards from the back end.
/// </summary>
public class CardsManager : MonoBehaviour {
	public GameObject newCardsPopUp;

	[System.NonSerialized] public List<Sticker> allCards = new List<Sticker>();
	[System.NonSerialized] public List<Sticker> backgroundCards = new List<Sticker>();
	[System.NonSerialized] public List<Sticker> brasilCards = new List<Sticker>();
	[System.NonSerialized] public int numberOfBrasilPacks;
	/// <summary>
	/// The Brasil packs' names, in order.
	/// </summary>
	[System.NonSerialized] public List<string> brasilPacks = new List<string>();
	[System.NonSerialized] public List<Sticker> userCards;
	[System.NonSerialized] public bool isGettingCards = false;

	void Awake() {
		for (int i = 0; i < Stickers_GoogleFu.Instance.Rows.Count; i++) {
			Stickers_GoogleFuRow row = Stickers_GoogleFu.Instance.Rows[i];
			string[] color = row._color.Split(',');
			List<StickerParameter> info = new List<StickerParameter>();
			for (int j = 4; j < row.Length; j++) {
				string cell = row[j];
				if (cell.StartsWith("Image:")) {
					info.Add(new StickerParameter(cell.Substring(6), StickerParameterType.Image));
				}
				else if (cell.StartsWith("Text:")) {
					info.Add(new StickerParameter(cell.Substring(5), StickerParameterType.Text));
				}
			}

			Sticker sticker = new Sticker();
			sticker.SetInfo(int.Parse(Stickers_GoogleFu.Instance.rowNames[i].Substring(3)), int.Parse(row._cardtype), int.Parse(row._companyid), row._companyname,
				new TripleInt(int.Parse(color[0]), int.Parse(color[1]), int.Parse(color[2])), info);
			allCards.Add(sticker);

			if (sticker.cardType == 7) {
				backgroundCards.Add(sticker);
			}
			else if (sticker.cardType == 8) {
				brasilCards.Add(sticker);
				if (!brasilPacks.Contains(sticker.companyName)) {
					brasilPacks.Add(sticker.companyName);
				}
			}
		}
		brasilPacks.Sort();
		numberOfBrasilPacks = brasilPacks.Count;
	}

	/// <summary>
	/// A new list of the company's cards, ordered by card type.
	/// </summary>
	public List<Sticker> SortAllStickersByCompany(int companyID) {
		List<Sticker> stickers = allCards.FindAll(s => s.companyID == companyID);
		stickers.Sort((a, b) => a.cardType.CompareTo(b.cardType));
		return stickers;
	}

	/// <summary>
	/// Asks the back end for the logged user's cards; isGettingCards stays true until they are in.
	/// </summary>
	public void GetUserStickers() {
		isGettingCards = true;
		List<BackEndParameter> parameters = new List<BackEndParameter>();
		parameters.Add(new BackEndParameter("email", GameInfo.gameInfo.user.email));
		StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.GetUserStickers, parameters, OnGetUserStickers, OnGetUserStickersError));
	}

	/// <summary>
	/// Each card is filled from the table by ID. The first run opens the pop-up as the tutorial;
	/// later, a card the previous fetch did not hold opens it for that card.
	/// </summary>
	public void OnGetUserStickers(List<Sticker> result) {
		List<Sticker> previousCards = userCards;
		userCards = new List<Sticker>();
		Sticker newCard = null;
		for (int i = 0; i < result.Count; i++) {
			Sticker card = allCards.Find(s => s.ID == result[i].ID);
			userCards.Add(card);
			if (previousCards != null && newCard == null && !previousCards.Contains(card)) {
				newCard = card;
			}
		}
		isGettingCards = false;

		if (!PlayerPrefsManager.GetTutorial() || newCard != null) {
			GameObject popUp = Instantiate(newCardsPopUp) as GameObject;
			popUp.GetComponent<NewCardsPopUp>().targetSticker = newCard;
			popUp.transform.SetParent(GameObject.Find("Canvas").transform, false);
		}
	}

	void OnGetUserStickersError() {
		Debug.Log("cannot get user stickers");
		isGettingCards = false;
	}
}
