/*
 * Lets the player drag a bomb with the pointer and detonate it on release. While held, the bomb
 * follows the pointer at a fixed depth, and a ring shows the blast size. On release it freezes,
 * spawns an explosion effect and a sphere collider whose radius grows with the bomb upgrade, then
 * removes itself. A bomb that falls below y -5 is removed unused.
 */
using UnityEngine;

public class BombControll : MonoBehaviour
{
	public ParticleSystem explose;
	public GameObject coll;
	public GameObject ring;
	
	private bool dragging;
	private float distance;
	private float radius;
	private int bombPower;

	void Start()
	{
		// Depth passed to ScreenToWorldPoint: the camera's distance from z 0 minus 1.15.
		distance = Mathf.Abs(Camera.main.transform.position.z) - 1.15f;
		// Upgrade level 1 maps to power 0.
		bombPower = Game.control.addBomb - 1;
	}

	void OnMouseDown()
	{
		Game.control.SwitchSprite(1);

		dragging = true;
		
		// Ring scale follows the upgrade, so addBomb 3 gives 2.0; the tutorial's 3.2 equals
		// addBomb 5, which matches its power 4.
		float ringSize = Game.control.addBomb*0.6f + 0.2f; 

		if(Application.loadedLevelName == "Tutorial")
			ringSize = 3.2f;

		ring.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		ring.transform.localScale = new Vector3(ringSize,ringSize,1f);
	}
	
	void FixedUpdate()
	{
		if(dragging)
		{
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
			Vector3 realPos = Camera.main.ScreenToWorldPoint(mousePos);
			transform.position = realPos;
			
			mousePos += new Vector3(0,0,1);
		}
		
		if(gameObject.transform.position.y < -5)
			Destroy(gameObject);
	}
	
	void OnMouseUp()
	{
		if(dragging)
		{
			Game.control.SwitchSprite(0);

			// The tutorial always uses power 4 without changing the stored upgrade.
			int safeBombPower = bombPower;

			if(Application.loadedLevelName == "Tutorial")
			{
				TutorialArcade.arcade.PlaySfx("sfxBomb");
				TutorialArcade.arcade.dropCount++;

				safeBombPower = 4;
			}
			else
			{
				Arcade.arcade.PlaySfx("sfxBomb");
				Arcade.arcade.ComboGod(false);
			}

			dragging = false;
			// Making the rigidbody kinematic and turning off gravity holds the bomb still for the
			// blast.
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			gameObject.GetComponent<Rigidbody>().useGravity = false;
			
			// Blast radius is 0.4 plus 0.3 per power level, from 0.4 at power 0 to 1.6 at power 4,
			// with the collider set 0.15 further along z. A power outside 0 to 4 spawns nothing,
			// though the bomb is still removed.
			switch(safeBombPower)
			{
				case 0: 
					Instantiate(explose, gameObject.transform.position, Quaternion.identity);
					
					GameObject sphere0 = Instantiate(coll, gameObject.transform.position + new Vector3(0,0,0.15f), Quaternion.identity) as GameObject;
					sphere0.GetComponent<SphereCollider>().radius = 0.4f;
				break;
					
				case 1: 
					Instantiate(explose, gameObject.transform.position, Quaternion.identity);
					
					GameObject sphere1 = Instantiate(coll, gameObject.transform.position + new Vector3(0,0,0.15f), Quaternion.identity) as GameObject;
					sphere1.GetComponent<SphereCollider>().radius = 0.7f;
				break;
						
				case 2: 
					Instantiate(explose, gameObject.transform.position, Quaternion.identity);
					
					GameObject sphere2 = Instantiate(coll, gameObject.transform.position + new Vector3(0,0,0.15f), Quaternion.identity) as GameObject;
					sphere2.GetComponent<SphereCollider>().radius = 1.0f;
				break;
					
				case 3: 
					Instantiate(explose, gameObject.transform.position, Quaternion.identity);
					
					GameObject sphere3 = Instantiate(coll, gameObject.transform.position + new Vector3(0,0,0.15f), Quaternion.identity) as GameObject;
					sphere3.GetComponent<SphereCollider>().radius = 1.3f;
				break;

                case 4:
                    Instantiate(explose, gameObject.transform.position, Quaternion.identity);
                    
                    GameObject sphere4 = Instantiate(coll, gameObject.transform.position + new Vector3(0,0,0.15f), Quaternion.identity) as GameObject;
                    sphere4.GetComponent<SphereCollider>().radius = 1.6f;
                break;
			}
			
			Destroy (gameObject);
		}
	}
}
