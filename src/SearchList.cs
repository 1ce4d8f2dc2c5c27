using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the entries of testList that hold the search field's text, one item each; choosing an item
/// sends its entry to target as the message named targetMessage.
/// </summary>
public class SearchList : MonoBehaviour {
	[System.NonSerialized] public List<string> testList;
	public Text searchField;
	public GameObject itemPrefab;
	public Transform content;
	public GameObject target;
	public string targetMessage;

	List<GameObject> items = new List<GameObject>();

	public void FilterWithDelay(float delay) {
		Invoke("Filter", delay);
	}

	void Filter() {
		for (int i = 0; i < items.Count; i++) {
			Destroy(items[i]);
		}
		items = new List<GameObject>();

		for (int i = 0; i < testList.Count; i++) {
			string entry = testList[i];
			if (entry.ToLower().Contains(searchField.text.ToLower())) {
				GameObject item = Instantiate(itemPrefab) as GameObject;
				item.transform.SetParent(content, false);
				item.GetComponent<Text>().text = entry;
				item.GetComponent<Button>().onClick.AddListener(() => Choose(entry));
				items.Add(item);
			}
		}
	}

	void Choose(string entry) {
		if (target != null) {
			target.SendMessage(targetMessage, entry);
		}
	}
}
