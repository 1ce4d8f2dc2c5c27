//User access levels
public enum AccessType
{
	/// <summary>
	/// Values are fixed so stored or server-side numbers keep mapping to the same role.
	/// </summary>
	Client = 0,
	Promoter = 1,
	Company = 2,
	Admin = 3,
}
