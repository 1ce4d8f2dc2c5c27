/*
 * Keeps one persistent UI object alive across scene loads and lets other scripts reach it through
 * the static gameInfo. It holds the logged-in user and shows that user's name, level, coupons and
 * chosen achievement. It also runs the loading overlay, the search panel, the config panel and the
 * volume toggles. Scene changes go through the "Loading" scene, which reads sceneToLoad.
 * startingCompany and tutorialCompany carry a one-shot request into the next scene, and each is
 * cleared once it is used. Several panels flip raycast blocking on the main scene's "Canvas 2D"
 * through FixMainScreen, so their open and close calls must come in pairs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleFu;

public class GameInfo : MonoBehaviour
{
    /// <summary>
    /// Filled by Login from the saved logged-in user and left null when none is saved; the login
    /// scripts read its ID after calling Login.
    /// </summary>
    [NonSerialized]
    public User user;

    /// <summary>
    /// Assigned in Awake only by the instance that survives the duplicate check.
    /// </summary>
    public static GameInfo gameInfo;
    public GameObject loading;

    public GameObject search;
    public GameObject config;
    public Toggle soundOn;
    public Toggle soundOff;

    public Text name;
    public Text title;
    public Text level;
    public Text cupons;
    public Image image;

    [NonSerialized]
    public AchievementsManager achievementsManager;

    [NonSerialized]
    //vai ver na pagina de cartas esses dados que foram guardados dessa forma pois as cartas sao destruidas
    public CardsManager cardsManager;

    /// <summary>
    /// Layout captured in Awake and reapplied in OnLevelWasLoaded, after the object has been moved
    /// under the new scene's Canvas.
    /// </summary>
    private Vector3 position;
    private Vector3 scale;
    private Vector3 sizeDelta;

    [NonSerialized]
    public bool isFirstScene = true;

    [NonSerialized]
    public string sceneToLoad = string.Empty;

    [NonSerialized]
    public SearchCompanyButton startingCompany;

    [NonSerialized]
    public Sticker tutorialCompany = null;

    public void ShowTutorialCompany()
    {
        if(tutorialCompany != null)
        {
            CardsDisplay display = GameObject.Find("CardsDisplay").GetComponent<CardsDisplay>();

            // Checks only the first numberOfBrasilPacks containers, matching on the company of
            // each pack's first sticker, and opens the first pack that matches.
            for(int i = 0; i < cardsManager.numberOfBrasilPacks; i++)
            {
                if(display.containers[i].GetComponent<StickerPack>().stickers[0].companyID == tutorialCompany.companyID)
                {
                    display.containers[i].GetComponent<StickerPack>().EnterPack();
                    break;
                }
            }

            // Cleared even when no pack matched, so this jump runs at most once per request.
            tutorialCompany = null;
        }
    }

    public void StartLoading()
    {
        loading.SetActive(true);

        if(Application.loadedLevelName == "APEX-LOGIN")
        {
            GameObject.Find("LoginManager").GetComponent<LoginManager>().loading.SetActive(true);
        }

        // FixMainScreen flips raycast blocking rather than setting it, so StartLoading and
        // EndLoading must be called in pairs to leave the main screen as it was.
        FixMainScreen();
    }

    public void EndLoading()
    {
        loading.SetActive(false);

        if (Application.loadedLevelName == "APEX-LOGIN")
        {
            GameObject.Find("LoginManager").GetComponent<LoginManager>().loading.SetActive(false);
        }

        FixMainScreen();
    }

    public void SetVolume(float volume)
    {
        AudioController.SetGlobalVolume(volume);
        // The volume is saved as well, and the confirmation sound is skipped when the new volume
        // is zero.
        PlayerPrefsManager.SetVolume(volume);

        if(AudioController.GetGlobalVolume()>0)
        {
            AudioController.Play("button_next");
        }
    }

    public void SearchSwap(float delay)
    {
        // Closing plays the reverse animation now and deactivates the panel after delay seconds;
        // opening activates it at once and flips main-screen blocking.
        if(search.activeSelf)
        {
            AudioController.Play("button_back");

            search.GetComponent<Animator>().Play("Search_animation_reverse");
            SearchExitWithDelay(delay);
        }
        else
        {
            AudioController.Play("button_next");

            search.SetActive(true);
            search.GetComponent<Animator>().Play("Search_animation");

            FixMainScreen();
        }
    }

    void LoadMenuScene()
    {
        gameInfo.sceneToLoad = "APEX-MAIN APP";
        Application.LoadLevel("Loading");

        FixMainScreen();
    }

    public void SearchExit()
    {
        // Flips blocking only while the panel is still open, so a second call cannot flip it back
        // again.
        if (search.activeSelf)
            FixMainScreen();
        search.SetActive(false);
    }

    public void SearchExitWithDelay(float delay)
    {
        Invoke("SearchExit", delay);
    }

    public void FixMainScreen()
    {
        if (Application.loadedLevelName == "APEX-MAIN APP")
        {
            CanvasGroup initial2DCanvasGroup = GameObject.Find("Canvas 2D").GetComponent<CanvasGroup>();
            // Toggled rather than assigned: one call turns clicks on the main 2D canvas off and
            // the next turns them back on. In any other scene nothing happens.
            initial2DCanvasGroup.blocksRaycasts = !initial2DCanvasGroup.blocksRaycasts;
        }
    }

    public void CancelConfig()
    {
        if (Application.loadedLevelName == "APEX-MAIN APP")
        {
            CanvasGroup initial2DCanvasGroup = GameObject.Find("Canvas 2D").GetComponent<CanvasGroup>();
            // Blocking already off means a panel covers the main screen; only then is the reverse
            // animation played and blocking restored.
            if(!initial2DCanvasGroup.blocksRaycasts)
            {
                config.GetComponent<Animator>().Play("reverse");
                FixMainScreen();
            }
        }
    }

    void Awake ()
    {
        // Every copy that finds another object with its tag destroys itself, so only the first one
        // persists through DontDestroyOnLoad.
        if(GameObject.FindGameObjectsWithTag(transform.tag).Length>1)
        {
            Destroy(gameObject);
        }
        else if(gameObject.activeSelf)
        {
            DontDestroyOnLoad(gameObject);

            gameInfo = this;

            achievementsManager = GetComponent<AchievementsManager>();
            cardsManager = GetComponent<CardsManager>();

            position = transform.localPosition;
            scale = transform.localScale;
            sizeDelta = GetComponent<RectTransform>().sizeDelta;

            AudioController.SetGlobalVolume(PlayerPrefsManager.GetVolume());
            // The value the controller now holds is written back, so the stored volume and the
            // playing volume agree.
            PlayerPrefsManager.SetVolume(AudioController.GetGlobalVolume());

            // Any volume above zero counts as sound on.
            if (AudioController.GetGlobalVolume()>0)
            {
                soundOn.isOn = true;
                soundOff.isOn = false;
            }
            else
            {
                soundOn.isOn = false;
                soundOff.isOn = true;
            }
        }
    }

    public void Login()
    {
        user = PlayerPrefsManager.GetLoggedUser();

        // With no saved user the labels keep their current text.
        if (user == null)
            return;

        // Shows the part of the email before "@", e.g. "user@host" gives "user".
        name.text = user.email.Substring(0, user.email.IndexOf("@"));
        level.text = PlayerPrefsManager.GetLevel(user.ID).ToString();
        cupons.text = user.cupons.ToString();

        SetFavoriteAchievement();
    }

    public void SetFavoriteAchievement()
    {
        int lastAchievement = PlayerPrefsManager.GetFavoriteAchievement();

        // -1 means no favourite is set, so the last unlocked achievement is used; if that is also
        // -1 the title and image stay unchanged.
        if (lastAchievement == -1)
        {
            lastAchievement = PlayerPrefsManager.GetLastAchievement();
        }

        if(lastAchievement != -1)
        { 
            string newTitle = null;
            string newImage = null;

            for (int i = 0; i < Achievements_GoogleFu.Instance.Rows.Count; i++)
            {
                // Compares each row name, minus its first three characters, with the achievement
                // number; e.g. a row name ending in "12" after those three matches achievement 12.
                // There is no break, so the last matching row wins.
                if(Achievements_GoogleFu.Instance.rowNames[i].Substring(3, Achievements_GoogleFu.Instance.rowNames[i].Length - 3) == lastAchievement.ToString())
                {
                    newTitle = Achievements_GoogleFu.Instance.Rows[i]._title;
                    newImage = Achievements_GoogleFu.Instance.Rows[i]._image;
                }
            }

            if (newTitle != null)
            {
                title.text = newTitle;
            }

            if (newImage != null)
            {
                for (int i = 0; i < achievementsManager.achievementsImages.Count; i++)
                {
                    // Sprites are matched by asset name to the row's image field; the last match
                    // wins.
                    if (achievementsManager.achievementsImages[i].name == newImage)
                    {
                        image.sprite = achievementsManager.achievementsImages[i];
                    }
                }
            }
        }
    }

    void OnLevelWasLoaded(int level)
    {
        isFirstScene = false;
        // The object survives the load, so it is reparented under the new scene's "Canvas" without
        // keeping world position, and its stored local layout is then restored.
        transform.SetParent(GameObject.Find("Canvas").transform, false);
        transform.localPosition = position;
        transform.localScale = scale;
        GetComponent<RectTransform>().sizeDelta = sizeDelta;
    }

    public void CheckCompany()
    {
        // One-shot: the request is shown once and then cleared.
        if(startingCompany!=null)
        {
            startingCompany.ShowCompany();
            startingCompany = null;
        }
    }

}
