/*
 * Shows one item of a list at a time and steps left or right through it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PageManager : MonoBehaviour {

    public List<GameObject> items;
    int currentItem = 0;

    public Button leftButton;
    public Button rightButton;
	
    void Start()
    {
        leftButton.interactable = false;
        // A list with one item or none can't be paged.
        rightButton.interactable = items.Count > 1;
    }

	public void GoRight ()
    {
        leftButton.interactable = true;
        items[currentItem].SetActive(false);
        currentItem++;
        items[currentItem].SetActive(true);
        // The right button is disabled on reaching the last item.
        if (currentItem >= items.Count - 1)
        {
            rightButton.interactable = false;
        }
	}

    public void GoLeft()
    {
        rightButton.interactable = true;
        items[currentItem].SetActive(false);
        currentItem--;
        items[currentItem].SetActive(true);
        if (currentItem <= 0)
        {
            leftButton.interactable = false;
        }
    }
}
