/*
 * Fills the attached Text on Awake with the _text of the GoogleFuLabels row named by ID.
 */
using UnityEngine;
using GoogleFu;
using UnityEngine.UI;

public class GoogleFuLabel : MonoBehaviour {
    public string ID;

	// Use this for initialization
	public void Awake () {
        GetComponent<Text>().text = GoogleFuLabels.Instance.GetRow(ID)._text;
	}
}
