/*
 * Closed pack of stickers in the card display. SetInfo fills it for one company with one logo and
 * color, and SetInfoBrasil fills it with a logo and color per entry; both then refresh the stars.
 * EnterPack plays the open animation, and after EnterPackDelay ActualEnterPack spawns a
 * StickerTriPack under the "Canvas 2D" object and fills it in the matching mode. When the tri pack
 * closes it calls ResetAnimation, which plays the exit animation. Half a second later it ends the
 * card check and reloads the favorites tab if that tab is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StickerPack : MonoBehaviour {
	[System.NonSerialized] public Sticker sticker;
	public Color bgColor;
	public Image[] logos;
	public Image[] bgs;
	public GameObject[] stars;
	public GameObject[] goldenStars;
	public Animator animator;
	public GameObject[] locks;
	public GameObject triPackPrefab;

	[System.NonSerialized] public List<Sticker> stickers;
	[System.NonSerialized] public List<Sticker> backStickers;
	[System.NonSerialized] public CardsManager manager;
	[System.NonSerialized] public CardsDisplay display;
	[System.NonSerialized] public bool br = false;

	public float animationDuration = 2f;
	public float EnterPackDelay = 1f;

	[System.NonSerialized] public GameObject triPack;

	public void SetInfo(CardsManager _manager, CardsDisplay _display, Sticker _sticker, List<Sticker> _stickers, Sprite _sprite, Color _color) {
		br = false;

		manager = _manager;
		display = _display;
		sticker = _sticker;
		stickers = _stickers;


		// Channels of _color are read as 0–255 values and scaled to 0–1, e.g. r 255 becomes 1.
		bgColor = new Color(_color.r / 255f, _color.g / 255f, _color.b / 255f);

		for (int i = 0; i < logos.Length; i++) {
			logos[i].sprite = _sprite;
		}

		for (int i = 0; i < bgs.Length; i++) {
			bgs[i].color = bgColor;
		}

		UpdateFavorite();
	}

	public void SetInfoBrasil(CardsManager _manager, CardsDisplay _display, List<Sticker> _backStickers, List<Sticker> _stickers, List<Sprite> _sprites, List<Color> _colors) {
		br = true;

		manager = _manager;
		display = _display;
		backStickers = _backStickers;
		stickers = _stickers;

		// logos needs at least as many entries as _sprites, and _colors at least as many as bgs.
		for (int i = 0; i < _sprites.Count; i++) {
			logos[i].sprite = _sprites[i];
		}

		for (int i = 0; i < bgs.Length; i++) {
			bgs[i].color = new Color(_colors[i].r / 255f, _colors[i].g / 255f, _colors[i].b / 255f);
		}
		
		UpdateFavorite();
	}

	public void UpdateFavorite() {
		// Every star is reset to plain first, then only the favorites among stickers turn golden.
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(true);
			goldenStars[i].SetActive(false);
		}

		for (int i = 0; i < stickers.Count; i++) {
			if (PlayerPrefsManager.GetFavoriteCard(stickers[i].ID) > 0) {
				stars[i].SetActive(false);
				goldenStars[i].SetActive(true);
				Debug.Log("turn golden " + i);
			}

			// Each index that has a sticker loses its lock, and locks past stickers.Count keep
			// their state; stars, goldenStars and locks must each be at least that long.
			locks[i].SetActive(false);
		}
	}

	public void ActualEnterPack() {
		display.DeactivatePanel();

		triPack = Instantiate(triPackPrefab, transform.position, transform.rotation) as GameObject;
		triPack.GetComponent<StickerTriPack>().snap.snapCenter = GameObject.Find("Canvas 2D").transform.GetComponent<RectTransform>();
		triPack.transform.SetParent(GameObject.Find("Canvas 2D").transform, false);
		triPack.transform.localPosition = Vector3.zero;
		triPack.transform.localScale = new Vector3(1f, 1f, 1f);

		if (br) {
			triPack.GetComponent<StickerTriPack>().CreateBrasilStickers(backStickers, stickers, display, this);
		}
		else {
			triPack.GetComponent<StickerTriPack>().CreateStickers(sticker, stickers, display, this);
		}
	}

	public void EnterPack() {
		AudioController.Play("card_select");
		display.IsCheckingCards(true);
		animator.SetTrigger("Enter Pack");

		Invoke("ActualEnterPack", EnterPackDelay);
	}

	public void ResetFavorite() {
		display.IsCheckingCards(false);

		if (display.isShowingFavorites) {
			display.favoriteTab.OnClick();
		}

	}

	public void ResetAnimation() {
		display.ActivatePanel();

		animator.SetTrigger("Exit Pack");

		Invoke("ResetFavorite", 0.5f);
	}

}
