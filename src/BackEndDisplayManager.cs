/*
 * Shows backend query results in NGUI popups. Each Show method activates one popup and writes
 * values into UILabel children looked up by name. The child names, such as "ID", "email" and
 * "result", must exist under the popup or the lookup fails. The list methods join each field into
 * one column string separated by " | ". ShowStickers also records the displayed sticker IDs in
 * userStickersIDs for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackEndDisplayManager : MonoBehaviour {

    public CardsManager cardsManager;

    public BackEndManager manager;

    /// <summary>
    /// Rebuilt on each ShowStickers call and kept out of serialization. It holds the IDs of the
    /// stickers last shown.
    /// </summary>
    [System.NonSerialized]
    public List<int> userStickersIDs;

    public GameObject booleanPopUp;
    public GameObject userPopUp;
    public GameObject stickerPopUp;
    public GameObject stickersPopUp;
    public GameObject usersPopUp;
    public GameObject achievementPopUp;

    public GameObject newStickerPopUp;
    public GameObject newUserPopUp;
    public GameObject updateUserPopUp;
    public GameObject selectUserPopUp;
    public GameObject loginPopUp;
    public GameObject giveStickerPopUp;
    public GameObject giveStickersPopUp;
    public GameObject giveCompanyStickerPopUp;
    public GameObject giveCompanyStickersPopUp;
    public GameObject getUserStickersPopUp;
    public GameObject listUsersWithStickerPopUp;
    public GameObject listUsersWithoutStickerPopUp;
    public GameObject giveCupomToUserPopUp;
    public GameObject giveAllStickersPopUp;

    public GameObject getAchievementPopUp;
    public GameObject updateAchievementPopUp;

    public GameObject requirePasswordPopUp;

    /// <summary>
    /// successColor and failureColor tint the "result" label in the boolean popup.
    /// </summary>
    public Color successColor;
    public Color failureColor;

    public void ShowSuccessPopUp()
    {
        // Both outcomes share one popup. Only the label text and color differ.
        booleanPopUp.SetActive(true);

        booleanPopUp.transform.FindChild("result").GetComponent<UILabel>().text = "Success";
        booleanPopUp.transform.FindChild("result").GetComponent<UILabel>().color = successColor;
    }

    public void ShowFailurePopUp()
    {
        booleanPopUp.SetActive(true);

        booleanPopUp.transform.FindChild("result").GetComponent<UILabel>().text = "Failure";
        booleanPopUp.transform.FindChild("result").GetComponent<UILabel>().color = failureColor;
    }

    public void ShowUser(User user)
    {
        userPopUp.SetActive(true);

        userPopUp.transform.FindChild("ID").GetComponent<UILabel>().text = user.ID.ToString();
        userPopUp.transform.FindChild("email").GetComponent<UILabel>().text = user.email;
        userPopUp.transform.FindChild("password").GetComponent<UILabel>().text = user.password;
        // The access type is shown as the enum's integer value, not its name.
        userPopUp.transform.FindChild("accessType").GetComponent<UILabel>().text = ((int) user.accessType).ToString();
        userPopUp.transform.FindChild("cupons").GetComponent<UILabel>().text = user.cupons.ToString();

    }

    public void ShowSticker(Sticker sticker)
    {
        stickerPopUp.SetActive(true);

        stickerPopUp.transform.FindChild("ID").GetComponent<UILabel>().text = sticker.ID.ToString();
        stickerPopUp.transform.FindChild("cardType").GetComponent<UILabel>().text = sticker.cardType.ToString();
        stickerPopUp.transform.FindChild("companyID").GetComponent<UILabel>().text = sticker.companyID.ToString();
    }

    public void ShowStickers(List<Sticker> stickers)
    {
        userStickersIDs = new List<int>();

        stickersPopUp.SetActive(true);

        string ID = string.Empty;
        string cardType = string.Empty;
        string companyID = string.Empty;

        // Each sticker adds one entry to every column. Example: IDs 4 and 7 give "4 | 7 | ". An
        // empty list leaves all three labels empty and userStickersIDs empty.
        foreach (Sticker sticker in stickers)
        {
            userStickersIDs.Add(sticker.ID);

            ID += sticker.ID.ToString() + " | ";
            cardType += sticker.cardType.ToString() + " | ";
            companyID += sticker.companyID.ToString() + " | ";
        }

        stickersPopUp.transform.FindChild("ID").GetComponent<UILabel>().text = ID;
        stickersPopUp.transform.FindChild("cardType").GetComponent<UILabel>().text = cardType;
        stickersPopUp.transform.FindChild("companyID").GetComponent<UILabel>().text = companyID;
    }

    public void ShowUsers(List<User> users)
    {
        usersPopUp.SetActive(true);

        // Columns here start with a leading separator. Example: users with IDs 1 and 2 give " | 1
        // | 2 | ", and an empty list shows just " | ".
        string ID = " | ";
        string email = " | ";
        string password = " | ";
        string accessType = " | ";
        string cupons = " | ";

        foreach (User user in users)
        {
            ID += user.ID.ToString() + " | ";
            email += user.email + " | ";
            password += user.password + " | ";
            accessType += (int)user.accessType + " | ";
            cupons += user.cupons + " | ";
        }

        // The log joins the ID, email, access type and coupon columns, without passwords.
        Debug.Log(ID + email + accessType + cupons);

        usersPopUp.transform.FindChild("ID").GetComponent<UILabel>().text = ID;
        usersPopUp.transform.FindChild("email").GetComponent<UILabel>().text = email;
        usersPopUp.transform.FindChild("password").GetComponent<UILabel>().text = password;
        usersPopUp.transform.FindChild("accessType").GetComponent<UILabel>().text = accessType;
        usersPopUp.transform.FindChild("cupons").GetComponent<UILabel>().text = cupons;
    }

    public void ShowAchievement(Achievement achievement)
    {
        achievementPopUp.SetActive(true);

        achievementPopUp.transform.FindChild("ID").GetComponent<UILabel>().text = achievement.ID.ToString();
        achievementPopUp.transform.FindChild("userID").GetComponent<UILabel>().text = achievement.userID.ToString();
        achievementPopUp.transform.FindChild("achievementID").GetComponent<UILabel>().text = achievement.achievementID.ToString();
        // Shows the stored percentage as-is. A value of 100 or more is treated as completed
        // elsewhere.
        achievementPopUp.transform.FindChild("completePercentage").GetComponent<UILabel>().text = achievement.completePercentage.ToString();
        achievementPopUp.transform.FindChild("receivedPrize").GetComponent<UILabel>().text = achievement.receivedPrize.ToString();
    }

    public void ShowRequirePasswordPopUp()
    {
        requirePasswordPopUp.SetActive(true);
    }
}
