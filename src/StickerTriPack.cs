/*
 * Opened pack view that lays sticker cards into a snapping scroll grid. StickerPack calls
 * CreateStickers or CreateBrasilStickers once after instantiating it. Each starts the enter
 * animation and turns the animator off after animationDuration. It builds one item per sticker
 * from the prefab for its card type, adds locked placeholders, and then tells the snap component
 * to reread its children. DestroyThis closes the view and hands control back to the pack's exit
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StickerTriPack : MonoBehaviour {
	public GameObject[] stickerPrefabs;
	public GameObject lockedPrefab;

	public Transform grid;
	public ScrollSnapElements snap;
	public Animator animator;
	public float animationDuration = 2f;
	public List<GameObject> stickersInGame;

	[System.NonSerialized] public StickerPack stickerPack;
	[System.NonSerialized] public bool br  = false;

	public void CreateBrasilStickers(List<Sticker> bgStickers, List<Sticker> stickers, CardsDisplay display, StickerPack _stickerPack, bool br = false) {
		br = true;

		Invoke("DisableAnimator", animationDuration);

		stickerPack = _stickerPack;

		animator.SetTrigger("Enter Pack");

		stickersInGame = new List<GameObject>();

		for (int i = 0; i < stickers.Count; i++) {
			GameObject prefabsToUse = null;
			// Card types 1 to 6 pick stickerPrefabs[0] to [5], e.g. type 3 uses stickerPrefabs[2];
			// any other type gets no item.
			switch (stickers[i].cardType) {
				case 1:
					prefabsToUse = stickerPrefabs[0];
				break;
				case 2:
					prefabsToUse = stickerPrefabs[1];
				break;
				case 3:
					prefabsToUse = stickerPrefabs[2];
				break;
				case 4:
					prefabsToUse = stickerPrefabs[3];
				break;
				case 5:
					prefabsToUse = stickerPrefabs[4];
				break;
				case 6:
					prefabsToUse = stickerPrefabs[5];
				break;
			}
			if (prefabsToUse != null) {
				GameObject go = Instantiate(prefabsToUse, transform.position, transform.rotation) as GameObject;
				go.transform.SetParent(grid);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
			
				go.GetComponent<StickerItem>().SetInfo(stickers[i], display, br);
				stickersInGame.Add(go);
			}
		}

		// A locked placeholder is added for each background sticker whose company has no sticker
		// in the list; with companies A, B and C and stickers only from B, two placeholders
		// appear.
		for (int i = 0; i < bgStickers.Count; i++) {
			bool create = true;
			for (int j = 0; j < stickers.Count; j++) {
				if (stickers[j].companyID == bgStickers[i].companyID) {
					create = false;
				}
			}

			if (create) {
				GameObject go = Instantiate(lockedPrefab, transform.position, transform.rotation) as GameObject;
				go.transform.SetParent(grid);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
			
				go.GetComponent<StickerItem>().SetInfoKeepColor(bgStickers[i], display, br);
				stickersInGame.Add(go);
			}
		}

		// Runs after every child is added, so the snap component sees the full set.
		snap.UpdateContentChilds();
	}

	public void CreateStickers(Sticker bgSticker, List<Sticker> stickers, CardsDisplay display, StickerPack _stickerPack, bool br = false) {
		br = false;
		
		Invoke("DisableAnimator", animationDuration);

		stickerPack = _stickerPack;

		animator.SetTrigger("Enter Pack");

		stickersInGame = new List<GameObject>();

		for (int i = 0; i < stickers.Count; i++) {
			GameObject prefabsToUse = null;
			switch (stickers[i].cardType) {
				case 1:
					prefabsToUse = stickerPrefabs[0];
				break;
				case 2:
					prefabsToUse = stickerPrefabs[1];
				break;
				case 3:
					prefabsToUse = stickerPrefabs[2];
				break;
				case 4:
					prefabsToUse = stickerPrefabs[3];
				break;
				case 5:
					prefabsToUse = stickerPrefabs[4];
				break;
				case 6:
					prefabsToUse = stickerPrefabs[5];
				break;
			}
			if (prefabsToUse != null) {
				GameObject go = Instantiate(prefabsToUse, transform.position, transform.rotation) as GameObject;
				go.transform.SetParent(grid);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
			
				go.GetComponent<StickerItem>().SetInfo(stickers[i], display, false);
				stickersInGame.Add(go);
			}
		}

		// Pads the grid to three items with locked cards in the pack's background look: one
		// sticker gives two placeholders, three or more give none.
		while (stickersInGame.Count < 3) {
			GameObject go = Instantiate(lockedPrefab, transform.position, transform.rotation) as GameObject;
			go.transform.SetParent(grid);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
		
			go.GetComponent<StickerItem>().SetInfoKeepColor(bgSticker, display, false);
			stickersInGame.Add(go);
		}

		snap.UpdateContentChilds();
	}

	public void DisableAnimator() {
		animator.enabled = false;
	}

	public void EnableAnimator() {
		animator.enabled = true;
	}

	public void DestroyThis() {
		AudioController.Play("button_back");

		stickerPack.ResetAnimation();

		ActualDestroyThis();
	}

	public void ActualDestroyThis() {
		GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts = true;
		// The pack's reference is cleared only while it still points at this object.
		if (stickerPack.triPack == gameObject) {
			stickerPack.triPack = null;
		}
		Destroy(gameObject);
	}

}
