/*
 * Runs the main menu. A held Escape key opens a quit pop-up, and the play action picks the
 * game-over, tutorial or map scene from the saved status and level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
public class MainMenu : MonoBehaviour {

	public GameObject quitPopUp;
	public FadeInOut fade;
	public Button mBtn1;
	public Button mBtn2;
	public Button mBtn3;
	public Button mBtn4;
	public Button mBtn5;
	// Use this for initialization
	void Start () {
		Game.control.SwitchSprite (0);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKey(KeyCode.Escape))
		{
			quitPopUp.SetActive(true);
		}
		
	}
	
	public void QuitGame (bool val) {
		
		quitPopUp.SetActive(false);
		
		// Either answer closes the pop-up; only true quits the application.
		if (val)
		{
			Application.Quit();
		}
	}
	public void ChangeScene()
	{
		// Status 2 takes priority over level, so the game-over scene opens even when level is 0.
		if (Game.control.status == 2)
		{
			fade.LoadNextLevel ("Game Over");
		}
		else if (Game.control.level == 0)
		{
			fade.LoadNextLevel ("Tutorial");
		}
		else
		{
			fade.LoadNextLevel ("Map");
		}
	}
}
