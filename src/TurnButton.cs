/*
 * Generic toggle: a click first runs a method named by string on classToCall through
 * MonoBehaviour.Invoke, if classToCall is set, and then flips objectToTurn between active and
 * inactive.
 */
using UnityEngine;

public class TurnButton : MonoBehaviour {	
	public MonoBehaviour classToCall;
	public string functionToCall;
	public GameObject objectToTurn;

	public void OnClick() {
		if (classToCall != null) {
			classToCall.Invoke(functionToCall, 0);
		}
		
		if (objectToTurn.activeSelf) {
			objectToTurn.SetActive(false);
		}
		else {
			objectToTurn.SetActive(true);
		}
	}
}
