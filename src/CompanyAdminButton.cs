using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A company on the admin's role panel; choosing it makes it the company of a new Company account.
/// </summary>
public class CompanyAdminButton : MonoBehaviour {
	public Text companyName;
	public Image image;

	Sticker backgroundCard;
	TurnAdminButton turnAdmin;

	public void SetInfo(Sticker _backgroundCard, TurnAdminButton _turnAdmin) {
		backgroundCard = _backgroundCard;
		turnAdmin = _turnAdmin;
		companyName.text = backgroundCard.companyName;
	}

	public void OnClick() {
		turnAdmin.ResetContainers();
		image.color = turnAdmin.chosenColor;
		turnAdmin.chosenCompanyID = backgroundCard.companyID.ToString();
		turnAdmin.CheckPassword();
	}

	public void Reset() {
		image.color = turnAdmin.defaultColor;
	}
}
