using UnityEngine;

[System.Serializable]
public class TripleInt {
	public int First;
	public int Second;
	public int Third;

	public TripleInt(int _First, int _Second, int _Third) {
		First = _First;
		Second = _Second;
		Third = _Third;
	}
}
