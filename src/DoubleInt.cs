/*
 * Serializable pair of ints, set together by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class DoubleInt {
	public int First;
	public int Second;

	public DoubleInt(int _First, int _Second) {
		First = _First;
		Second = _Second;
	}
}
