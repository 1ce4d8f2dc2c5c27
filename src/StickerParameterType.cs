//Kind of a sticker parameter
public enum StickerParameterType
{
	/// <summary>
	/// Null means the parameter has no content.
	/// </summary>
	Null = 0,
	Image = 1,
	Text = 2,
}
