/*
 * Card data for one sticker: ids, card type, company name, an RGB color and an ordered list of
 * parameters that StickerItem turns into images or text.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sticker {
	public int ID { get; set; }
	public int companyID { get; set; }
	public int cardType { get; set; }
	public string companyName { get; set; }
	public TripleInt color { get; set; }
	/// <summary>
	/// Starts as an empty list rather than null, so loops over info work on a fresh Sticker.
	/// </summary>
	public List<StickerParameter> info = new List<StickerParameter>();
	
	/// <summary>
	/// -1 and null mean keep the current value.
	/// </summary>
	public void SetInfo(int _ID = -1, int _cardType = -1, int _companyID = -1, string _companyName = null, TripleInt _color = null, List<StickerParameter> _info = null) {
		if (_ID != -1) {
			ID = _ID;
		}
		if (_cardType != -1) {
			cardType = _cardType;
		}
		if (_companyID != -1) {
			companyID = _companyID;
		}
		if (_color != null) {
			color = _color;
		}
		if (_companyName != null) {
			companyName = _companyName;
		}
		// The given list is stored as is, so later changes to it show up here.
		if (_info != null) {
			info = _info;
		}
	}
}
