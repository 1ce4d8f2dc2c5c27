using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's company search: lists the companies and opens the pack of the one chosen, from another
/// scene by becoming GameInfo.startingCompany and going to the main scene.
/// </summary>
public class SearchCompanyButton : MonoBehaviour {
	public SearchList searcher;
	public string mainScene = "APEX-MAIN APP";

	[System.NonSerialized] public string companyName;

	void Start() {
		List<Sticker> companies = GameInfo.gameInfo.cardsManager.backgroundCards;
		searcher.testList = new List<string>();
		for (int i = 0; i < companies.Count; i++) {
			searcher.testList.Add(companies[i].companyName);
		}
		searcher.FilterWithDelay(0);
	}

	public void ChooseCompany(string _companyName) {
		companyName = _companyName;
		GameInfo.gameInfo.SearchExit();

		if (Application.loadedLevelName == mainScene) {
			ShowCompany();
		}
		else {
			GameInfo.gameInfo.startingCompany = this;
			GameInfo.gameInfo.sceneToLoad = mainScene;
			Application.LoadLevel("Loading");
		}
	}

	public void ShowCompany() {
		CardsDisplay display = GameObject.Find("CardsDisplay").GetComponent<CardsDisplay>();
		for (int i = 0; i < display.containers.Count; i++) {
			if (CardsDisplay.PackName(display.containers[i]) == companyName) {
				display.containers[i].SetActive(true);
				display.containers[i].GetComponent<StickerPack>().EnterPack();
			}
		}
	}
}
