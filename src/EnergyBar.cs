/*
 * Drains the energy slider and ends the run when it empties.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour 
{
	public Image fill;
	public Slider progress;
	public AudioSource music;
	public GameObject fader;

	private bool finish;

	public void DecEnergy(float val)
	{
		// Energy drains only in Arcade, and only while the progress bar is not full.
		if(progress.value < progress.maxValue && Application.loadedLevelName == "Arcade")
			GetComponent<Slider>().value -= val; 
			
		// finish makes the game-over path run only once, although blocks call this every frame;
		// numbered levels also store score, status 2 and progress and save before leaving.
		if(GetComponent<Slider>().value <= 0 && !finish)
		{
			finish = true; 

			if(Game.control.level > 0)
			{
            	Game.control.score = Game.control.levelScore;
				Game.control.status = 2;
				Game.control.progress = progress.value;
				Game.control.pause = true;

				Arcade.arcade.SaveGame();

				music.Pause();
				fader.GetComponent<FadeInOut>().LoadNextLevel("Game Over");
			}
			else
			{
				Game.control.pause = true;
				music.Pause();
				fader.GetComponent<FadeInOut>().LoadNextLevel("Game Over");
			}
		}
	}
	
	public void SetEnergy(float val)
	{
		GetComponent<Slider>().value = val;
		// The fill color runs from red at 0 to yellow at 100, so 50 gives the midpoint between
		// them.
		fill.color = Color.Lerp(Color.red, Color.yellow, GetComponent<Slider>().value * 0.01f);
	}
}
