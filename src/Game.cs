/*
 * Holds the game's shared state in one object that survives scene loads and that other scripts
 * reach through the static control field. On start it fills every field with defaults, then
 * overwrites them with whatever saved records exist, and then builds the text table for the chosen
 * language. It also moves an image that stands in for the mouse cursor, and plays the achievement
 * effect, which also adds 2000 coins. SaveGame writes the main, upgrade and achievement records
 * back. Settings are saved by the Settings script instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System;

public class Game : MonoBehaviour
{

	public Image crsr;
	public Sprite[] crsrSprite;
	/// <summary>
	/// Set in Awake to the newest Game; every other script reads and writes the shared state
	/// through this field.
	/// </summary>
	public static Game control;
	public Image[] achieveImage;
	public List<int> achieveList = new List<int>();
	public string gameLanguage = "english";     

	public int levelScore;
	public int score;
	public int highScore;
	public int level;
	public int life;
	public int status;
	public float musicVol;
	public float sfxVol;
	public float energy;
	public float progress;
	public int xField = 5;
	public int maxBlock = 30;
	public bool addBarbedWire;
	public bool addMetalGun;
	public bool addUnlimitedGloves;
	public bool addTripleCoins;
	public bool vibration;
	public bool endlessMode;
	public int addBomb;
	public int addEnergy;
	public int addShield;
	public int addHot;
	public int addHamer;
	public int addNet;
	public int addCoins;
	public int addGloves;
	public int arcadeCoins;	
	public int comboGod;
	public int addicted;
	public int sghMaster;
	public int perfectPerson;
	public int theCleaner;
	public int currentRow;
	public int rotoBoss1st;
	public int rotoBoss2nd;
	public int rotoBoss3rd;
	public int rotoBoss4th;
	public DateTime fileDate = new DateTime ();
	public bool currentPerson;
	public Animation AchievementEffect;
	public AudioSource AchievementSfx;
	public bool pause;
	public bool destroyAllCheck;
	public bool bigTexture;

	/// <summary>
	/// Maps a text key to its string in the current language; filled only by LoadXmlData.
	/// </summary>
	private Dictionary<string, string> gameText = new Dictionary<string, string>();

	void Awake()
	{
		if (control != null)
		{
			// The older instance's object is destroyed at once, so the Game created last always
			// becomes control.
			DestroyImmediate(control.gameObject);
		}
		control = this;
		DontDestroyOnLoad (gameObject);
		bigTexture = true;
		// SplashWin runs once, 3.5 seconds after Awake, and needs an object named "Fader" with a
		// FadeInOut in the scene at that moment.
		Invoke ("SplashWin", 3.5f);
	}

	void SplashWin()
	{
		GameObject.Find ("Fader").GetComponent<FadeInOut>().LoadNextLevel ("AAA Enter");
	}

	void Start()
	{
		SwitchSprite (0);
		pause = false;
		// The order matters: defaults first, then saved records overwrite them, and only then is
		// text loaded, so it uses the language read from the saved settings rather than the
		// default.
		CreateGameVar ();
		LoadMainData ();
		LoadXmlData();
	}

	void Update()
	{
		crsr.transform.position = Input.mousePosition;
	}

	public void SwitchSprite(int sIndex)
	{
		// A negative index shows the system cursor and makes the image fully transparent; any
		// other index hides the system cursor and must be a valid index into crsrSprite.
		if (sIndex < 0) {
			Cursor.visible = true;
			crsr.color = new Color(1.0f,1.0f,1.0f, 0.0f); 
		}
		else
		{
			Cursor.visible = false;
			crsr.sprite = crsrSprite[sIndex];
			crsr.color = new Color(1.0f,1.0f,1.0f, 1.0f); 
		}
	}

	public void AchievementPlay()
	{
		AchievementSfx.volume = control.sfxVol;
		AchievementSfx.Play ();
		AchievementEffect.Play ();
		addCoins += 2000;
	}
	/// <summary>
	/// Resets progress, settings, achievements and shop items to starting values, including 30000
	/// coins and 3 gloves; highScore, life and currentPerson keep their values.
	/// </summary>
	public void CreateGameVar()
	{
		gameLanguage = "english";
		levelScore = 0;
		score = 0;
		level = 0;
		status = 0;
		musicVol = 0.8f;
		sfxVol = 0.8f;
		energy = 100;
		progress = 0;
		vibration = true;
		endlessMode = false;
		
		comboGod = 0;
		addicted = 0;
		sghMaster = 0;
		perfectPerson = 0;
		theCleaner = 0;
		currentRow = 0;
		rotoBoss1st = 0;
		rotoBoss2nd = 0;
		rotoBoss3rd = 0;
		rotoBoss4th = 0;
		fileDate = DateTime.Today;
		addEnergy = 0;
		addHamer = 0;
		addHot = 0;
		addNet = 0;
		addShield = 0;
		addBomb = 0;
		addGloves = 3;
		addCoins = 30000;
		addMetalGun = false;
		addBarbedWire = false;
		addTripleCoins = false;
		addUnlimitedGloves = false;

	}

	public string GetTextData(string key)
	{
		string temp;
		if(gameText.TryGetValue(key, out temp))
		{
			return temp;
		}
		else
		{
			// A missing key returns this fixed string instead of throwing, so a bad key shows up
			// on screen.
			return "Wrong Text Key!";
		}
	}

	public void LoadXmlData()
	{
		gameText.Clear();
		bool pickValue = false;
		
		TextAsset textXml =  (TextAsset)Resources.Load("GameText");
		MemoryStream stream = new MemoryStream(textXml.bytes);
		using (XmlReader reader = XmlReader.Create(stream))
		{
			
			
			// Reading is flat: any start element named after gameLanguage turns pickValue on. Each
			// following "add" element is stored while pickValue stays on, and any other start
			// element turns it off again.
			while (reader.Read())
			{
				if (reader.IsStartElement())
				{
					if (reader.Name == gameLanguage)
					{
						pickValue = true;
					}
					else if (reader.Name == "add" && pickValue == true)
					{
						
						string key = reader["key"];
						// The extra Read moves onto the element's text node, whose Value is the
						// string stored; an "add" element without a key attribute is skipped.
						if(key != null && reader.Read())
						{
							// Dictionary.Add throws on a key that repeats within the chosen
							// language.
							gameText.Add(key, reader.Value);
						}
						
					}
					else pickValue = false;
				}
			}
			
		}
	}

	/// <summary>
	/// Each of the four records is loaded only if its key exists, so fields of a missing record
	/// keep the values from CreateGameVar.
	/// </summary>
	void LoadMainData()
	{
		if (PlayerPrefs.HasKey ("mainData")) {
			DatMain mainData = DatManager.Load<DatMain> ("mainData");

			levelScore = mainData.levelScore;
			score = mainData.totalScore;
			highScore = mainData.highScore;
			level = mainData.level;
			status = mainData.status;
			progress = mainData.progress;
			energy = mainData.energy;
			endlessMode = mainData.endlessMode;
		}

		if (PlayerPrefs.HasKey ("settings")) {
			DatSettings settData = DatManager.Load<DatSettings> ("settings");
			
			musicVol = settData.musicVolume;
			sfxVol = settData.sfxVolume;
			vibration = settData.vibrate;
			gameLanguage = settData.language;
		}

		if (PlayerPrefs.HasKey ("localUp")) {
			DatUpgrade upData = DatManager.Load<DatUpgrade> ("localUp");
			
			addCoins = upData.coins;
			addGloves = upData.gloves;
			addBarbedWire = upData.barbedWire;
			addMetalGun = upData.metalGun;
			addTripleCoins = upData.tripleCoin;
			addUnlimitedGloves = upData.unlimitedGloves;
			addBomb = upData.bomb;
			addEnergy = upData.energy;
			addShield = upData.shield;
			addHot = upData.hot;
			addHamer = upData.hamer;
			addNet = upData.net;
		}

		if (PlayerPrefs.HasKey ("achievement")) {
			DatAchievement achiData = DatManager.Load<DatAchievement> ("achievement");
			
			fileDate = achiData.dateTime;
			comboGod = achiData.comboGod;
			addicted = achiData.addicted;
			sghMaster = achiData.sghMaster;
			perfectPerson = achiData.perfectPerson;
			currentPerson = achiData.currentPerson;
			currentRow = achiData.currentRow;
			theCleaner = achiData.theCleaner;
			rotoBoss1st = achiData.rotoBoss1st;
			rotoBoss2nd = achiData.rotoBoss2nd;
			rotoBoss3rd = achiData.rotoBoss3rd;
			rotoBoss4th = achiData.rotoBoss4th;
			DateTime todayCurrent = DateTime.Today;
			// Both dates are midnight values from DateTime.Today, so the difference is a whole
			// number of days.
			TimeSpan dateDifferent = todayCurrent - fileDate;
			
			
			// Example: last play yesterday with addicted at 29 gives a difference of 1, so
			// addicted becomes 30 and the achievement plays once; at 30 it no longer changes.
			if (dateDifferent.TotalDays == 1)//gamer played yestarday
			{
				if (addicted < 30)
				{
					addicted ++;
					if (addicted == 30)
					{
						// This runs after the upgrade record is loaded, so the 2000 bonus coins
						// add to the saved balance. They stay only in memory until SaveGame runs.
						AchievementPlay();
					}
				}
			}
			else if (dateDifferent.TotalDays > 1)
			{
				// A gap of two or more days resets an unfinished streak to 0; a difference of 0
				// (same day) leaves it unchanged.
				if (addicted < 30)
					addicted = 0;
			}
			
			fileDate = DateTime.Today;
			// Today's date and the new streak are written back at once, so loading again on the
			// same day counts nothing twice.
			achiData.dateTime = DateTime.Today;
			achiData.addicted = addicted;
			DatManager.Save("achievement", achiData);
		}
	}

	public void SaveGame() 
	{
		// Builds fresh records from control's fields on every call, so each save replaces the
		// previous records as a whole.
		DatMain mainData = new DatMain ();	
		mainData.levelScore = control.levelScore;
		mainData.totalScore = control.score;
		mainData.highScore = control.highScore;
		mainData.level = control.level;
		mainData.status = control.status;
		mainData.progress = control.progress;
		mainData.energy = control.energy;
		mainData.endlessMode = endlessMode;
		
		if (control.status == 0)
		{
			// When status is 0, leftover energy is added to the saved total but not to score in
			// memory. For example, energy 45.7 casts to 45, which adds 900.
			mainData.totalScore += (int)mainData.energy * 20;
		}
		
		DatManager.Save("mainData", mainData);

		DatUpgrade upData = new DatUpgrade ();	
		upData.coins = control.addCoins;
		upData.gloves = control.addGloves;
		upData.barbedWire = control.addBarbedWire;
		upData.metalGun = control.addMetalGun;
		upData.tripleCoin = control.addTripleCoins;
		upData.unlimitedGloves = control.addUnlimitedGloves;
		upData.bomb = control.addBomb;
		upData.energy = control.addEnergy;
		upData.shield = control.addShield;
		upData.hot = control.addHot;
		upData.hamer = control.addHamer;
		upData.net = control.addNet;
		
		DatManager.Save("localUp", upData);
		
		DatAchievement achiData = new DatAchievement ();	
		achiData.dateTime = fileDate;
		achiData.comboGod = control.comboGod;
		achiData.addicted = control.addicted;
		achiData.sghMaster = control.sghMaster;
		achiData.perfectPerson = control.perfectPerson;
		achiData.theCleaner = control.theCleaner;
		achiData.rotoBoss1st = control.rotoBoss1st;
		achiData.rotoBoss2nd = control.rotoBoss2nd;
		achiData.rotoBoss3rd = control.rotoBoss3rd;
		achiData.rotoBoss4th = control.rotoBoss4th;
		achiData.milioner = true;
		achiData.currentPerson = control.currentPerson;
		achiData.currentRow = control.currentRow;

		// The flag is saved as true only when highScore is at least 1,000,000.
		if (control.highScore < 1000000)
		{
			achiData.milioner = false;
		}
		
		DatManager.Save("achievement", achiData);
	}
}
