//How sub items of an audio item are picked
public enum AudioPickSubItemMode
{
	/// <summary>
	/// Explicit values keep stored settings mapping to the same mode.
	/// </summary>
	Disabled = 0,
	Random = 1,
	RandomNotSameTwice = 2,
	Sequence = 3,
	SequenceWithRandomStart = 4,
	AllSimultaneously = 5,
	TwoSimultaneously = 6,
	StartLoopSequenceWithFirst = 7,
}
