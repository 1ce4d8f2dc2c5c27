/*
 * Holds the label text table. Instance builds the rows once in rowNames order, GetRow finds a row
 * by exact, case-sensitive name, and GetGenRow returns the same row through IGoogleFuRow.
 */
namespace GoogleFu {
	using System.Collections.Generic;
	[System.Serializable]
	public class GoogleFuLabelsRow : IGoogleFuRow {
		public string _text;
		public GoogleFuLabelsRow(string __text) {
			this._text = __text;
		}

		public string GetStringData(string colID)
		{
			// Only the "text" column exists, matched in any case; any other column gives an empty
			// string.
			string __t = string.Empty;
			switch (colID.ToLower()) {
			case "text":
				__t = _text.ToString();
				break;
			default:
				break;
			}

			return __t;
		}
	}

	/// <summary>
	/// The screens' label texts, one row per label ID.
	/// </summary>
	public sealed class GoogleFuLabels : IGoogleFuDB {
		public string [] rowNames = {
			"LBL_WELCOME", "LBL_EMAIL", "LBL_AREA", "LBL_ACHIEVEMENTS"
		};
		public List<GoogleFuLabelsRow> Rows = new List<GoogleFuLabelsRow>();
		public static readonly GoogleFuLabels Instance = new GoogleFuLabels();

		private GoogleFuLabels() {
			Rows.Add(new GoogleFuLabelsRow("Welcome to your card collection"));
			Rows.Add(new GoogleFuLabelsRow("Your email"));
			Rows.Add(new GoogleFuLabelsRow("Your business area"));
			Rows.Add(new GoogleFuLabelsRow("Achievements"));
		}

		public IGoogleFuRow GetGenRow(string in_RowString) {
			return GetRow(in_RowString);
		}

		/// <summary>
		/// Null when no row has that name.
		/// </summary>
		public GoogleFuLabelsRow GetRow(string in_RowString) {
			// For example, "LBL_AREA" is at index 2 and yields "Your business area".
			int index = System.Array.IndexOf(rowNames, in_RowString);
			return index < 0 ? null : Rows[index];
		}
	}
}
