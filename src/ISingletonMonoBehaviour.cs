//MonoBehaviour which may act as a singleton
interface ISingletonMonoBehaviour
{
	/// <summary>
	/// True when this instance is the one acting as the singleton.
	/// </summary>
	bool isSingletonObject { get; }
}
