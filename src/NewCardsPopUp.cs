/*
 * Pop-up announcing new cards that takes the player to one of them. While it is open, clicks on
 * the persistent GameInfo UI are blocked. On the first run it switches to tutorial mode: it hides
 * "see later", shows the highlight and tutorial texts, and marks the tutorial as seen. SendToCard
 * leads to the main scene and opens the tab that holds targetSticker. In tutorial mode the target
 * is the Brasil card with company name "000pack3", stored in GameInfo.tutorialCompany so
 * ShowTutorialCompany can open its pack. Blocking is turned back on only outside tutorial mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewCardsPopUp : MonoBehaviour
{
    public Sticker targetSticker;

    public GameObject seeLater;

    public GameObject highlight;
    public GameObject tutorialTexts;

    bool isBr;

    bool isTutorial;

    // Use this for initialization
    void Awake ()
    {
        GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    void Start()
    {
        AudioController.Play("new_card");

        if(!PlayerPrefsManager.GetTutorial())
        {
            isTutorial = true;
            seeLater.SetActive(false);
            highlight.SetActive(true);
            tutorialTexts.SetActive(true);
            // The tutorial flag is saved as soon as the pop-up opens, so later pop-ups open in
            // normal mode.
            PlayerPrefsManager.SetTutorial();
        }
    }

    public void PlayBack()
    {
        AudioController.Play("button_back");
    }

    public void SendToCard()
    {
        if(isTutorial)
        {
            // Stops at the first Brasil card with that company name; with no match targetSticker
            // keeps its assigned value.
            for (int i = 0; i < GameInfo.gameInfo.cardsManager.brasilCards.Count; i++)
            {
                if(GameInfo.gameInfo.cardsManager.brasilCards[i].companyName == "000pack3")
                {
                    targetSticker = GameInfo.gameInfo.cardsManager.brasilCards[i];
                    break;
                }
            }
            GameInfo.gameInfo.tutorialCompany = targetSticker;
        }
        else
        {
            GameInfo.gameInfo.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        AudioController.Play("button_next");

        // Outside the main scene this only starts the load; the tutorial target lives on in
        // GameInfo, which survives the scene change.
        if(Application.loadedLevelName != "APEX-MAIN APP")
        {
            GameInfo.gameInfo.sceneToLoad = "APEX-MAIN APP";
            Application.LoadLevel("Loading");
        }
        else
        {
            // A sticker without a company name gets one from the allCards entry with the same ID.
            if (targetSticker.companyName == string.Empty || targetSticker.companyName == null)
            {
                for (int i = 0; i < GameInfo.gameInfo.cardsManager.allCards.Count; i++)
                {
                    if (GameInfo.gameInfo.cardsManager.allCards[i].ID == targetSticker.ID)
                    {
                        targetSticker.companyName = GameInfo.gameInfo.cardsManager.allCards[i].companyName;
                        break;
                    }
                }
            }

            // If the name is still missing, an ID match in brasilCards marks the sticker as a
            // Brasil card.
            if (targetSticker.companyName == string.Empty || targetSticker.companyName == null)
            {
                for (int i = 0; i < GameInfo.gameInfo.cardsManager.brasilCards.Count; i++)
                {
                    if (GameInfo.gameInfo.cardsManager.brasilCards[i].ID == targetSticker.ID)
                    {
                        isBr = true;
                        break;
                    }
                }
            }

            System.Collections.Generic.List<Toggle> tabs = GameObject.Find("CardsDisplay").GetComponent<CardsDisplay>().allTabs;

            // Every tab is switched off on the way, and the loop stops at the first tab it
            // switches on.
            for (int i = 0; i < tabs.Count; i++)
            {
                tabs[i].isOn = false;

                if (isBr)
                {
                    // The Brasil tab is driven through its CompanyTabButton's OnClick.
                    if (tabs[i].GetComponent<BrasilTabButton>())
                    {
                        tabs[i].isOn = true;
                        tabs[i].GetComponent<CompanyTabButton>().OnClick();
                        break;
                    }
                }
                else
                {
                    if (tabs[i].GetComponent<CompanyTabButton>())
                    {
                        System.Collections.Generic.List<string> includedLetters = tabs[i].GetComponent<CompanyTabButton>().includedLetters;
                        string letters = string.Empty;
                        for (int j = 0; j < includedLetters.Count; j++)
                        {
                            letters += includedLetters[j];
                        }

                        // Letter tabs are chosen by the company's first character, e.g. included
                        // letters "A", "B", "C" join to "ABC", which holds the "B" of a company
                        // starting with "B". The check is case-sensitive.
                        if (letters.Contains(targetSticker.companyName.Substring(0, 1)))
                        {
                            tabs[i].isOn = true;
                            tabs[i].GetComponent<CompanyTabButton>().OnClick();
                            break;
                        }
                    }
                }
            }

            if(isTutorial)
            {
                GameInfo.gameInfo.ShowTutorialCompany();
            }
        }
    }

}
