/*
 * Admin screen that lists users by email and runs backend actions on the selected one. Awake
 * starts the user list request and shows the action buttons allowed by the logged user's access
 * type. SelectUser stores the chosen email and opens a popup whose labels all show it. The unlock
 * actions then send requests through StaticBackEnd coroutines. Success callbacks show the "cards
 * unlocked" object, and listing failures show a no-connection popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AdminScreen : MonoBehaviour 
{
	public SearchList searcher;

	public CanvasGroup scrollGroup;

	public GameObject selectUserPopUp;

	public Text selectUserNameLabel;
	public Text unlockAllCardsNameLabel;
	public Text unlockCardNameLabel;
	public Text enableStaffNameLabel;
    public Text brasilLabel;
    public Text staffConfirmLabel;
    public Text confirmPasswordLabel;
    public Text enterPasswordLabel;

    public Text companyEnterPasswordLabel;

    public Text newAdminLabel;


    /// <summary>
    /// Holds the last non-null backend result. It stays null until OnListUsers runs.
    /// </summary>
    private List<User> users;

	/// <summary>
	/// Holds the searcher entry picked by the user. Since the searcher list holds emails, this is
	/// sent as the "email" parameter.
	/// </summary>
	private string selectedUser;

	public Button unlockAllCards;
	public Button unlockCard;
	public Button enableStaff;

    public GameObject cardsUnlocked;

    public GameObject noConnectionPopUp;

    public GameObject unlockAllCardsButton;
    public GameObject unlockAllCardsForOneButton;
    public GameObject unlockSpecificCardsButton;
    public GameObject turnIntoStaffButton;

    // Use this for initialization
    public void Awake () 
	{
		// The request is asynchronous, so the button setup below runs before the user list
		// arrives.
		ListUsers();

		User user = PlayerPrefsManager.GetLoggedUser();

        // Client sees no action buttons. Promoter gets unlock-all-for-one and specific cards.
        // Company gets specific cards only. Admin gets all four. Any other type keeps the buttons
        // as set in the scene.
        switch (user.accessType)
        {
            case AccessType.Client: 
                unlockAllCardsButton.SetActive(false);
                unlockAllCardsForOneButton.SetActive(false);
                unlockSpecificCardsButton.SetActive(false);
                turnIntoStaffButton.SetActive(false);

                break;
            case AccessType.Promoter:
                unlockAllCardsButton.SetActive(false);
                unlockAllCardsForOneButton.SetActive(true);
                unlockSpecificCardsButton.SetActive(true);
                turnIntoStaffButton.SetActive(false);

                break;
            case AccessType.Company:
                unlockAllCardsButton.SetActive(false);
                unlockAllCardsForOneButton.SetActive(false);
                unlockSpecificCardsButton.SetActive(true);
                turnIntoStaffButton.SetActive(false);

                break;
            case AccessType.Admin:
                unlockAllCardsButton.SetActive(true);
                unlockAllCardsForOneButton.SetActive(true);
                unlockSpecificCardsButton.SetActive(true);
                turnIntoStaffButton.SetActive(true);

                break;
        }
	}

	public void SelectUser(string username)
	{
		// Stops clicks reaching the list behind the popup, and SetAsLastSibling draws the popup
		// above its siblings.
		scrollGroup.blocksRaycasts = false;

		selectUserPopUp.SetActive(true);
		selectUserPopUp.GetComponent<RectTransform>().SetAsLastSibling();

		selectUserNameLabel.text = username;
		unlockAllCardsNameLabel.text = username;
		unlockCardNameLabel.text = username;
		enableStaffNameLabel.text = username;
        brasilLabel.text = username;
        staffConfirmLabel.text = username;
        confirmPasswordLabel.text = username;
        enterPasswordLabel.text = username;
        companyEnterPasswordLabel.text = username;


        newAdminLabel.text = username;
        

		selectedUser = username;

		unlockAllCards.interactable = true;
		unlockCard.interactable = true;
		enableStaff.interactable = true;
	}

    public void UnlockAllForOne()
    {
        BackEndCalls call = BackEndCalls.GiveAllStickers;

        List<BackEndParameter> parameters = new List<BackEndParameter>();

        parameters.Add(new BackEndParameter("email", selectedUser));

        // OnUnlockAllForOne runs with the backend result, and OnUnlockAllForOneError runs when the
        // call fails.
        StartCoroutine(StaticBackEnd.CallBackEndFunction(call, parameters, OnUnlockAllForOne, OnUnlockAllForOneError));
    }

    void OnUnlockAllForOne(bool result)
    {
        // A false result hides the confirmation object instead of showing it.
        cardsUnlocked.SetActive(result);
    }

    void OnUnlockAllForOneError()
    {
    }

    public void ListUsers()
    {
        Debug.Log("ListUsers");
        StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.ListAllUsers, new List<BackEndParameter>(), OnListUsers, OnListUsersError));
    }

    void OnListUsersError()
    {
        Debug.Log("no internet connection");
        noConnectionPopUp.SetActive(true);
    }

    public void OnListUsers(List<User> result = null)
    {
        users = result;
        Debug.Log("OnListUsers");
        // When the result is null, the searcher keeps its previous list.
        if (users != null)
        {
            searcher.testList = new List<string>();

            for (int i = 0; i < users.Count; i++)
            {
                searcher.testList.Add(users[i].email);
            }

            // Rebuilds the searchable list from user emails and then refilters it after 0.1
            // seconds.
            searcher.FilterWithDelay(0.1f);
        }
    }

	public void UnlockAll()
	{
        Debug.Log("UnlockAll");
		StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.UnlockAll, new List<BackEndParameter>(), OnUnlockAll, OnUnlockAllError));
	}

    void OnUnlockAllError()
    {
    }

	public void OnUnlockAll(bool result)
	{
		cardsUnlocked.SetActive(result);

        Debug.Log("OnUnlockAll: " + result);
    }

	public void LoadMenu()
	{
		// Records the target scene on GameInfo before switching to the Loading scene.
		GameInfo.gameInfo.sceneToLoad = "APEX-MAIN APP";
		Application.LoadLevel("Loading");
	}
}
