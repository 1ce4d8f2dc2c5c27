using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of the cards screen: shows only the tiles whose company name starts with one of its letters.
/// </summary>
public class CompanyTabButton : MonoBehaviour {
	public List<string> includedLetters;
	public CardsDisplay display;

	public void OnClick() {
		display.isShowingFavorites = false;
		for (int i = 0; i < display.containers.Count; i++) {
			string companyName = CardsDisplay.PackName(display.containers[i]);
			display.containers[i].SetActive(includedLetters.Exists(l => companyName.StartsWith(l)));
		}
	}
}
