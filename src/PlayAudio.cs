/*
 * Button hooks, each playing one fixed AudioController clip, so UI events can trigger sounds
 * without passing a clip name.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {

    public void PlayNext()
    {
        AudioController.Play("button_next");
    }

    public void PlayBack()
    {
        AudioController.Play("button_back");
    }

    public void PlayNewCard()
    {
        AudioController.Play("new_card");
    }

    public void PlayAchievement()
    {
        AudioController.Play("achievement");
    }

    public void PlayCardSelect()
    {
        AudioController.Play("card_select");
    }
}
