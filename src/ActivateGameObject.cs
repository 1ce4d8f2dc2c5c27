/*
 * Exposes SetActive as public methods on a target object, so UI events can show, hide or toggle
 * any GameObject.
 */
using UnityEngine;

public class ActivateGameObject : MonoBehaviour {


	public void Activate(GameObject gameObjectToActivate)
	{
		gameObjectToActivate.SetActive (true);
	}

	public void Deactivate(GameObject gameObjectToActivate)
	{
        gameObjectToActivate.SetActive(false);
    }

    public void RevertState(GameObject gameObjectToRevert)
    {
        gameObjectToRevert.SetActive(!gameObjectToRevert.activeSelf);
    }
}
