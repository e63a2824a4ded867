/*
 * A coin the player can tap to collect; collecting it plays a sound and a burst and removes it,
 * and it is also removed once it falls below y -5.
 */
using UnityEngine;

public class CoinControll : MonoBehaviour
{
    public ParticleSystem burst;
	
	void Update()
	{
		if(gameObject.transform.position.y < -5)
			Destroy(gameObject);
	}
	
	void OnMouseDown()
	{
	    if(Application.loadedLevelName == "Tutorial")
	    	TutorialArcade.arcade.dropCount++;
		else 
	    {
	        // Outside the tutorial a coin adds 15, or 45 with triple coins.
	        if(Game.control.addTripleCoins)
	            Game.control.arcadeCoins += 45;
	        else
	            Game.control.arcadeCoins += 15;
	    }

		if(Application.loadedLevelName == "Arcade")
			Arcade.arcade.PlaySfx("sfxCoin");
		else TutorialArcade.arcade.PlaySfx("sfxCoin");
	    
		Instantiate(burst, gameObject.transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
