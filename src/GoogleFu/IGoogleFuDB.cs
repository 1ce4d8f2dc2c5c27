/*
 * Row lookup by string, then column values read as strings.
 */
namespace GoogleFu
{
	public interface IGoogleFuDB
	{
		IGoogleFuRow GetGenRow(string in_rowString);
	}

	public interface IGoogleFuRow
	{
		string GetStringData(string in_colID);
	}
}
