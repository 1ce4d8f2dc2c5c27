using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Admin view of one user's stickers: builds a button per sticker, collects selected IDs in
/// stickerIDs and sends them to the server in one call.
/// </summary>
public class UnlockCards : MonoBehaviour{

	//admin screen object
	public AdminScreen admin;
	//grid 
	public Transform grid;
	//Game Object Sticker Prefab
	public GameObject stickerPrefab;
	public GameObject cardsUnlocked;
	public Button unlockCardsButton;
	//grid original Pos
	private Vector3 gridPos;
	//List of stickers selected to unlock
	[System.NonSerialized]
	public List<int> stickerIDs = new List<int>();
	//list of stickers which are created
	private List<GameObject> companies = new List<GameObject>();
	//cards manager
	private CardsManager cardsManager;

	//initialize
	public void Start(){
		// Saved once so each rebuild offsets the grid from its starting position, not from the
		// last shifted one.
		gridPos = grid.transform.position;
		cardsManager = GameInfo.gameInfo.GetComponent<CardsManager>();
	}
	//Enable the unlock button only when at least one sticker is selected
	public void CheckSelectedStickers(){
		if(stickerIDs.Count > 0)
			unlockCardsButton.interactable = true;
		else
			unlockCardsButton.interactable = false;
	}
	//Destroy Stickers
	public void DestroyStickers(){
		//iterates over companies stickers
		for (int i = 0; i < companies.Count; i++)
		{
			// Destroy only removes the objects; the list is replaced with a new one when the
			// server answers.
			Destroy(companies[i]);
		}
	}
	//call back end for stickers information
	public void PrepareStickers(){
		// Clears the old buttons before the request, so the grid stays empty while loading.
		DestroyStickers();
		List<BackEndParameter> parameters = new List<BackEndParameter>();
		// The selected user is identified by the text shown in the admin's user label.
		parameters.Add (new BackEndParameter ("email", admin.selectUserNameLabel.text));
		StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.GetUserStickers, parameters, OnStickersDisplay, OnError));
		GameInfo.gameInfo.StartLoading();
	}
	//When the back end returns, parse the sticker information to initialize the stickers
	public void OnStickersDisplay(List<Sticker> result){
		//End loading
		GameInfo.gameInfo.EndLoading();
		// A fresh selection list each rebuild, so IDs picked before an unlock are not sent again.
		stickerIDs = new List<int>();
		CheckSelectedStickers();
		//Geth the companies and stickers cards of the game from storage
		List<Sticker> backgroundCards = cardsManager.backgroundCards;
		List<Sticker> brasilCards = cardsManager.brasilCards;
		// Company accounts get only background cards whose company is flagged 1 for them; other
		// roles get all brasil cards first, then all background cards.
		companies = new List<GameObject>();
		//If company, adds only corresponding stickers
		if(GameInfo.gameInfo.user.accessType == AccessType.Company){
			//Iterates over sticker lists
			for (int i = 0; i < backgroundCards.Count; i++){
				//check if the sticker's company is assigned to the user in player prefs
				if(PlayerPrefsManager.GetUserCompany(GameInfo.gameInfo.user.ID, backgroundCards[i].companyID) == 1){
					//Create sticker
					GameObject gm = Instantiate(stickerPrefab, transform.position, transform.rotation) as GameObject;
					// Parent is set first so the local position and scale that follow are relative
					// to the grid.
					gm.transform.SetParent(grid);
					gm.transform.localPosition = Vector3.zero;
					gm.transform.localScale = new Vector3(1,1,1);
					//Fill information
					gm.GetComponent<StickerAdminButton>().SetInfo(backgroundCards[i], result, cardsManager, this);
					companies.Add(gm);
				}
			}
		}else {
			//Otherwise add all brasil stickers first, then all company stickers
			//Iterates over sticker lists
			for (int i = 0; i < brasilCards.Count; i++)
			{
				//Create sticker
				GameObject gm = Instantiate(stickerPrefab, transform.position, transform.rotation) as GameObject;
				gm.transform.SetParent(grid);
				gm.transform.localPosition = Vector3.zero;
				gm.transform.localScale = new Vector3(1,1,1);
				//Fill information
				gm.GetComponent<StickerAdminButton>().SetInfoBrasil(brasilCards[i], result, cardsManager, this);
				companies.Add(gm);
			}
			//Iterates over sticker lists
			for (int i = 0; i < backgroundCards.Count; i++)
			{
				//Create sticker
				GameObject gm = Instantiate(stickerPrefab, transform.position, transform.rotation) as GameObject;
				gm.transform.SetParent(grid);
				gm.transform.localPosition = Vector3.zero;
				gm.transform.localScale = new Vector3(1,1,1);
				//Fill information
				gm.GetComponent<StickerAdminButton>().SetInfo(backgroundCards[i], result, cardsManager, this);
				companies.Add(gm);
			}
		}
		//resize grid
		float rowHeight = grid.GetComponent<GridLayoutGroup>().cellSize.y + grid.GetComponent<GridLayoutGroup>().spacing.y;
		// Shifts the grid down by its full content height, e.g. 10 stickers with cell 100 and
		// spacing 10 move it 1100 below its start.
		grid.position = new Vector3(grid.position.x, gridPos.y - companies.Count * rowHeight , grid.position.z);
		// The height matches the shift above, one row of cellSize plus spacing per sticker.
		grid.GetComponent<RectTransform>().sizeDelta = new Vector2(grid.GetComponent<RectTransform>().sizeDelta.x,companies.Count*rowHeight);
	}
	//In case of error with the back end call
	public void OnError(){
		// Only stops the loading indicator; the grid is left as it was.
		GameInfo.gameInfo.EndLoading();
	}

	//Function to give stickers to user
	public void GiveStickers(){
		// Builds a comma separated list, e.g. IDs 3, 7, 12 become "3,7,12".
		string result = string.Empty;
		for (int i = 0; i < stickerIDs.Count; i++)
		{
			result += stickerIDs[i];
			result += ",";
		}
		// Drops the trailing comma; this needs at least one ID, because Substring(0, -1) on an
		// empty string throws.
		result = result.Substring(0,result.Length-1);
		Debug.Log(result);
		//start giving process

		GameInfo.gameInfo.StartLoading();

		List<BackEndParameter> parameters = new List<BackEndParameter>();
		parameters.Add (new BackEndParameter("email", admin.selectUserNameLabel.text));
		parameters.Add(new BackEndParameter("stickerIDs", result));
		//Call back end to give the selected stickers
		StartCoroutine(StaticBackEnd.CallBackEndFunction(BackEndCalls.GiveAnyStickers, parameters, OnGiveStickers, OnError));
	}
	//When the back end returns, reload the stickers and show the unlocked message
	public void OnGiveStickers(bool result){
		//Log the result
		Debug.Log ("OnGiveStickers: " + result);
		//Stop Loadgin
		GameInfo.gameInfo.EndLoading();
		// Reloads from the server so the grid shows what was just unlocked.
		PrepareStickers();
		cardsUnlocked.SetActive(result);

	}
	
}
