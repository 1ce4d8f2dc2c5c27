using UnityEngine;

/// <summary>
/// The favourites tab: shows only the tiles holding a favourite card.
/// </summary>
public class FavoriteTabButton : MonoBehaviour {
	public CardsDisplay display;

	public void OnClick() {
		display.isShowingFavorites = true;
		for (int i = 0; i < display.containers.Count; i++) {
			StickerPack pack = display.containers[i].GetComponent<StickerPack>();
			display.containers[i].SetActive(pack.stickers.Exists(s => PlayerPrefsManager.GetFavoriteCard(s.ID) > 0));
		}
	}
}
