/*
 * Drives one falling block from spawn to removal. It watches its 2D rigidbody to tell when the
 * block settles, rolls a block type on first landing and builds that type's visuals, and for tiled
 * types asks each tile's detector for matches. Matches score and then either wear down a shield or
 * pass the block to the creator's DestroyBlock, which removes it from its column and renumbers the
 * rest. Blocks resting at height 5 drain energy and, in Arcade, count toward an alarm. idCol and
 * idRow must match the block's slot in the creator's column lists, because both the landing check
 * and removal use them.
 */
using UnityEngine;

public class BlockControll : MonoBehaviour 
{
	/// <summary>
	/// Index into the creator's five column lists.
	/// </summary>
	public int  idCol;
	/// <summary>
	/// Position in that column counted from the bottom; the landing check also treats it as the
	/// rounded world y the block should settle at.
	/// </summary>
	public int  idRow;
	public AudioClip sfxCollision;
	public ParticleSystem dropParticle;
	/// <summary>
	/// True while the block still has to settle; the creator sets it again after removing a block
	/// lower down, so this block re-checks matches when it lands again.
	/// </summary>
	public bool drop = true;
	/// <summary>
	/// 0 for types 1 and 2, and 6 for types 3 to 8 on first landing; the ice layers redraw from it.
	/// </summary>
	public float shield;
	/// <summary>
	/// 0 means no type has been rolled yet; GetBlockType sets it on first landing.
	/// </summary>
	public int  type;
	/// <summary>
	/// Set while the block rests at height 5, so the alarm is added once and removed once.
	/// </summary>
	public bool killer;

	private GameObject energy;
	private bool moving;

	void Start() 
	{
		energy = GameObject.Find("Energy");
	}

	void FixedUpdate() 
	{
		// moving is latched from the rigidbody's sleep state, so the settle step below runs once
		// per move, on the first sleeping physics step after the block was awake.
		if(!gameObject.GetComponent<Rigidbody2D>().IsSleeping() && !moving)
			moving = true;
			
		if(gameObject.GetComponent<Rigidbody2D>().IsSleeping() && moving)
		{
			moving = false;
			
			// Only the first settle after a drop checks matches; chType 0 means a miss costs no
			// energy.
			if(drop)
			{
				drop = false;
				
				if(IsTiledBlock())
					CheckContact(0);
			}
		}
	}

	void Update()
	{
		if(!moving)
		{
			// A resting block whose rounded y is 5 drains 3 energy per second, about 0.05 in a 60
			// fps frame.
			if(Mathf.Round(transform.position.y) == 5)
			{
				energy.GetComponent<EnergyBar>().DecEnergy(3f*Time.deltaTime);

				if(!killer)
				{
					killer = true;

					if(Application.loadedLevelName == "Arcade")
						Arcade.arcade.AddAlarm(1);
				}
			}
		}
		else
		{
			// Moving again withdraws the alarm count added while the block rested at height 5.
			if(killer)
			{
				killer = false;
				
				if(Application.loadedLevelName == "Arcade")
					Arcade.arcade.AddAlarm(-1);
			}
		}
	}
		
