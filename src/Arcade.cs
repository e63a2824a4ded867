/*
 * Runs one play session, either endless mode (level -1) or a campaign level. For a campaign level,
 * Start loads spawn weights from the "Arcade Level" XML, picks background and music by chapter,
 * and schedules timed pickup spawners. Game.control is the shared state: it is mirrored into the
 * energy and progress sliders at start and copied back by SetGameData before saving. During play,
 * other scripts call CheckProgress, ComboGod, PlaySfx and AddAlarm, and SaveGame persists
 * everything through DatManager.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class Arcade : MonoBehaviour {
	/// <summary>
	/// Set in Awake so other scripts can reach the session through this static before any Start
	/// runs.
	/// </summary>
	public static Arcade arcade;
	private GameObject background;
	public AudioSource music;
	public GameObject panel;
	public GameObject introLevel;
	public Text introText;
	public Slider progress;
	public Slider energy;
	public GameObject fader;
	public GameObject coinPick;
	public GameObject energyPick;
	public GameObject bombPick;
	public GameObject starPick;
	public GameObject skullPick;
	public GameObject barbedWire;
	public GameObject sonicGun;
	public Animation superCombo;
	public Animation clearScreen;
	int alarmKiller = 0;

	public AudioSource sfxBomb;
	public AudioSource sfxEnergy;
	public AudioSource sfxSkull;
	public AudioSource sfxSpider;
	public AudioSource sfxStar;
	public AudioSource sfxBaloon;
	public AudioSource sfxSuperCombo;
	public AudioSource sfxSkyClear;
	public AudioSource sfxCoin;
	public AudioSource sfxIceBlock;

	int currentPerson;
	int comboTotal = 0;
	public float speed;
	public int totalRand;
	public int endlessZone;
	public BoxCollider spiderNet;
	/// <summary>
	/// Index 0 is color, 1 broken, 2 brokenMax and 3 shield. Indexes 4 to 11 are the weight of each
	/// block kind, and their sum is kept in totalRand.
	/// </summary>
	public int[] creationData = new int[12];

	void Awake(){
		arcade = this;
		background = GameObject.Find("Background");
	}
	void Start(){
		Game.control.SwitchSprite(0);
		//initial
		AddAlarm(0);

		// In endless mode, score moves into levelScore and is reset, and only normal blocks spawn:
		// weight 100 at index 4 makes totalRand 100. No campaign spawners, intro or XML data are
		// used.
		if(Game.control.level == -1){
			endlessZone = 1;
			Game.control.pause = false;
			Game.control.levelScore = Game.control.score;
			Game.control.score = 0;
			Game.control.energy = 100;
			Game.control.progress = 0;
			background.GetComponent<BackgroundCtrl>().ChangeBackground(10);
			music.clip = Resources.Load("Lbgr2") as AudioClip;
			music.Play();
			energy.value = Game.control.energy;
			progress.value = Game.control.progress;
			progress.maxValue = 1;
			Game.control.arcadeCoins = 0;
			speed = 0.6f;
			creationData[0] = 4;
			creationData[1] = 0;
			creationData[2] = 0;
			creationData[3] = 0;
			creationData[4] = 100;
			creationData[5] = 0;
			creationData[6] = 0;
			creationData[7] = 0;
			creationData[8] = 0;
			creationData[9] = 0;
			creationData[10] = 0;
			creationData[11] = 0;
			totalRand = 0;
			for(int a=0;a<8;a++){
	        totalRand += creationData[a+4];}
			return;
		}
        // Coins appear from level 2 every 6 seconds. Stars appear from level 3, first after 1–2
        // seconds, then every 1–10. Energy and bomb pickups appear only if those upgrades were
        // bought.
        if (Game.control.level > 1){
			InvokeRepeating("CreateCoin",6,6);
		}
		if(Game.control.level > 2){
			Invoke("CreateStar",UnityEngine.Random.Range(1.0f,2.0f));
		}
		if(Game.control.addEnergy > 0){
			Invoke("CreateEnergy",UnityEngine.Random.Range(20f,40f));
		}
		if(Game.control.addBomb > 0){
			try{
				Invoke("CreateBomb",UnityEngine.Random.Range(10f,20f));
			}catch{
				Debug.Log("Horrible things happened!");
			}
		}
		if(Game.control.addBarbedWire){
			barbedWire.SetActive(true);	
		}
		if(Game.control.addMetalGun){
			sonicGun.SetActive(true);	
		}
		if(Game.control.level > 18){
			// Skulls first appear after 20 seconds on levels 19, 20, 29, 30 and so on, whose last
			// digit is 9 or 0.
			if(Game.control.level % 10 == 9 || (Game.control.level % 10) == 0){
				Invoke("CreateSkull",20);
			}
		}
		Game.control.pause = false;
		// Status 0 is a fresh level. Counters reset, and currentRow -2 matches none of the
		// boss-row checks in CheckProgress. The intro shows unless its text key is missing, in
		// which case play starts at once.
		if(Game.control.status == 0){
			Game.control.currentPerson = true;
			Game.control.currentRow = -2;
			Game.control.levelScore = Game.control.score;
			Game.control.energy = 100;
			Game.control.progress = 0;
			Game.control.status = 1;
			introLevel.SetActive(true);
			string key = "intro"+Game.control.level;
			introText.text = Game.control.GetTextData(key);
			if(introText.text == "Wrong Text Key!"){
				introLevel.SetActive(false);
			}else{
				Game.control.pause = true;
				music.Pause();
			}
		}else if(Game.control.status == 1){
			Game.control.pause = true;
			music.Pause();
			panel.SetActive(true);
			if(PlayerPrefs.HasKey("blockData")){
				LoadGameBlocks();
			}
		}else if(Game.control.status == 2){
			
		}
		LoadXmlData(Game.control.level.ToString());

		energy.value = Game.control.energy;
		progress.value = Game.control.progress;
		Game.control.arcadeCoins = 0;
		//theme
		int chapter = (Game.control.level - 1)/10;
		background.GetComponent<BackgroundCtrl>().ChangeBackground(chapter);
		string lbgr = "Lbgr1";
		switch(chapter){
			case 1: lbgr = "Lbgr2";break;
			case 2: lbgr = "Lbgr3";break;
			case 3: case 4: lbgr = "Lbgr4_5";break;
			case 5: case 6: lbgr = "Lbgr6_7";break;
			case 7: case 8:case 9: lbgr = "Lbgr8_9";break;
			default: lbgr = "Lbgr1";break;
		}
		music.clip = Resources.Load(lbgr) as AudioClip;
		music.Play();
	}

	// Update is called once per frame
	void Update () {
			// GetKey is true every frame the key is held, so the pause check keeps PauseGame from
			// running again while already paused.
			if(Input.GetKey(KeyCode.Escape)){
				if(!Game.control.pause){
					PauseGame();
				}
			}

	}
	/// <summary>
	/// Raises the application lost focus event. this actually trigered everytime 
	/// Application Focus is lost
	/// </summary>
	void OnApplicationFocus(bool focus) {
		// Saving on focus loss keeps progress if the app is closed from the background; endless
		// mode (level -1) is never saved here.
		if(!focus){
			//phone state change when app triger focus
			//save temporari game data
			if(Game.control.level > 0){
				SetGameData();
			}
		}
		
	}

	/// <summary>
	/// Sets the game data. this is used for temporary game data swithing
	/// between activity.
	/// </summary>
	void SetGameData(){
		// Copies the slider values back first, because SaveGame writes Game.control, not the
		// sliders.
		Game.control.energy = energy.value;
		Game.control.progress = progress.value;

		if(Game.control.level > 0){
			SaveGame();
		}
	}

	/// <summary>
	/// Starts the game after index intro
	/// </summary>
	public void StartAfterIntro(){
		Game.control.status = 1;
		introLevel.SetActive(false);
		music.Play();
		Game.control.pause = false;
	}
	/// <summary>
	/// Pauses the game. Call panel for stop button, stop the 
	/// music
	/// </summary>
	public void PauseGame(){
		// timeScale 0 stops movement and Invoke timers; ResumeGame restores it to 1.
		Time.timeScale = 0;
		Game.control.pause = true;
		music.Pause();
		panel.SetActive(true);
		SetGameData();
	}
	/// <summary>
	/// Resumes the game. close panel for stop button, 
	/// run the music
	/// </summary>
	public void ResumeGame(){
		Time.timeScale = 1;
		Game.control.pause = false;
		music.Play();
		panel.SetActive(false);
	}
	/// <summary>
	/// Gos to main menu. call scene fader for change 
	/// scene
	/// </summary>
	public void GoToMainMenu(){
		// Leaving endless mode restores the campaign state saved in mainData, undoing the score
		// and energy changes that endless Start made in memory.
		if(Game.control.level < 0 && PlayerPrefs.HasKey("mainData")){
			DatMain gameData = DatManager.Load<DatMain>("mainData");
			Game.control.levelScore = gameData.levelScore;
			Game.control.score = gameData.totalScore;
			Game.control.highScore = gameData.highScore;
			Game.control.level = gameData.level;
			Game.control.status = gameData.status;
			Game.control.progress = gameData.progress;
			Game.control.energy = gameData.energy;
			Game.control.endlessMode = gameData.endlessMode;
		}
		fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
	}
	/// <summary>
	/// Checks the progress.
	/// </summary>
	public void CheckProgress(){
		if(progress.value >= progress.maxValue && Game.control.level > 0){
			Game.control.status = 0;
			// The level advances before saving, so status 0 with the new level makes the next load
			// start that level fresh with its intro.
			Game.control.level += 1;

			Game.control.energy = energy.value;
			//add score
			int scoreWin = Game.control.score + ((int)Game.control.energy*20); 
			if(Game.control.highScore < scoreWin){
				Game.control.highScore = scoreWin;
			}
		#region sight
			//check Achievement value
			//person
			if(Game.control.currentPerson && Game.control.perfectPerson < 3 && Game.control.level > 0){
				Game.control.perfectPerson+=1;
				if(Game.control.perfectPerson == 3){
					Game.control.AchievementPlay();	
				}
			}
			//bss1
			if(Game.control.currentRow == 0 && Game.control.rotoBoss1st < 3 && Game.control.level > 0){
				Game.control.rotoBoss1st+=1;
				if(Game.control.rotoBoss1st == 3){
					Game.control.AchievementPlay();	
				}
			}
			//boss2
			if(Game.control.currentRow == 1 && Game.control.rotoBoss2nd < 3 && Game.control.level > 0){
				Game.control.rotoBoss2nd+=1;
				if(Game.control.rotoBoss2nd == 3){
					Game.control.AchievementPlay();	
				}
			}
			//boss3
			if(Game.control.currentRow == 2 && Game.control.rotoBoss3rd < 3 && Game.control.level > 0){
				Game.control.rotoBoss3rd+=1;
				if(Game.control.rotoBoss3rd == 3){
					Game.control.AchievementPlay();	
				}
			}
			//boss4
			if(Game.control.currentRow == 3 && Game.control.rotoBoss4th < 3 && Game.control.level > 0){
				Game.control.rotoBoss4th+=1;
				if(Game.control.rotoBoss4th == 3){
					Game.control.AchievementPlay();	
				}
			}
			//energy
			if(Game.control.energy == 100 && Game.control.sghMaster < 30 && Game.control.level > 0){
				Game.control.sghMaster+=1;
				if(Game.control.sghMaster == 10){
					Game.control.AchievementPlay();	
				}
				if(Game.control.sghMaster == 30){
					Game.control.AchievementPlay();	
				}
			}
			if(Game.control.level == 50){
				Game.control.endlessMode = true;
			}
			Game.control.addCoins += Game.control.arcadeCoins;
			SaveGame();
			// Level 95 ends the campaign with the outro scene; any other level clears the board
			// for the next one.
			if(Game.control.level == 95){
				fader.GetComponent<FadeInOut>().LoadNextLevel("Outro");	
			}else{
				GameObject.Find ("Creator").GetComponent<BlockCreator>().DestroyAllBlock();	
			}
		#endregion
		}
	}

	/// <summary>
	/// Saves the game. Save game based on the activity
	/// </summary>
	public void SaveGame(){
		//game main data
		DatMain data = new DatMain();
		data.levelScore = Game.control.levelScore;
		data.totalScore = Game.control.score;
		data.highScore = Game.control.highScore;
		data.level = Game.control.level;
		data.status = Game.control.status;
		data.progress = Game.control.progress;
		data.energy = Game.control.energy;
		data.endlessMode = Game.control.endlessMode;
		// The saved total includes the energy bonus on completion, while Game.control.score in
		// memory does not.
		if(Game.control.status == 0){
			data.totalScore += ((int)data.energy*20);
		}
		DatManager.Save("mainData",data);

		//game upgrade
		DatUpgrade up = new DatUpgrade();
		up.coins = Game.control.addCoins;
		up.gloves = Game.control.addGloves;
		up.barbedWire = Game.control.addBarbedWire;
		up.metalGun = Game.control.addMetalGun;
		up.tripleCoin = Game.control.addTripleCoins;
		up.unlimitedGloves = Game.control.addUnlimitedGloves;
		up.bomb = Game.control.addBomb;
		up.energy = Game.control.addEnergy;
		up.shield = Game.control.addShield;
		up.hot = Game.control.addHot;
		up.hamer = Game.control.addHamer;
		up.net = Game.control.addNet;
		DatManager.Save("localUp",up);

		//save achievement
		DatAchievement achieve = new DatAchievement();
		achieve.dateTime = System.DateTime.Today;
		achieve.comboGod = Game.control.comboGod;
		achieve.addicted = Game.control.addicted;
		achieve.sghMaster = Game.control.sghMaster;
		achieve.perfectPerson = Game.control.perfectPerson;
		achieve.theCleaner = Game.control.theCleaner;
		achieve.rotoBoss1st = Game.control.rotoBoss1st;
		achieve.rotoBoss2nd = Game.control.rotoBoss2nd;
		achieve.rotoBoss3rd = Game.control.rotoBoss3rd;
		achieve.rotoBoss4th = Game.control.rotoBoss4th;
		achieve.milioner = true;
		achieve.currentPerson = Game.control.currentPerson;
		achieve.currentRow = Game.control.currentRow;
		if(Game.control.highScore < 1000000){
			achieve.milioner = false;
		}
		DatManager.Save("achievement",achieve);

		//temporari game data
		if(Game.control.status == 1){
			List<DefBlock> blockData;
			GameObject.Find("Creator").GetComponent<BlockCreator>().FillSaveBlocks(out blockData);
			DatManager.Save("blockData",blockData);
		}else{

		}
		
	}
	/// <summary>
	/// Loads the game blocks. this load the temporary game data
	/// after call activity
	/// </summary>
	void LoadGameBlocks(){
		List<DefBlock> loadBlock = DatManager.Load<List<DefBlock>>("blockData");
		GameObject.Find("Creator").GetComponent<BlockCreator>().CreateSavedBlocks(loadBlock);
	}

	/// <summary>
	/// Scans every data element of the Arcade Level text asset and applies the one whose level
	/// attribute equals targetLevel. With several matches the last one wins. With none, speed,
	/// progress.maxValue and creationData keep their previous values.
	/// </summary>
	void LoadXmlData(string targetLevel)
	{
		//load xml
		
		TextAsset levelData = (TextAsset)Resources.Load("Arcade Level");
		MemoryStream stream = new MemoryStream(levelData.bytes);
		using (XmlReader reader = XmlReader.Create(stream)){
			while(reader.Read()){
				if(reader.IsStartElement()){
					switch(reader.Name)
					{
					case "data":
						string level = reader["level"];
						if(level == targetLevel){
							// Invariant culture makes "0.6" parse the same on devices whose locale
							// uses a decimal comma.
							speed = (float)Convert.ToDouble(reader["speed"], System.Globalization.CultureInfo.InvariantCulture);
							progress.maxValue = (float)Convert.ToDouble(reader["progress"], System.Globalization.CultureInfo.InvariantCulture);
							// A missing attribute gives null, which Convert.ToInt32 turns into 0.
							creationData[0] = Convert.ToInt32(reader["color"]);
							creationData[1] = Convert.ToInt32(reader["broken"]);
							creationData[2] = Convert.ToInt32(reader["brokenMax"]);
							creationData[3] = Convert.ToInt32(reader["shield"]);
							creationData[4] = Convert.ToInt32(reader["normal"]);
							creationData[5] = Convert.ToInt32(reader["fixed"]);
							creationData[6] = Convert.ToInt32(reader["ice"]);
							creationData[7] = Convert.ToInt32(reader["stone"]);
							creationData[8] = Convert.ToInt32(reader["poison"]);
							creationData[9] = Convert.ToInt32(reader["metal"]);
							creationData[10] = Convert.ToInt32(reader["pulse"]);
							creationData[11] = Convert.ToInt32(reader["shield"]);
							totalRand = 0;
							// totalRand is the sum of weights 4 to 11: normal 60, ice 20, stone 20
							// and the rest 0 give 100.
							for(int a=0;a<8;a++){
					        	totalRand += creationData[a+4];
							}
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// true extends the combo streak and false resets it. In a campaign level, the sixth hit scores
	/// 2000 and raises comboGod; the twentieth such combo plays the achievement instead of the
	/// combo effect. The tenth hit scores 5000 in any mode, and endless mode only gets the sound at
	/// six.
	/// </summary>
	public void ComboGod(bool value){
		if(value){
			comboTotal += 1;
			if(comboTotal == 6 && Game.control.level > 0){
				GameObject.Find ("Score").GetComponent<ScoreControll>().AddScore(2000);
				Game.control.comboGod += 1;
				if(Game.control.comboGod != 20){
					sfxSuperCombo.Play();
					superCombo.Play();
				}else{
					Game.control.AchievementPlay();
				}
			}if(comboTotal == 10){
				GameObject.Find ("Score").GetComponent<ScoreControll>().AddScore(5000);
			}if(comboTotal == 6 && Game.control.level == -1){
				sfxSuperCombo.Play();
			}
		}else{
			comboTotal = 0;
		}
	}
	public void PlaySfx(string sfx){
		switch(sfx){
			case "sfxBomb": sfxBomb.Play();break;
			case "sfxEnergy": sfxEnergy.Play();break;
			case "sfxSkull": sfxSkull.Play();break;
			case "sfxSpider": sfxSpider.Play();break;
			case "sfxStar": sfxStar.Play();break;
			case "sfxBaloon": sfxBaloon.Play();break;
			case "sfxCoin": sfxCoin.Play();break;
			case "sfxIceBlock": sfxIceBlock.Play();break;
		}
		
	}
	/// <summary>
	/// Counts overlapping alarm sources, and value 0 resets the count. The sprite is turned on only
	/// when the count lands on exactly 1 and off at 0. So +1, +1, -1 shows it at the first and
	/// third step, and a further -1 hides it.
	/// </summary>
	public void AddAlarm(int value){
		alarmKiller += value;
		if(value == 0){
			alarmKiller = 0;
		}
		if(alarmKiller == 1 && background != null){
			background.GetComponent<BackgroundCtrl>().alarmSprite.color = new Color(1,1,1,1);
			background.GetComponent<BackgroundCtrl>().SetAlarm(true);
		}else if(alarmKiller == 0 && background != null){
			background.GetComponent<BackgroundCtrl>().alarmSprite.color = new Color(1,1,1,0);
			background.GetComponent<BackgroundCtrl>().SetAlarm(false);
		}
	}

	/// <summary>
	/// Pickups fall in from y 8 at a random x between 0.2 and 3.8, and each pickup kind uses its
	/// own z depth.
	/// </summary>
	void CreateCoin()
	{
		// The pause check covers the intro and the resume panel shown at start, where pause is set
		// without zeroing timeScale, so timers keep firing.
		if(!Game.control.pause){
			Instantiate(coinPick, new Vector3(UnityEngine.Random.Range(0.2f,3.8f),8,-2),Quaternion.identity);
		}
	}
	
	void CreateEnergy()
	{
		if(!Game.control.pause){
			Instantiate(energyPick, new Vector3(UnityEngine.Random.Range(0.2f,3.8f),8,-2.3f),Quaternion.identity);
		}
		// Every spawner except coins reschedules itself, even while paused, so the chain never
		// stops.
		Invoke("CreateEnergy",UnityEngine.Random.Range(20f,40f));
	}
	void CreateBomb()
	{
		if(!Game.control.pause){
			Instantiate(bombPick,new Vector3(UnityEngine.Random.Range(0.2f,3.8f),8,-1.15f),Quaternion.identity);
		}
		Invoke("CreateBomb",UnityEngine.Random.Range(20f,50f));
	}
	void CreateStar()
	{
		if(!Game.control.pause){
			Instantiate(starPick, new Vector3(UnityEngine.Random.Range(0.2f,3.8f),8,-2),Quaternion.identity);
		}
		Invoke("CreateStar",UnityEngine.Random.Range(1f,10f));
	}
	void CreateSkull()
	{
		if(!Game.control.pause){
			Instantiate(skullPick,new Vector3(UnityEngine.Random.Range(0.2f,3.8f),8,-2),Quaternion.identity);
		}
		// The wait shrinks with level through integer division: level 40 gives 8 to 16 seconds,
		// and level 29 gives 9 to 18.
		Invoke("CreateSkull",UnityEngine.Random.Range((float)(10-(Game.control.level/20)),(float)(20-(Game.control.level/10))));
	}
}
