/*
 * Sets up the game-over screen and handles its three buttons. Awake reads the glove count and
 * labels the continue button as a shop link when none are left; in endless mode it shows the
 * endless panel and reloads the main save into Game.control. GoToMenu resets the run to a
 * checkpoint level, PayLife spends a glove to resume on the map or opens the shop, and Menu leaves
 * without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	public GameObject fader;
	
	public Text unlimited;
	public Text btnContShop;
    
    public GameObject panelGameOver;
    public GameObject panelEndlessOver;
    public Text score;

	private int life;
	
	void Awake()
	{
		// Local copy of the glove count, decremented together with Game.control.addGloves.
		life = Game.control.addGloves;

		if(Game.control.addUnlimitedGloves)
			unlimited.text = Game.control.GetTextData("gameovergloves");     
		else unlimited.text = "x" + life.ToString();
		
		if(life == 0)
			btnContShop.text = Game.control.GetTextData("gameoverbtn1shop");         
		else btnContShop.text = Game.control.GetTextData("gameoverbtn1");
		
		if(Game.control.level < 0)
		{
            panelGameOver.SetActive(false);
            panelEndlessOver.SetActive(true);
            
            // The run's score is shown before the saved data below overwrites Game.control.score.
            score.text = Game.control.score.ToString();
            
    		if(PlayerPrefs.HasKey("mainData"))
            {
                // Reloads the saved main progress into Game.control, replacing the endless run's
                // values.
                DatMain tDat = DatManager.Load<DatMain>("mainData");
                
                Game.control.levelScore = tDat.levelScore;
                Game.control.score = tDat.totalScore;
                Game.control.highScore = tDat.highScore;
                Game.control.level = tDat.level;
                Game.control.status = tDat.status;
                Game.control.progress = tDat.progress;
                Game.control.energy = tDat.energy;
                Game.control.endlessMode = tDat.endlessMode;
            }
		}
	}

	void Start()
	{
		Game.control.SwitchSprite(0);
    }
	
	public void GoToMenu()
	{
		// Falls back to the last checkpoint: level 37 becomes 25, 60 becomes 50 and 10 becomes 1.
		if(Game.control.level > 49)
			Game.control.level = 50;
		else if(Game.control.level > 24)
			Game.control.level = 25;
		else	Game.control.level = 1;
		
		Game.control.status = 0;
		Game.control.score = 0;
		Game.control.energy = 100;
		Game.control.progress = 0;

		Game.control.SaveGame();

		fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
	}

	public void PayLife()
	{
		// With unlimited gloves the player resumes without spending any.
		if(life > 0 || Game.control.addUnlimitedGloves)
		{
			if(!Game.control.addUnlimitedGloves)
			{			
				Game.control.addGloves--;
				life--;
			}

			Game.control.status = 1;
			Game.control.energy = 100;
			// Resuming costs 20 progress, floored at 0, so 15 becomes 0.
			Game.control.progress = Mathf.Max(Game.control.progress - 20, 0);

			PlayerPrefs.DeleteKey("blockData");

			Game.control.SaveGame();
			fader.GetComponent<FadeInOut>().LoadNextLevel("Map");
		}
		else
		{
			Game.control.SaveGame();
			// With no gloves left, saves and opens the shop.
			fader.GetComponent<FadeInOut>().LoadNextLevel("Shop");
		}
	}

	public void Menu()
	{
		fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
	}
}
