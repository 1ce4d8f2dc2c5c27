using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's pack tiles: one per Brasil pack first, then one per company background card,
/// each with the logged user's cards of that pack or company.
/// </summary>
public class CardsDisplay : MonoBehaviour {
	public Sprite[] images;
	public List<Toggle> allTabs;
	public FavoriteTabButton favoriteTab;
	public GameObject packPrefab;
	public GameObject panel;
	public Transform grid;

	[System.NonSerialized] public List<GameObject> containers = new List<GameObject>();
	[System.NonSerialized] public bool isShowingFavorites = false;

	CardsManager cardsManager;
	bool isWaitingCards;

	void Start() {
		cardsManager = GameInfo.gameInfo.cardsManager;
		cardsManager.GetUserStickers();
		isWaitingCards = true;
	}

	void Update() {
		if (isWaitingCards && !cardsManager.isGettingCards && cardsManager.userCards != null) {
			isWaitingCards = false;
			CreatePacks();
			GameInfo.gameInfo.CheckCompany();
		}
	}

	void CreatePacks() {
		List<string> packs = cardsManager.brasilPacks;
		for (int i = 0; i < packs.Count; i++) {
			List<Sticker> backStickers = cardsManager.brasilCards.FindAll(s => s.companyName == packs[i]);
			List<Sprite> sprites = new List<Sprite>();
			List<Color> colors = new List<Color>();
			for (int j = 0; j < backStickers.Count; j++) {
				sprites.Add(FindImage(backStickers[j].info[0].parameterInfo));
				colors.Add(new Color(backStickers[j].color.First, backStickers[j].color.Second, backStickers[j].color.Third));
			}
			List<Sticker> stickers = cardsManager.userCards.FindAll(s => backStickers.Exists(b => b.companyID == s.companyID));
			CreatePack().SetInfoBrasil(cardsManager, this, backStickers, stickers, sprites, colors);
		}

		for (int i = 0; i < cardsManager.backgroundCards.Count; i++) {
			Sticker background = cardsManager.backgroundCards[i];
			List<Sticker> stickers = cardsManager.userCards.FindAll(s => s.companyID == background.companyID);
			CreatePack().SetInfo(cardsManager, this, background, stickers, FindImage(background.info[0].parameterInfo),
				new Color(background.color.First, background.color.Second, background.color.Third));
		}
	}

	StickerPack CreatePack() {
		GameObject go = Instantiate(packPrefab) as GameObject;
		go.transform.SetParent(grid, false);
		containers.Add(go);
		return go.GetComponent<StickerPack>();
	}

	Sprite FindImage(string imageName) {
		for (int i = 0; i < images.Length; i++) {
			if (images[i].name == imageName) {
				return images[i];
			}
		}
		return null;
	}

	/// <summary>
	/// While a pack is open, the GameInfo HUD takes no input.
	/// </summary>
	public void IsCheckingCards(bool isChecking) {
		GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts = !isChecking;
	}

	public void DeactivatePanel() {
		panel.SetActive(false);
	}

	public void ActivatePanel() {
		panel.SetActive(true);
	}

	/// <summary>
	/// The company name that the tabs sort a tile by: a Brasil tile's is its pack name.
	/// </summary>
	public static string PackName(GameObject container) {
		StickerPack pack = container.GetComponent<StickerPack>();
		return pack.br ? pack.backStickers[0].companyName : pack.sticker.companyName;
	}
}
