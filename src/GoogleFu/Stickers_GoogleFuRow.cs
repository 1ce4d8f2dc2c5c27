/*
 * Holds one row of sticker data as sixteen string columns and returns them by position or by
 * column name. The constructor fills the fields in column order. That same order fixes the indices
 * used by GetStringDataByIndex, the indexer and Length, and the sequence printed by ToString.
 * Lookups that match no column return an empty string rather than throwing.
 */
namespace GoogleFu {
	using System.Collections.Generic;
	[System.Serializable]
	public class Stickers_GoogleFuRow : IGoogleFuRow {
		/// <summary>
		/// These sixteen fields are columns 0 through 15, in declaration order.
		/// </summary>
		public string _cardtype;
		public string _companyid;
		public string _companyname;
		public string _color;
		public string _info1;
		public string _info2;
		public string _info3;
		public string _info4;
		public string _info5;
		public string _info6;
		public string _info7;
		public string _info8;
		public string _info9;
		public string _info10;
		public string _info11;
		public string _info12;
		private static System.Collections.Generic.Dictionary<string, int> columnIndices;
		/// <summary>
		/// Arguments are taken purely by position, so swapping two of them silently stores their
		/// values in each other's columns.
		/// </summary>
		public Stickers_GoogleFuRow(string __cardtype, string __companyid, string __companyname, string __color, string __info1, string __info2, string __info3, string __info4, string __info5, string __info6, string __info7, string __info8, string __info9, string __info10, string __info11, string __info12) {
			this._cardtype = __cardtype;
			this._companyid = __companyid;
			this._companyname = __companyname;
			this._color = __color;
			this._info1 = __info1;
			this._info2 = __info2;
			this._info3 = __info3;
			this._info4 = __info4;
			this._info5 = __info5;
			this._info6 = __info6;
			this._info7 = __info7;
			this._info8 = __info8;
			this._info9 = __info9;
			this._info10 = __info10;
			this._info11 = __info11;
			this._info12 = __info12;
		}

		
		/// <summary>
		/// Fixed at 16 to match cases 0 through 15 below, so adding a column means updating this
		/// count, the constructor and all three lookup methods together.
		/// </summary>
		public int Length {
			get { return 16; }
		}

		/// <summary>
		/// The indexer is read-only and delegates to GetStringDataByIndex, so an out-of-range index
		/// yields an empty string.
		/// </summary>
		public string this[int i]
		{
			get { return GetStringDataByIndex(i); }
		}

		public string GetStringDataByIndex(int index)
		{
			// Starts empty so the default case, for example index 16 or -1, returns an empty
			// string.
			string __t = string.Empty;
			switch (index) {
			case 0:
				// The field must be non-null here, since calling ToString on a null reference
				// throws NullReferenceException; the same holds for every case below.
				__t = _cardtype.ToString();
				break;
			case 1:
				__t = _companyid.ToString();
				break;
			case 2:
				__t = _companyname.ToString();
				break;
			case 3:
				__t = _color.ToString();
				break;
			case 4:
				__t = _info1.ToString();
				break;
			case 5:
				__t = _info2.ToString();
				break;
			case 6:
				__t = _info3.ToString();
				break;
			case 7:
				__t = _info4.ToString();
				break;
			case 8:
				__t = _info5.ToString();
				break;
			case 9:
				__t = _info6.ToString();
				break;
			case 10:
				__t = _info7.ToString();
				break;
			case 11:
				__t = _info8.ToString();
				break;
			case 12:
				__t = _info9.ToString();
				break;
			case 13:
				__t = _info10.ToString();
				break;
			case 14:
				__t = _info11.ToString();
				break;
			case 15:
				__t = _info12.ToString();
				break;
			default:
				break;
			}

			return __t;
		}

		public string GetStringData(string colID)
		{
			string __t = string.Empty;
			// Matching ignores case through ToLower, so "Info3" becomes "info3" and returns
			// _info3; a null colID throws before the switch.
			switch (colID.ToLower()) {
			case "cardtype":
				__t = _cardtype.ToString();
				break;
			case "companyid":
				__t = _companyid.ToString();
				break;
			case "companyname":
				__t = _companyname.ToString();
				break;
			case "color":
				__t = _color.ToString();
				break;
			case "info1":
				__t = _info1.ToString();
				break;
			case "info2":
				__t = _info2.ToString();
				break;
			case "info3":
				__t = _info3.ToString();
				break;
			case "info4":
				__t = _info4.ToString();
				break;
			case "info5":
				__t = _info5.ToString();
				break;
			case "info6":
				__t = _info6.ToString();
				break;
			case "info7":
				__t = _info7.ToString();
				break;
			case "info8":
				__t = _info8.ToString();
				break;
			case "info9":
				__t = _info9.ToString();
				break;
			case "info10":
				__t = _info10.ToString();
				break;
			case "info11":
				__t = _info11.ToString();
				break;
			case "info12":
				__t = _info12.ToString();
				break;
			// An unknown column name falls through and returns the empty string set above.
			default:
				break;
			}

			return __t;
		}

		/// <summary>
		/// Concatenates each column as "{name : value} " in column order and leaves a trailing
		/// space; with cardtype "A" the result starts "{cardtype : A} ".
		/// </summary>
		public override string ToString()
		{
			string __t = string.Empty;
			__t += "{cardtype : " + _cardtype.ToString() + "} ";
			__t += "{companyid : " + _companyid.ToString() + "} ";
			__t += "{companyname : " + _companyname.ToString() + "} ";
			__t += "{color : " + _color.ToString() + "} ";
			__t += "{info1 : " + _info1.ToString() + "} ";
			__t += "{info2 : " + _info2.ToString() + "} ";
			__t += "{info3 : " + _info3.ToString() + "} ";
			__t += "{info4 : " + _info4.ToString() + "} ";
			__t += "{info5 : " + _info5.ToString() + "} ";
			__t += "{info6 : " + _info6.ToString() + "} ";
			__t += "{info7 : " + _info7.ToString() + "} ";
			__t += "{info8 : " + _info8.ToString() + "} ";
			__t += "{info9 : " + _info9.ToString() + "} ";
			__t += "{info10 : " + _info10.ToString() + "} ";
			__t += "{info11 : " + _info11.ToString() + "} ";
			__t += "{info12 : " + _info12.ToString() + "} ";
			return __t;
		}
	}
}
