/*
 * Runs the login scene: disclaimer, email check, sign-up, password prompt and first entry. Saved
 * users who have already accepted the disclaimer skip straight to nextScene. VerifyEmail validates
 * the address and asks the back end whether the user exists. Existing users log in with the email
 * alone, and a failed attempt shows the password pop-up. New users must pick an area before
 * confirming, and CreateUser then logs them in with isNewUser set. After a successful login,
 * company accounts fetch and store their companies, and new users are granted a first achievement
 * before moving on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GoogleFu;

public class LoginManager : MonoBehaviour {
    public Text emailField;
    public Text businessField;
    public GameObject wrongEmailPopUp;
    public GameObject wrongPasswordPopUp;
    public GameObject emptyBusinessPopUp;
    public GameObject emailConfirmationPopUp;
    public GameObject requirePasswordPopUp;
    public GameObject noConnectionPopUp;

    public GameObject loading;

    public GameObject disclaimer;

    public Button nextButton;

    /// <summary>
    /// Label text captured at Start, so OnUserExists can tell whether an area has been picked
    /// since.
    /// </summary>
    string businessStartingText;

    public string nextScene;

    GameInfo manager;

    /// <summary>
    /// Set only after a successful CreateUser and cleared in FirstAchievement, so the first
    /// achievement is granted once.
    /// </summary>
    bool isNewUser;



    // Use this for initialization
    void Start ()
    {
        manager = GameInfo.gameInfo;
        businessStartingText = businessField.text;

        // Until the disclaimer is accepted the next button stays disabled, even for a saved user.
        if (PlayerPrefsManager.GetDisclaimer())
        {
            disclaimer.SetActive(false);
            nextButton.interactable = true;

            if (PlayerPrefsManager.GetLoggedUser() != null)
            {
                manager.Login();
                Debug.Log("loguei com " + PlayerPrefsManager.GetLoggedUser().email);
                Application.LoadLevel(nextScene);
            }
        }
        else
        {
            disclaimer.SetActive(true);
            nextButton.interactable = false;
        }

    }

    public void SetDisclaimerOff()
    {
        disclaimer.SetActive(false);
        PlayerPrefsManager.SetDisclaimer();
        // The button is enabled after a short delay rather than in the same call.
        Invoke("ActivateNextButton", 0.1f);
    }

    public void ActivateNextButton()
    {
        nextButton.interactable = true;
    }

    public void ExecuteLogin()
    {
        BackEndCalls func = BackEndCalls.Login;
        List<BackEndParameter> param = new List<BackEndParameter>();
        param.Add(new BackEndParameter("email", emailField.text));

        // The email-only attempt; its error path is the password pop-up, not a connection message.
        StartCoroutine(StaticBackEnd.CallBackEndFunction(func, param, true, OnUserLogin, OnRequirePasswordDisplay));
    }

    public void ExecuteLoginWithPassword(GameObject area)
    {
        BackEndCalls func = BackEndCalls.Login;
        List<BackEndParameter> param = new List<BackEndParameter>();
        param.Add(new BackEndParameter("email", emailField.text));
        // The password is read from the Text on the given object and sent along with the stored
        // email.
        param.Add(new BackEndParameter("password", area.GetComponent<Text>().text));

        StartCoroutine(StaticBackEnd.CallBackEndFunction(func, param, true, OnUserLogin, OnRequirePasswordDisplay));
    }

    public void OnRequirePasswordDisplay()
    {
        AudioController.Play("button_next");
        emailConfirmationPopUp.SetActive(false);
        requirePasswordPopUp.SetActive(true);
    }

    public void OnUserLogin(User result = null)
    {
        // A null result is treated as a wrong password.
        if (result != null)
        {
            PlayerPrefsManager.SaveLoggedUser(result);

            // Login reloads the user just saved, so manager.user is set before its ID is read for
            // company accounts.
            manager.Login();

            if (result.accessType != AccessType.Company)
            {
                // New users go through FirstAchievement, which loads nextScene directly instead of
                // going through "Loading".
                if (isNewUser)
                    FirstAchievement();
                else
                {
                    AudioController.Play("button_next");
                    GameInfo.gameInfo.sceneToLoad = nextScene;
                    Application.LoadLevel("Loading");
                }
            }
            else
            {
                BackEndCalls func = BackEndCalls.GetUserCompanies;
                List<BackEndParameter> param = new List<BackEndParameter>();
                param.Add(new BackEndParameter("userID", manager.user.ID.ToString()));
                // Company accounts continue only from OnGetUserCompanies or
                // OnGetUserCompaniesError.
                StartCoroutine(StaticBackEnd.CallBackEndFunction(func, param, OnGetUserCompanies, OnGetUserCompaniesError, false));
            }
        }
        else
        {
            wrongPasswordPopUp.SetActive(true);
            AudioController.Play("button_back");
        }
    }

    public void OnGetUserCompanies(List<int> result)
    {
        Debug.Log("loguei com company");

        for(int i = 0; i < result.Count; i++)
        {
            PlayerPrefsManager.SetUserCompany(manager.user.ID, result[i]);
        }

        // Same branching as for non-company users, applied after the company IDs have been saved.
        if (isNewUser)
        {
            FirstAchievement();
        }
        else
        {
            AudioController.Play("button_next");
            GameInfo.gameInfo.sceneToLoad = nextScene;
            Application.LoadLevel("Loading");
        }
    }

    public void OnGetUserCompaniesError()
    {
        Debug.Log("cannot get user companies; trying again");
        // No retry happens here; the pop-up is left for the player to try again.
        noConnectionPopUp.SetActive(true);
        AudioController.Play("button_back");
    }

    /// <summary>
    /// Picks the last table row whose trigger id starts with "A" and unlocks it. Both branches then
    /// load nextScene.
    /// </summary>
    public void FirstAchievement()
    {
        // Cleared first so that no later login repeats the grant.
        isNewUser = false;

        string firstAchievement = null;

        for (int i = 0; i < Achievements_GoogleFu.Instance.Rows.Count; i++)
        {
            if (Achievements_GoogleFu.Instance.Rows[i]._triggerid.Substring(0, 1) == "A")
            {
                // The number after the first three characters of the row name is what gets parsed
                // and unlocked, so that part must hold only digits.
                firstAchievement = Achievements_GoogleFu.Instance.rowNames[i].Substring(3, Achievements_GoogleFu.Instance.rowNames[i].Length - 3);
            }
        }

        if(firstAchievement!=null)
        {
            Debug.Log("unlock first achievement " + firstAchievement);
            GameInfo.gameInfo.achievementsManager.UnlockMultipleAchievements(new List<int> { int.Parse(firstAchievement) });

            Application.LoadLevel(nextScene);
            AudioController.Play("button_next");
        }
        else
        {
            Application.LoadLevel(nextScene);
            AudioController.Play("button_next");
        }
    }


    /// <summary>
    /// Loads nextScene and plays the confirmation sound, logging the achievement ID.
    /// </summary>
    public void OnUnlockFirstAchievement(Achievement result)
    {
        Debug.Log("on unlock first achievement: " + result.achievementID);
        Application.LoadLevel(nextScene);
        AudioController.Play("button_next");
    }

    void OnUnlockFirstAchievementError()
    {
        Debug.Log("cannot unlock first achievement; trying again");
        // Calls FirstAchievement again, which tries the unlock once more and loads nextScene.
        FirstAchievement();
    }

    public void DefineBusiness(GameObject area)
    {
        // Copies the chosen area's label text; this is the change OnUserExists checks for.
        businessField.text = area.GetComponent<Text>().text;
    }
    

    public void VerifyEmail(GameObject area)
    {
        // Hidden first because this is also the retry path after a connection error.
        noConnectionPopUp.SetActive(false);

        // Case-insensitive match against the whole string, since \A and \Z anchor both ends;
        // emailField is updated only when it matches.
        bool isValid = Regex.IsMatch(area.GetComponent<Text>().text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);

        if (isValid)
        {
            emailField.text = area.GetComponent<Text>().text;

            BackEndCalls func = BackEndCalls.UserExists;
            List<BackEndParameter> param = new List<BackEndParameter>();
            param.Add(new BackEndParameter("email", emailField.text));

            StartCoroutine(StaticBackEnd.CallBackEndFunction(func, param, OnUserExists, OnUserExistsError, false));
        }
        else
        {
            AudioController.Play("button_back");
            wrongEmailPopUp.SetActive(true);
        }

    }

    void OnUserExistsError()
    {
        AudioController.Play("button_back");
        noConnectionPopUp.SetActive(true);
    }

    public void OnUserExists(bool result)
    {
        if (result)
        {
            ExecuteLogin();
        }
        else
        {
            // A new user whose area label still shows its starting text has not picked an area
            // yet, so sign-up is blocked.
            if (businessField.text == businessStartingText)
            {
                emptyBusinessPopUp.SetActive(true);
                AudioController.Play("button_back");
            }
            else
            {
                emptyBusinessPopUp.SetActive(false);
                emailConfirmationPopUp.SetActive(true);
                AudioController.Play("button_next");
            }
        }
    }

    /// <summary>
    /// New accounts are Client accounts with a password of "0", plus the chosen area.
    /// </summary>
    public void CreateUser()
    {
        BackEndCalls func = BackEndCalls.NewUser;
        List<BackEndParameter> param = new List<BackEndParameter>();

        param.Add(new BackEndParameter("email", emailField.text));
        param.Add(new BackEndParameter("accessType", ((int)AccessType.Client).ToString()));
        param.Add(new BackEndParameter("area", businessField.text));
        param.Add(new BackEndParameter("password", "0"));

        StartCoroutine(StaticBackEnd.CallBackEndFunction(func, param, OnCreateUser, OnCreateUserError, false));
    }

    void OnCreateUserError()
    {
        Debug.Log("cannot create new user; trying again");
        noConnectionPopUp.SetActive(true);
        // The confirmation pop-up is closed so the no-connection message is visible in its place.
        emailConfirmationPopUp.SetActive(false);

        AudioController.Play("button_back");
    }

    public void OnCreateUser(bool result)
    {
        Debug.Log("Create User: " + result);
        // A false result only logs; the pop-ups are left as they are.
        if (result == true)
        {
            isNewUser = true;
            ExecuteLogin();
        }
    }
}
