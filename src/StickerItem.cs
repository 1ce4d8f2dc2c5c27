/*
 * View for one card in an opened pack. SetInfo tints the background from the sticker's 0–255 color
 * and then fills the info slots, while SetInfoKeepColor fills them without touching the
 * background. The star pair shows the favorite state from PlayerPrefsManager, and SetAsFavorite
 * flips that state and refreshes every pack in the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerItem : MonoBehaviour  {
	public int cardType;
	public GameObject[] info;
	public Image background;
	
	[System.NonSerialized] public CardsDisplay display;
	public GameObject star;
	public GameObject starGolden;

	Sticker sticker;
	[System.NonSerialized] public bool br = false;


	void Start() {
		if (sticker != null) {
			if (PlayerPrefsManager.GetFavoriteCard(sticker.ID) > 0) {
				star.SetActive(false);
				starGolden.SetActive(true);
			}
			else {
				star.SetActive(true);
				starGolden.SetActive(false);
			}
		}
	}

	public void SetInfo(Sticker stickerInfo, CardsDisplay _display, bool _br = false) {
		// Color takes 0–1 channels, so the 0–255 values are scaled: (255, 128, 0) becomes (1,
		// about 0.502, 0).
		Color color = new Color(stickerInfo.color.First / 255f, stickerInfo.color.Second / 255f, stickerInfo.color.Third / 255f);
		background.color = color;

		SetInfoKeepColor(stickerInfo, _display, _br);
	}
	
	public void SetInfoKeepColor(Sticker stickerInfo, CardsDisplay _display, bool _br = false) {
		sticker = stickerInfo;

		display = _display;
		br = _br;

		// Slots are matched to parameters by index, so the prefab needs at least as many info
		// slots as the sticker has parameters.
		for (int i = 0; i < stickerInfo.info.Count; i++) {
			if (stickerInfo.info[i].parameterType == StickerParameterType.Image) {
				Sprite sprite = null;
				// Looks the sprite up by name in display.images; setting j to the length ends the
				// search at the first match, and no match leaves the sprite null.
				for (int j = 0; j < display.images.Length; j++) {
					if (display.images[j].name == stickerInfo.info[i].parameterInfo) {
						sprite = display.images[j];
						j = display.images.Length;
					}
				}
				info[i].GetComponent<Image>().sprite = sprite;
			}
			else if (stickerInfo.info[i].parameterType == StickerParameterType.Text) {
				info[i].GetComponent<Text>().text = stickerInfo.info[i].parameterInfo;
			}
		}
	}

	public void SetAsFavorite() {
		if (sticker != null) {
			if (PlayerPrefsManager.GetFavoriteCard(sticker.ID) > 0) {
				PlayerPrefsManager.UnfavoriteSticker(sticker.ID, sticker.companyID);
			}
			else {
				PlayerPrefsManager.SetFavorite(sticker.ID, sticker.companyID);
			}

			for (int i = 0; i < display.containers.Count; i++) {
				display.containers[i].GetComponent<StickerPack>().UpdateFavorite();
			}

			// Reruns Start to refresh this item's own stars.
			Start();
		}
	}
}
