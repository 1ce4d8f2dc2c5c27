/*
 * Snaps a row of children horizontally. Call UpdateContentChilds after content's children change,
 * because LateUpdate scans only the saved list and moves content along x each frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll view that lines up the child of content nearest snapCenter with it.
/// </summary>
public class ScrollSnapElements : MonoBehaviour {
	public RectTransform snapCenter;
	public Transform content;

	List<Transform> elements = new List<Transform>();

	public void UpdateContentChilds() {
		elements = new List<Transform>();
		for (int i = 0; i < content.childCount; i++) {
			elements.Add(content.GetChild(i));
		}
	}

	void LateUpdate() {
		if (snapCenter == null || elements.Count == 0) {
			return;
		}

		Transform nearest = elements[0];
		for (int i = 1; i < elements.Count; i++) {
			if (System.Math.Abs(elements[i].position.x - snapCenter.position.x) < System.Math.Abs(nearest.position.x - snapCenter.position.x)) {
				nearest = elements[i];
			}
		}
		// If snapCenter is at x = 100 and the nearest child at x = 130, content moves by -30. On a
		// tie the earlier child wins, because only a strictly smaller distance replaces it.
		content.position += new Vector3(snapCenter.position.x - nearest.position.x, 0, 0);
	}
}
