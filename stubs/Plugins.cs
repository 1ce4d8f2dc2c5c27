// Stand-ins for the two plug-ins the scripts call: the audio plug-in's AudioController (it logs the
// item it would play and keeps the global volume) and NGUI's UILabel (a text and a colour).
using UnityEngine;

public static class AudioController
{
	static float volume = 1;

	public static void Play(string audioID)
	{
		Debug.Log("audio: " + audioID);
	}

	public static void SetGlobalVolume(float _volume)
	{
		volume = Mathf.Clamp01(_volume);
	}

	public static float GetGlobalVolume()
	{
		return volume;
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}