	void OnCollisionEnter2D(Collision2D localColl)
	{
		if(drop) 
		{
			// Only a landing on a lower block or on the floor counts; contacts with blocks at the
			// same or greater y are ignored.
			if(((localColl.gameObject.tag == "block") && (localColl.transform.position.y < transform.position.y)) || (localColl.gameObject.tag == "flor")) 
			{
				GetComponent<AudioSource>().PlayOneShot(sfxCollision);

				// The type is rolled only on first landing, so a block that falls again after
				// removals keeps its type.
				if(type == 0)
				{
					if(dropParticle != null)
						dropParticle.Stop();
						
					type = GetBlockType();

					// Counts typed blocks for the cleared-screen bonus in
					// BlockCreator.DestroyBlock.
					if(Application.loadedLevelName == "Arcade")
						GameObject.Find("Creator").GetComponent<BlockCreator>().tempTheCleaner++;

					// Types 1, 2 and 8 get four tiles, with a bolt on 2 and a shield on 8; types 3
					// to 7 get only their cover.
					switch (type)
					{
						case 1: 
							gameObject.GetComponent<TileCreator>().Create(idCol, idRow);
							shield = 0;
						break;
							
						case 2: 
							gameObject.GetComponent<TileCreator>().Create(idCol, idRow); 
							gameObject.GetComponent<FixedCreator>().Create(); 
							shield = 0; 
						break;
						
						case 3: 
							gameObject.GetComponent<IceCreator>().Create();
							shield = 6; 
						break;
						
						case 4: 
							gameObject.GetComponent<StoneCreator>().Create();  
							shield = 6; 
						break;
						
						case 5: 
							gameObject.GetComponent<NetCreator>().Create(); 	
							shield = 6; 
						break;
						
						case 6: 
							gameObject.GetComponent<MetalCreator>().Create();  
							shield = 6; 
						break;
						
						case 7: 
							gameObject.GetComponent<BubbleCreator>().Create(); 
							shield = 6; 
						break;

                        case 8:
                            gameObject.GetComponent<TileCreator>().Create(idCol, idRow);
                            gameObject.GetComponent<ShieldCreator>().Create(); 
                            shield = 6; 
                        break;
					}
				}
				
				// Rows are one unit apart starting at y 0, so the block has reached its slot when
				// its rounded y equals idRow; for example, row 3 at y 2.97 rounds to 3.
				if(Mathf.RoundToInt(transform.position.y) == idRow)
				{
					drop = false;

					if(IsTiledBlock())
						CheckContact(0);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds visuals from saved data without rolling a type; the caller sets type and shield
	/// first, and the ice redraw reads that shield.
	/// </summary>
	public void CreateSavedTile(DefBlock tBlock)
	{
        if(dropParticle != null)
            dropParticle.Stop();

		switch (tBlock.type)
		{
			case 1: gameObject.GetComponent<TileCreator>().ReCreate(tBlock.tile); break;
			case 2: gameObject.GetComponent<TileCreator>().ReCreate(tBlock.tile); gameObject.GetComponent<FixedCreator>().Create(); break;
			case 3: gameObject.GetComponent<IceCreator>().Create(); gameObject.GetComponent<IceCreator>().BreakeIce(); break;
			case 4: gameObject.GetComponent<StoneCreator>().Create(); gameObject.GetComponent<StoneCreator>().BreakeStone(); break;
			case 5: gameObject.GetComponent<NetCreator>().Create(); break;
			case 6: gameObject.GetComponent<MetalCreator>().Create(); gameObject.GetComponent<MetalCreator>().BreakMetal(); break;
			case 7: gameObject.GetComponent<BubbleCreator>().Create(); break;
			case 8: gameObject.GetComponent<TileCreator>().ReCreate(tBlock.tile); gameObject.GetComponent<ShieldCreator>().Create(); gameObject.GetComponent<ShieldCreator>().BreakeShield(); break;
		}
	}
	
	/// <summary>
	/// Types 1, 2 and 8 carry four tiles that can match.
	/// </summary>
	public bool IsTiledBlock()
	{
		if(type == 1 || type == 2 || type == 8)
			return true;
		else return false;
	}
	
	/// <summary>
	/// Same as IsTiledBlock but without type 2, which carries a bolt.
	/// </summary>
	public bool IsRotaryBlock()
	{
		if(type == 1 || type == 8)
			return true;
		else return false;
	}
	
	/// <summary>
	/// Sums the matches found by the four tile detectors, checked in the order 0, 1, 3, 2; chType 1
	/// charges a miss and chType 0 does not.
	/// </summary>
	public void CheckContact(int chType)
	{
		TileCreator tcr = transform.GetComponent<TileCreator>();

		int combo = 0;
		int singleCombo = 0;
		
		singleCombo = tcr.tile[0].GetComponent<TileDetector>().CheckContact(idCol, idRow, 0);
		// On a type 8 block a detector result of 2 counts as 1, and that tile changes color.
		if((singleCombo == 2) && (type == 8))
		{
			singleCombo = 1;
			tcr.ChangeTileColor(0);
		}
		combo += singleCombo;
		
		singleCombo = tcr.tile[1].GetComponent<TileDetector>().CheckContact(idCol, idRow, 1);
		if((singleCombo == 2) && (type == 8))
		{
			singleCombo = 1;
			tcr.ChangeTileColor(1);
		}
		combo += singleCombo;
		
		singleCombo = tcr.tile[3].GetComponent<TileDetector>().CheckContact(idCol, idRow, 3);
		if((singleCombo == 2) && (type == 8))
		{
			singleCombo = 1;
			tcr.ChangeTileColor(3);
		}
		combo += singleCombo;
		
		singleCombo = tcr.tile[2].GetComponent<TileDetector>().CheckContact(idCol, idRow, 2);
		if((singleCombo == 2) && (type == 8))
		{
			singleCombo = 1;
			tcr.ChangeTileColor(2);
		}
		combo += singleCombo;
	   
	    if(combo > 0)
		{
			if(Application.loadedLevelName == "Tutorial")
			{
				TutorialBlockCreator bc = GameObject.Find("Creator").GetComponent<TutorialBlockCreator>();
				if(bc.mainStatus == 4)
					bc.popUpStatus = 3;
			}

			// Score grows fourfold per matched side: combo 1 gives 50, 2 gives 200, 3 gives 800
			// and 4 gives 3200.
			int score = (int)Mathf.Pow(4,combo-1)*50;
			
			if(Application.loadedLevelName == "Arcade")
				GameObject.Find("Score").GetComponent<ScoreControll>().AddScore(score);
			
		    if(type == 8)
			{
				// Each match takes 6/(6 - addShield) off the shield: 1 at addShield 0, all 6 at
				// addShield 5; at 0 or below the block turns into a plain tile.
				shield -= 6f/(6f - Game.control.addShield);

				if(shield <= 0) 
					type = 1;

				gameObject.GetComponent<ShieldCreator>().BreakeShield(); 
			}
			else
			{
				if(Application.loadedLevelName == "Arcade")
					Arcade.arcade.ComboGod(true);
				
				// Removal goes through the creator, which also renumbers the column.
				DestroySelf();
			}
		}
	    else if(chType == 1)
		{
			// A miss costs 1 energy and clears currentPerson; perfectPerson is reset only while it
			// is below 3.
			energy.GetComponent<EnergyBar>().DecEnergy(1f);

			Game.control.currentPerson = false;
			
			if(Game.control.perfectPerson < 3)	
				Game.control.perfectPerson = 0;
		}
	}
	
	public int GetBlockType()
	{
        if(Application.loadedLevelName == "Tutorial")
            return 1;

		// Weighted pick: creationData from index 4 holds one weight per type starting at type 1,
		// and their sum must reach totalRand. With weights 10, 20, 30 and a roll of 15, the
		// running sum passes 15 at the second weight, so type 2 is returned; a type with weight 0
		// is skipped.
		int allRand = Arcade.arcade.totalRand;
		int starting = 0;
		int randType = Random.Range(0, allRand);
		
		int i  = 0;
		while(randType >= starting)
		   starting += Arcade.arcade.creationData[i++ + 4];

		return i;
	}
	
	public void DestroySelf()
	{
		// Tiled blocks play their break particles; other blocks call ComboGod(false) in Arcade.
		if(IsTiledBlock())
			GetComponent<TileCreator>().DestroyParticle();
	    else if(Application.loadedLevelName == "Arcade")
			Arcade.arcade.ComboGod(false);

		if(Application.loadedLevelName == "Tutorial")
			GameObject.Find("Creator").GetComponent<TutorialBlockCreator>().DestroyBlock(idCol, idRow);
		else
			GameObject.Find("Creator").GetComponent<BlockCreator>().DestroyBlock(idCol, idRow);
	}
}
