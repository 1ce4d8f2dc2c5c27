/*
 * Admin panel that changes the role of the user named in admin.selectUserNameLabel to Promoter,
 * Company or Admin. The Select methods set currentAccessType and recolor the three choice images.
 * Password fields enable their confirm buttons once they hold text, and for Company once a company
 * is chosen. ConfirmNewAdmin opens the popup for the current type, and TurnIntoStaff sends the
 * change to the back end, showing newAdminPopUp on success. The company list is built from the
 * cards manager's background cards the first time the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnAdminButton : MonoBehaviour {
	public Image promoterImage;
	public Image companyImage;
	public Image adminImage;
	public Color defaultColor;
	public Color chosenColor;
	public AdminScreen admin;
	public GameObject passwordPopUp;
	public GameObject companyPasswordPopUp;
	public GameObject newAdminPopUp;
	public Text passwordField;
	public Text companyPasswordField;
	public Text confirmPasswordField;
	public Text accessTypeLabel;
	public Button enterConfirmPassword;
	public Button companyEnterConfimPassword;

	public Transform companyGrid;
	public GameObject companyPrefabs;

	/// <summary>
	/// Stays null until set from outside this class; while it is null, the Company confirm button
	/// stays disabled.
	/// </summary>
	[System.NonSerialized] public string chosenCompanyID = null;

	public AccessType currentAccessType = AccessType.Promoter;

	List<GameObject> companyContainers = new List<GameObject>();
	CardsManager cardsManager;

	public void OnEnable() {
		// Only the first enable builds the company buttons, one per background card, so reopening
		// the panel does not duplicate them.
		if (companyContainers.Count == 0) {
			cardsManager = GameInfo.gameInfo.cardsManager;
			for (int i = 0; i < cardsManager.backgroundCards.Count; i++) {
				GameObject go = Instantiate(companyPrefabs, transform.position, transform.rotation) as GameObject;
				go.transform.SetParent(companyGrid);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.localPosition = Vector3.zero;
			
				go.GetComponent<CompanyAdminButton>().SetInfo(cardsManager.backgroundCards[i], this);

				companyContainers.Add(go);
			}
		}

		SwapColor();
	}

	public void ResetContainers() {
		for (int i = 0; i < companyContainers.Count; i++) {
			companyContainers[i].GetComponent<CompanyAdminButton>().Reset();
		}
	}

	public void CheckPassword() {
		// The check runs 0.1 seconds later and reads the field text as it stands at that time.
		Invoke("RealCheckPassword", 0.1f);
	}

	void RealCheckPassword() {
		if (currentAccessType == AccessType.Company) {
			if (companyPasswordField.text.Length > 0 && chosenCompanyID != null) {
				companyEnterConfimPassword.interactable = true;
			}
			else {
				companyEnterConfimPassword.interactable = false;
			}
		}
		else {
			if (passwordField.text.Length > 0) {
				enterConfirmPassword.interactable = true;
			}
			else {
				enterConfirmPassword.interactable = false;
			}
		}
	}

	public void ConfirmPassword() {
		if (currentAccessType == AccessType.Company) {
			confirmPasswordField.text = companyPasswordField.text;
		}
		else {
			confirmPasswordField.text = passwordField.text;
		}
	}

	public void ConfirmNewAdmin() {
		// Company access has its own password popup; Promoter and Admin share passwordPopUp.
		if (currentAccessType == AccessType.Company) {
			companyPasswordPopUp.SetActive(true);
		}
		else {
			passwordPopUp.SetActive(true);
		}
	}

	public void SelectPromoter() {
		currentAccessType = AccessType.Promoter;
		SwapColor();
	}

	public void SelectCompany() {
		currentAccessType = AccessType.Company;
		SwapColor();
	}

	public void SelectAdmin() {
		currentAccessType = AccessType.Admin;
		SwapColor();
	}

	public void SwapColor() {
		// All three images go back to defaultColor first, so only the current type ends up in
		// chosenColor.
		promoterImage.color = defaultColor;
		companyImage.color = defaultColor;
		adminImage.color = defaultColor;

		switch (currentAccessType) {
			case AccessType.Promoter:
				promoterImage.color = chosenColor;
				break;
			case AccessType.Company:
				companyImage.color = chosenColor;
				break;
			case AccessType.Admin:
				adminImage.color = chosenColor;
				break;
		}

	}

	public void TurnIntoStaff() {
		Debug.Log("turn into staff");
		
		List<BackEndParameter> parameters;
		// Every case sends the same call with accessType as the enum's int value in string form.
		// Promoter and Admin read passwordField, while Company reads companyPasswordField and also
		// sends chosenCompanyID as companiesIDs.
		switch (currentAccessType) {
			case AccessType.Promoter:
				BackEndCalls changeRoleCall = BackEndCalls.ChangeAccessType;
				parameters = new List<BackEndParameter>();
				parameters.Add(new BackEndParameter("email", admin.selectUserNameLabel.text));
				parameters.Add(new BackEndParameter("password", passwordField.text));
				parameters.Add(new BackEndParameter("accessType", ((int)AccessType.Promoter).ToString()));
				StartCoroutine(StaticBackEnd.CallBackEndFunction(changeRoleCall, parameters, OnTurnSuccess, OnTurnError, false));

			break;
			case AccessType.Company:
				changeRoleCall = BackEndCalls.ChangeAccessType;
				parameters = new List<BackEndParameter>();
				parameters.Add(new BackEndParameter("email", admin.selectUserNameLabel.text));
				parameters.Add(new BackEndParameter("password", companyPasswordField.text));
				parameters.Add(new BackEndParameter("accessType", ((int)AccessType.Company).ToString()));
				parameters.Add(new BackEndParameter("companiesIDs", chosenCompanyID));
				StartCoroutine(StaticBackEnd.CallBackEndFunction(changeRoleCall, parameters, OnTurnSuccess, OnTurnError, false));

			break;
			case AccessType.Admin:
				changeRoleCall = BackEndCalls.ChangeAccessType;
				parameters = new List<BackEndParameter>();
				parameters.Add(new BackEndParameter("email", admin.selectUserNameLabel.text));
				parameters.Add(new BackEndParameter("password", passwordField.text));
				parameters.Add(new BackEndParameter("accessType", ((int)AccessType.Admin).ToString()));
				StartCoroutine(StaticBackEnd.CallBackEndFunction(changeRoleCall, parameters, OnTurnSuccess, OnTurnError, false));

			break;
		}
	}

	void OnTurnSuccess(bool result) {
		// currentAccessType is read when the callback runs, so a selection changed while the call
		// was pending is what the label shows.
		accessTypeLabel.text = currentAccessType.ToString();
		newAdminPopUp.SetActive(true);
		Debug.Log("turned into staff");
	}

	void OnTurnError() {
	}
}
