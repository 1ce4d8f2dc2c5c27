/*
 * Debug helper that logs a sticker's ids, type, company and every parameter with its type as one
 * multi-line message.
 */
using UnityEngine;

public static class StickerFunctions {

	public static void DebugSticker(Sticker sticker) {
		string message = "id: " + sticker.ID;
		message += "\ntype: " + sticker.cardType;
		message += "\ncompanyID: " + sticker.companyID;
		message += "\ncompanyName: " + sticker.companyName;
		for (int i = 0; i < sticker.info.Count; i++) {
			message += "\ninfo: " + sticker.info[i].parameterInfo + ", type: " + sticker.info[i].parameterType;
		}
		Debug.Log(message);
	}
}
