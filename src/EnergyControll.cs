/*
 * An energy pickup that is collected by a tap and removed once it falls below y -5.
 */
using UnityEngine;

public class EnergyControll : MonoBehaviour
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
		{
			TutorialArcade.arcade.PlaySfx("sfxEnergy");
			TutorialArcade.arcade.dropCount++;
		}
		else
		{
			// Adds three energy per upgrade level, so addEnergy 2 gives 6.
			Arcade.arcade.energy.value += (Game.control.addEnergy*3);
			Arcade.arcade.PlaySfx("sfxEnergy");
		}
		
		Instantiate(burst, gameObject.transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
