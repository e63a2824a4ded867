// A plain stand-in of the sign-in service that the "FacebookLogin" scene holds: the service is not
// rebuilt, so it signs nobody in and moves on to the main menu through the fader.
using UnityEngine;

public class FacebookLogin : MonoBehaviour
{
	public GameObject fader;

	void Start()
	{
		Debug.Log("Sign-in stand-in: nobody is signed in");
		fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
	}
}
