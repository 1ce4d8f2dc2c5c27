/*
 * Holds the card table in code. Instance builds the twenty rows once, rowNames[i] names Rows[i],
 * and GetGenRow maps an exact name to its row or null. BackEndServer turns each name into a card
 * ID by dropping the three-letter prefix, and Scenes collects image names from cells 4 to 15 of
 * every row.
 */
namespace GoogleFu {
	using System.Collections.Generic;

	/// <summary>
	/// The card table. A row named three letters + ID is the card with that ID. cardtype 1 is the
	/// card every account starts with, 2-6 the other cards, 7 a company's background card and 8 a
	/// Brasil card, whose companyname "000packN" names its pack. Info cells are "Image:NAME" or
	/// "Text:WORDS"; color is "R,G,B" in 0-255.
	/// </summary>
	public sealed class Stickers_GoogleFu : IGoogleFuDB {
		public string [] rowNames = {
			"STK1", "STK2", "STK3", "STK4", "STK5", "STK6", "STK7", "STK8", "STK9", "STK10", "STK11", "STK12", "STK13", "STK14", "STK15", "STK16", "STK17", "STK18", "STK19", "STK20"
		};
		public List<Stickers_GoogleFuRow> Rows = new List<Stickers_GoogleFuRow>();
		public static readonly Stickers_GoogleFu Instance = new Stickers_GoogleFu();

		/// <summary>
		/// Rows come grouped by company, four per company, with each company's logo row last and
		/// holding only an Image in its fifth cell. That row has a 7 in the first cell for the two
		/// ordinary companies and an 8 for the three "000pack" companies. The second cell is the
		/// same for all rows of a company (1, 2, 101, 102, 103), and the fourth is its color.
		/// </summary>
		private Stickers_GoogleFu() {
			// Every company has exactly one row with a 1 in the first cell. A new account, which
			// BackEndServer starts with all type-1 cards, therefore holds five: STK1, STK5, STK9,
			// STK13 and STK17.
			Rows.Add(new Stickers_GoogleFuRow("1", "1", "Acme Coffee", "120,70,30", "Text:Acme Coffee", "Image:acme_card1", "Text:Welcome card", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("2", "1", "Acme Coffee", "120,70,30", "Text:Acme Coffee", "Image:acme_card2", "Text:Espresso", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("3", "1", "Acme Coffee", "120,70,30", "Text:Acme Coffee", "Image:acme_card3", "Text:Latte", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("7", "1", "Acme Coffee", "120,70,30", "Image:acme_logo", "", "", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("1", "2", "Blue Bikes", "30,90,200", "Text:Blue Bikes", "Image:bikes_card1", "Text:Welcome card", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("2", "2", "Blue Bikes", "30,90,200", "Text:Blue Bikes", "Image:bikes_card2", "Text:Road bike", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("4", "2", "Blue Bikes", "30,90,200", "Text:Blue Bikes", "Image:bikes_card4", "Text:Helmet", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("7", "2", "Blue Bikes", "30,90,200", "Image:bikes_logo", "", "", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("1", "101", "000pack1", "0,150,60", "Text:Rio Samba", "Image:samba_card1", "Text:Welcome card", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("2", "101", "000pack1", "0,150,60", "Text:Rio Samba", "Image:samba_card2", "Text:Drum", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("5", "101", "000pack1", "0,150,60", "Text:Rio Samba", "Image:samba_card5", "Text:Carnival", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("8", "101", "000pack1", "0,150,60", "Image:samba_logo", "", "", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("1", "102", "000pack2", "200,40,40", "Text:Sao Paulo Pizza", "Image:pizza_card1", "Text:Welcome card", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("3", "102", "000pack2", "200,40,40", "Text:Sao Paulo Pizza", "Image:pizza_card3", "Text:Margherita", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("6", "102", "000pack2", "200,40,40", "Text:Sao Paulo Pizza", "Image:pizza_card6", "Text:Oven", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("8", "102", "000pack2", "200,40,40", "Image:pizza_logo", "", "", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("1", "103", "000pack3", "250,200,0", "Text:Bahia Beach", "Image:beach_card1", "Text:Welcome card", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("2", "103", "000pack3", "250,200,0", "Text:Bahia Beach", "Image:beach_card2", "Text:Sunset", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("4", "103", "000pack3", "250,200,0", "Text:Bahia Beach", "Image:beach_card4", "Text:Coconut", "", "", "", "", "", "", "", "", ""));
			Rows.Add(new Stickers_GoogleFuRow("8", "103", "000pack3", "250,200,0", "Image:beach_logo", "", "", "", "", "", "", "", "", "", "", ""));
		}

		public IGoogleFuRow GetGenRow(string in_RowString) {
			// IndexOf compares whole strings exactly, so "stk1" or "STK01" gives null; "STK20"
			// gives the last row, the Bahia Beach logo.
			int index = System.Array.IndexOf(rowNames, in_RowString);
			return index < 0 ? null : Rows[index];
		}
	}
}
