//Kind of an audio sub item
public enum AudioSubItemType
{
	/// <summary>
	/// Either plays a clip directly or refers to another item.
	/// </summary>
	Clip = 0,
	Item = 1,
}
