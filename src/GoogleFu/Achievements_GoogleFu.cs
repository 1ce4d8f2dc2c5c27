/*
 * Holds the achievement table in code. Instance builds its four rows once, and GetGenRow finds a
 * row by name through the parallel rowNames array, so rowNames[i] names Rows[i] and both must keep
 * the same length and order.
 */
namespace GoogleFu {
	using System.Collections.Generic;
	[System.Serializable]
	public class Achievements_GoogleFuRow : IGoogleFuRow {
		public string _title;
		public string _description;
		public string _image;
		public string _triggerid;
		public string _cupons;
		public Achievements_GoogleFuRow(string __title, string __description, string __image, string __triggerid, string __cupons) {
			this._title = __title;
			this._description = __description;
			this._image = __image;
			this._triggerid = __triggerid;
			this._cupons = __cupons;
		}

		/// <summary>
		/// The column ID is matched regardless of case, so "Image" and "IMAGE" both give _image; an
		/// unknown column gives an empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string __t = string.Empty;
			switch (colID.ToLower()) {
			case "title":
				__t = _title.ToString();
				break;
			case "description":
				__t = _description.ToString();
				break;
			case "image":
				__t = _image.ToString();
				break;
			case "triggerid":
				__t = _triggerid.ToString();
				break;
			case "cupons":
				__t = _cupons.ToString();
				break;
			default:
				break;
			}

			return __t;
		}
	}

	/// <summary>
	/// Row i holds the achievement with ID i + 1, named "ACH" + ID. A trigger id starting with "A"
	/// marks the achievement of a new account.
	/// </summary>
	public sealed class Achievements_GoogleFu : IGoogleFuDB {
		public string [] rowNames = {
			"ACH1", "ACH2", "ACH3", "ACH4"
		};
		public List<Achievements_GoogleFuRow> Rows = new List<Achievements_GoogleFuRow>();
		public static readonly Achievements_GoogleFu Instance = new Achievements_GoogleFu();

		private Achievements_GoogleFu() {
			Rows.Add(new Achievements_GoogleFuRow("Welcome", "Create your account", "ach_welcome", "A1", "5"));
			Rows.Add(new Achievements_GoogleFuRow("Collector", "Own five cards", "ach_collector", "C5", "10"));
			Rows.Add(new Achievements_GoogleFuRow("Fan", "Choose a favourite card", "ach_fan", "F1", "5"));
			Rows.Add(new Achievements_GoogleFuRow("Explorer", "Open every pack", "ach_explorer", "P1", "15"));
		}

		public IGoogleFuRow GetGenRow(string in_RowString) {
			// "ACH2" gives the second row (Collector). An unknown name, or one in other case,
			// gives null because IndexOf compares exactly.
			int index = System.Array.IndexOf(rowNames, in_RowString);
			return index < 0 ? null : Rows[index];
		}
	}
}
