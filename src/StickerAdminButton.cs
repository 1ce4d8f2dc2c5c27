/*
 * Admin-screen row for one company that lets the user pick its stickers to unlock. SetInfo or
 * SetInfoBrasil must run first. Each stores the manager and the UnlockCards target, drops card
 * types 1, 7 and 8, and takes the first remaining sticker (SetInfo also takes the second). It then
 * disables a button when the user already owns that sticker. The Unlock methods toggle each
 * choice, keep it in unlocker.stickerIDs and ask the unlocker to recheck the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StickerAdminButton : MonoBehaviour {
	public Text companyName;
	public Image firstButton;
	public Image secondButton;

	Sticker sticker;
	CardsManager cardsManager;
	UnlockCards unlocker; 
	Sticker firstSticker;
	Sticker secondSticker;
	bool firstIncluded = false;
	bool secondIncluded = false;

	public void SetInfoBrasil(Sticker _sticker, List<Sticker> userStickers, CardsManager _cardsManager, UnlockCards _unlocker) {
		sticker = _sticker;
		cardsManager = _cardsManager;
		unlocker = _unlocker;
		
		List<Sticker> stickers = cardsManager.SortAllStickersByCompany(sticker.companyID);
		// Stepping i back after Remove keeps the next element from being skipped; with types [1,
		// 2, 7, 3] the loop leaves [2, 3].
		for (int i = 0; i < stickers.Count; i++) {
			if (stickers[i].cardType == 1 || stickers[i].cardType == 7 || stickers[i].cardType == 8) {
				stickers.Remove(stickers[i]);
				i--;
			}
		}
		// At least one sticker must survive the filter here, and two in SetInfo, or the indexing
		// throws.
		firstSticker = stickers[0];
		
		companyName.text = stickers[0].info[0].parameterInfo;

		// Only one sticker is offered in this mode, so the second button is hidden.
		secondButton.gameObject.SetActive(false);

		for (int i = 0; i < userStickers.Count; i++) {
			if (userStickers[i].ID == firstSticker.ID) {
				firstButton.GetComponent<Button>().interactable = false;
			}
		}
	}

	public void SetInfo(Sticker _sticker, List<Sticker> userStickers, CardsManager _cardsManager, UnlockCards _unlocker) {
		sticker = _sticker;
		cardsManager = _cardsManager;
		unlocker = _unlocker;

		companyName.text = sticker.companyName;

		List<Sticker> stickers = cardsManager.SortAllStickersByCompany(sticker.companyID);
		for (int i = 0; i < stickers.Count; i++) {
			if (stickers[i].cardType == 1 || stickers[i].cardType == 7 || stickers[i].cardType == 8) {
				stickers.Remove(stickers[i]);
				i--;
			}
		}
		firstSticker = stickers[0];
		secondSticker = stickers[1];

		for (int i = 0; i < userStickers.Count; i++) {
			if (userStickers[i].ID == firstSticker.ID) {
				firstButton.GetComponent<Button>().interactable = false;
			}
			else if (userStickers[i].ID == secondSticker.ID) {
				secondButton.GetComponent<Button>().interactable = false;
			}
		}
	}

	public void UnlockFirstSticker() {
		// The flag and the tint stay in step: gray means the ID is in unlocker.stickerIDs, white
		// means it is not.
		if (!firstIncluded) {
			firstButton.color = Color.gray;
			firstIncluded = true;
			unlocker.stickerIDs.Add(firstSticker.ID);
		}
		else {
			firstButton.color = Color.white;
			firstIncluded = false;
			unlocker.stickerIDs.Remove(firstSticker.ID);
		}

		unlocker.CheckSelectedStickers();
	}

	public void UnlockSecondSticker() {
		if (!secondIncluded) {
			secondButton.color = Color.gray;
			secondIncluded = true;
			unlocker.stickerIDs.Add(secondSticker.ID);
		}
		else {
			secondButton.color = Color.white;
			secondIncluded = false;
			unlocker.stickerIDs.Remove(secondSticker.ID);
		}

		unlocker.CheckSelectedStickers();
	}

}
