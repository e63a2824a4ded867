using UnityEngine;

/// <summary>
/// On the "Fader" object of every scene; all scene changes go through it.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public void LoadNextLevel(string level)
	{
		// A pause leaves the time scale at 0; the next scene must run at full speed.
		Time.timeScale = 1;
		Application.LoadLevel(level);
	}
}
