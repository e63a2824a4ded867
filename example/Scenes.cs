/*
 * Fills Engine.scenes with one builder per scene name. Program.Start calls Register before it
 * loads "Splash", so Register has to run before any scene load. Each builder makes named objects
 * through the small Make, Add and Many helpers, attaches the game scripts and fills their public
 * fields with fresh children, sprites, clips and templates. Field and Block hold what the Arcade
 * and Tutorial stages share, and Pickup and Bomb what both drop. Templates that scripts copy, such
 * as the block and its overlays, are passed through Engine.Prefab.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as the editor would: the objects that the scripts find by name or hold in
/// their public fields, with those fields set. Sprites, sounds and animations are blank
/// placeholders with names.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Keys are the strings given to Application.LoadLevel and FadeInOut.LoadNextLevel, so they
	/// must match exactly, spaces included as in "AAA Enter" and "Main Menu".
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Splash"] = Splash;
		// C# evaluates the assignment target first, so the Timer object and its script exist
		// before the Fader. The fader field gets the Fader GameObject, not its FadeInOut.
		Engine.scenes["AAA Enter"] = () => Make("Timer").AddComponent<TempTimer>().fader = Fader();
		Engine.scenes["FacebookLogin"] = () => Make("Login").AddComponent<FacebookLogin>().fader = Fader();
		Engine.scenes["Main Menu"] = MainMenu;
		Engine.scenes["Map"] = Map;
		Engine.scenes["Arcade"] = Arcade;
		Engine.scenes["Tutorial"] = Tutorial;
		Engine.scenes["Game Over"] = GameOver;
		Engine.scenes["Shop"] = Shop;
		// WinTest gets no fader field, yet the scene still gets its Fader object like the others.
		Engine.scenes["WellDone"] = () => { Fader(); Make("WellDone").AddComponent<WinTest>(); };
		Engine.scenes["Outro"] = () => Make("Outro").AddComponent<OutroControl>().fader = Fader();
	}

	/// <summary>
	/// SetParent with false keeps the default local transform instead of keeping a world position.
	/// SetActive comes last, so an inactive object is still parented; GameObject.Find cannot see
	/// it, but its holder's field can.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the local position, which equals the world position for an unparented object, and
	/// returns the object so it can wrap a Make call.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Makes a fresh object only to carry one component and returns that component; callers reach
	/// the object through gameObject.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Names get an index suffix from 0, so Many&lt;Button&gt;("Button", 5) gives Button0 to
	/// Button4 in array order.
	/// </summary>
	static T[] Many<T>(string name, int count, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Enumerable.Range(0, count).Select(i => Add<T>(name + i, parent, active)).ToArray();
	}

	/// <summary>
	/// Blank sprites that carry only a name, so Show can report which one a script picked, such as
	/// chapter3.
	/// </summary>
	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>
	/// Each name becomes an empty clip on a new root-level Animation object; Anim("SuperCombo")
	/// with no names makes one with no clips.
	/// </summary>
	static Animation Anim(string name, params string[] clips)
	{
		Animation anim = Add<Animation>(name);
		foreach (string clip in clips)
			anim.AddClip(new AnimationClip(), clip);
		return anim;
	}

	/// <summary>
	/// Returns the GameObject, not the FadeInOut; MainMenu calls GetComponent to get the script.
	/// </summary>
	static GameObject Fader()
	{
		return Make("Fader").AddComponent<FadeInOut>().gameObject;
	}

	/// <summary>
	/// Block overlay template with only a SpriteRenderer; the creators copy it under Roto and set
	/// its colour or sprite.
	/// </summary>
	static GameObject Overlay(string name)
	{
		return Engine.Prefab(Make(name).AddComponent<SpriteRenderer>().gameObject);
	}

	/// <summary>
	/// Renderer and ParticleKillSelf go on before Engine.Prefab, the ParticleSystem onto what it
	/// returns. TileCreator copies the returned system with Instantiate and plays the copy.
	/// </summary>
	static ParticleSystem Particle(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<Renderer>();
		go.AddComponent<ParticleKillSelf>();
		return Engine.Prefab(go).AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// keyString[i] and textObject[i] line up by index, and each Text is named after its key, so
	/// MainMenu can FindChild("menuquit").
	/// </summary>
	static void Texts(GameObject parent, params string[] keys)
	{
		TextLocalisation local = parent.AddComponent<TextLocalisation>();
		local.keyString = keys;
		local.numberOfLine = keys.Length;
		local.textObject = keys.Select(k => Add<Text>(k, parent)).ToArray();
	}

	static void Splash()
	{
		Game game = Make("Game").AddComponent<Game>();
		game.crsr = Add<Image>("Cursor", game.gameObject);
		game.crsrSprite = Sprites("cursor", 2);
		game.AchievementEffect = Anim("AchievementEffect");
		// Anim makes the effect at the root; it is then moved under Game, beside the cursor and
		// the achievement sound.
		game.AchievementEffect.transform.SetParent(game.transform);
		game.AchievementSfx = Add<AudioSource>("AchievementSfx", game.gameObject);
		Fader();
	}

	static void MainMenu()
	{
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		// The popup starts inactive, so GameObject.Find cannot reach it and the menu uses its
		// field instead.
		menu.quitPopUp = Make("QuitPopUp", null, false);
		menu.fade = Fader().GetComponent<FadeInOut>();
		Button[] buttons = Many<Button>("Button", 5);
		// Button0 to Button4 fill mBtn1 to mBtn5 in that order.
		menu.mBtn1 = buttons[0]; menu.mBtn2 = buttons[1]; menu.mBtn3 = buttons[2]; menu.mBtn4 = buttons[3]; menu.mBtn5 = buttons[4];
		GameObject labels = Make("Labels");
		Texts(labels, "menuplay", "menushop", "menusettings", "menuachievements", "menuquit");
		// This FindChild finds the label only because Texts named each child after its key.
		menu.quitPopUp.AddComponent<SetParentText>().textBox = new[] { labels.transform.FindChild("menuquit").gameObject };

		Settings settings = Make("Settings").AddComponent<Settings>();
		settings.mVol = Add<Slider>("MusicVolume", settings.gameObject);
		settings.sVol = Add<Slider>("SfxVolume", settings.gameObject);
		settings.vibro = Add<Toggle>("Fullscreen", settings.gameObject);
		settings.tapBtn = Add<AudioSource>("Tap", settings.gameObject);
		settings.music = Add<AudioSource>("Music");
		// Listeners stand in for inspector events, so Program.Set changing a value runs the
		// matching Settings method.
		settings.mVol.onValueChanged.AddListener(v => settings.MusicVolume());
		settings.sVol.onValueChanged.AddListener(v => settings.SfxVolume());
		settings.vibro.onValueChanged.AddListener(v => settings.Vibration());

		AchieveControl achieve = Make("Achievements").AddComponent<AchieveControl>();
		// Twelve targets, one for each Percent text and Star image pair; every Star starts
		// inactive.
		achieve.achieveTarget = new[] { 30, 20, 30, 1000000, 10, 30, 3, 50, 3, 3, 3, 3 };
		achieve.achievePercent = Many<Text>("Percent", 12, achieve.gameObject);
		achieve.achieveStar = Many<Image>("Star", 12, achieve.gameObject, false);
		Add<Text>("Money").gameObject.AddComponent<MoneyText>();
		Add<Text>("Gloves").gameObject.AddComponent<GlovesText>();

		Make("Satellite").AddComponent<SatelliteAnimation>().clip = Anim("SatelliteOrbit", "Satellite");
		BackgroundAnimation stars = Make("Stars").AddComponent<BackgroundAnimation>();
		stars.clip = Anim("StarsMove", "Stars");
		stars.anime = "Stars";
		stars.time = 10;
		// Built directly rather than through Particle, so Sparks has no ParticleKillSelf and is
		// not passed to Engine.Prefab.
		GameObject sparks = Make("Sparks");
		sparks.AddComponent<ParticleSystem>();
		sparks.AddComponent<Renderer>();
		sparks.AddComponent<ParticleUI>();
	}

	static void Map()
	{
		Fader();
		MapControll map = Make("Map").AddComponent<MapControll>();
		map.ScrImg = Make("Scroll").AddComponent<RectTransform>();
		// One Level and one Solved image per level, named from 1 to 94, all inactive under Scroll.
		map.Level = new Image[94];
		map.Solved = new Image[94];
		for (int i = 0; i < 94; i++)
		{
			map.Level[i] = Add<Image>("Level" + (i + 1), map.ScrImg.gameObject, false);
			map.Solved[i] = Add<Image>("Solved" + (i + 1), map.ScrImg.gameObject, false);
			// Both images of a level share y = -1395 + 30i: Level1 sits at -1395 and Level94 at
			// 1395.
			map.Level[i].transform.localPosition = map.Solved[i].transform.localPosition = new Vector3(0, -1395 + i * 30, 0);
		}
		map.levelToGo = Add<Text>("LevelToGo");
		// inputField and levelToGo are the same object.
		map.inputField = map.levelToGo.gameObject;
		map.endlessBtn = Add<Button>("Endless");
		// Endless starts disabled, so Show reports interactable=False until a script turns it on.
		map.endlessBtn.interactable = false;
		map.endlessTxt = Add<Text>("EndlessText");
		map.cloud1 = Anim("Cloud1", "Cloud1Move");
		map.cloud2 = Anim("Cloud2", "Cloud2Move");
		map.bigMap = Add<Image>("BigMap");
		map.smallMap = Add<Image>("SmallMap");
	}

	/// <summary>
	/// What a stage and the tutorial share: the camera, background, floor under columns 0 to 4,
	/// score, progress and energy bars, and the block maker with its block prefab.
	/// </summary>
	static T Field<T>(out GameObject fader, out AudioSource music) where T : BlockCreator, new()
	{
		fader = Fader();
		Camera camera = Add<Camera>("Main Camera");
		AdjustCamera adjust = camera.gameObject.AddComponent<AdjustCamera>();
		BackgroundCtrl background = Make("Background").AddComponent<BackgroundCtrl>();
		adjust.background = background.gameObject;
		background.gameObject.AddComponent<SpriteRenderer>();
		background.alarmSprite = Add<SpriteRenderer>("Alarm", background.gameObject);
		background.alarmSprite.color = new Color(1, 1, 1, 0);
		background.chapterSprite = Sprites("chapter", 11);
		background.alarmSound = Add<AudioSource>("AlarmSound", background.gameObject);
		// Centred at x 2 and five units wide, the floor spans -0.5 to 4.5, under column centres 0
		// to 4, with y -1 below row 0.
		GameObject floor = At(Make("Floor"), 2, -1);
		floor.tag = "flor";
		floor.transform.localScale = new Vector3(5, 1, 1);
		music = Add<AudioSource>("Music");

		Slider progress = Add<Slider>("Progress");
		Slider energy = Add<Slider>("Energy");
		// Energy starts full, 100 of 100.
		energy.maxValue = 100;
		energy.value = 100;
		EnergyBar bar = energy.gameObject.AddComponent<EnergyBar>();
		bar.fill = Add<Image>("Fill", energy.gameObject);
		bar.progress = progress;
		bar.music = music;
		bar.fader = fader;
		// SetEnergy takes the new value directly, so every change to energy.value reaches the bar.
		energy.onValueChanged.AddListener(bar.SetEnergy);

		// T is BlockCreator or a subclass; TileDetector finds it by the name Creator and
		// GetComponent<BlockCreator>, which also returns the tutorial subclass.
		T creator = Make("Creator").AddComponent<T>();
		creator.gameObject.AddComponent<AudioSource>();
		creator.sfxDestroy = new AudioClip { name = "sfxDestroy" };
		// scoreCtrl holds the GameObject; ScoreControll reads its Text in Start.
		creator.scoreCtrl = Make("Score");
		creator.scoreCtrl.AddComponent<Text>();
		creator.scoreCtrl.AddComponent<ScoreControll>();
		creator.prefab = Block();
		return creator;
	}

	static GameObject Block()
	{
		GameObject block = Make("Block");
		block.tag = "block";
		// Roto is the child every creator finds with FindChild("Roto") to parent tiles and
		// overlays, so its name must stay.
		GameObject roto = Make("Roto", block);
		// The trigger box on this child takes taps. TouchControll reads BlockControll from its
		// parent in Awake, so TouchZone must be a direct child of the block.
		GameObject zone = Make("TouchZone", block);
		zone.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		zone.GetComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<TouchControll>();
		BlockControll control = block.AddComponent<BlockControll>();
		control.sfxCollision = new AudioClip { name = "sfxCollision" };
		control.dropParticle = Add<ParticleSystem>("DropParticle", block);
		block.AddComponent<Rigidbody2D>();
		block.AddComponent<AudioSource>();
		TileCreator tiles = block.AddComponent<TileCreator>();
		tiles.tilePrefab = Overlay("Tile");
		// TileDetector is added to the tile template, so every copied tile carries its colour.
		tiles.tilePrefab.AddComponent<TileDetector>();
		// Six tile sprites; outside Arcade, ColorCount gives 4, so only indexes 0 to 3 are used
		// there.
		tiles.tileSprite = Sprites("tile", 6);
		tiles.breakParticle = Particle("TileBreak");
		block.AddComponent<FixedCreator>().boltHead = Overlay("Bolt");
		IceCreator ice = block.AddComponent<IceCreator>();
		ice.iceList = new[] { Overlay("Ice0"), Overlay("Ice1"), Overlay("Ice2") };
		// touchCtrl gets the TouchZone object, not the block.
		ice.touchCtrl = zone;
		block.AddComponent<StoneCreator>().stoneList = Overlay("Stone");
		block.AddComponent<NetCreator>().netList = Overlay("Net");
		block.AddComponent<MetalCreator>().metalList = Overlay("Metal");
		BubbleCreator bubble = block.AddComponent<BubbleCreator>();
		bubble.bubbleList = Overlay("Bubble");
		bubble.bubbleBoom = Particle("BubbleBoom");
		block.AddComponent<ShieldCreator>().shieldList = Overlay("Shield");
		// Only the finished block, with every creator and its templates, goes through
		// Engine.Prefab.
		return Engine.Prefab(block);
	}

	/// <summary>A pickup: a falling body with a collider to tap and its script.</summary>
	static GameObject Pickup<T>(string name) where T : Component, new()
	{
		GameObject go = Make(name);
		// Pickups use 3D physics, a Rigidbody with a 0.4 sphere collider, while blocks carry
		// Rigidbody2D.
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 0.4f;
		go.AddComponent<T>();
		return go;
	}

	static GameObject Bomb()
	{
		GameObject bomb = Pickup<BombControll>("Bomb");
		BombControll control = bomb.GetComponent<BombControll>();
		control.explose = Particle("Explosion");
		// Blast is the trigger sphere whose BombSphere TouchControll.OnTriggerEnter checks for.
		control.coll = Engine.Prefab(Make("Blast"));
		control.coll.AddComponent<SphereCollider>().isTrigger = true;
		control.coll.AddComponent<BombSphere>();
		control.ring = Make("Ring", bomb);
		// The ring starts fully transparent.
		control.ring.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		return bomb;
	}

	static void Arcade()
	{
		BlockCreator creator = Field<BlockCreator>(out GameObject fader, out AudioSource music);
		Arcade arcade = Make("Arcade").AddComponent<Arcade>();
		arcade.fader = fader;
		arcade.music = music;
		arcade.panel = Make("PausePanel", null, false);
		arcade.introLevel = Make("Intro", null, false);
		arcade.introText = Add<Text>("IntroText", arcade.introLevel);
		// Field made these but returns only the creator, so they are found by name.
		arcade.progress = GameObject.Find("Progress").GetComponent<Slider>();
		arcade.energy = GameObject.Find("Energy").GetComponent<Slider>();
		arcade.progress.onValueChanged.AddListener(v => arcade.CheckProgress());
		arcade.coinPick = Engine.Prefab(Pickup<CoinControll>("Coin"));
		arcade.coinPick.GetComponent<CoinControll>().burst = Particle("CoinBurst");
		arcade.energyPick = Engine.Prefab(Pickup<EnergyControll>("EnergyPick"));
		arcade.energyPick.GetComponent<EnergyControll>().burst = Particle("EnergyBurst");
		arcade.bombPick = Engine.Prefab(Bomb());
		arcade.starPick = Engine.Prefab(Add<Rigidbody>("Star").gameObject);
		arcade.skullPick = Engine.Prefab(Add<Rigidbody>("Skull").gameObject);
		// Hidden at x 2 and y 5, and five units wide like the floor, so the wire spans all five
		// columns.
		arcade.barbedWire = At(Make("BarbedWire", null, false), 2, 5, 1);
		arcade.barbedWire.AddComponent<BarbedControll>();
		BoxCollider wire = arcade.barbedWire.AddComponent<BoxCollider>();
		wire.size = new Vector3(5, 1, 1);
		wire.isTrigger = true;
		Camera.main.GetComponent<AdjustCamera>().barbedWire = wire;
		arcade.sonicGun = Make("SonicGun", null, false);
		arcade.superCombo = Anim("SuperCombo");
		arcade.clearScreen = Anim("ClearScreen");
		// Every public AudioSource field of Arcade whose name starts with sfx gets an object of
		// the same name, so a new sfx field needs no line here.
		foreach (var field in typeof(Arcade).GetFields().Where(f => f.FieldType == typeof(AudioSource) && f.Name.StartsWith("sfx")))
			field.SetValue(arcade, Add<AudioSource>(field.Name));
	}

	static void Tutorial()
	{
		TutorialBlockCreator creator = Field<TutorialBlockCreator>(out GameObject fader, out AudioSource music);
		TutorialArcade arcade = Make("TutorialArcade").AddComponent<TutorialArcade>();
		arcade.sfxCoin = Add<AudioSource>("sfxCoin");
		arcade.sfxEnergy = Add<AudioSource>("sfxEnergy");
		arcade.sfxBomb = Add<AudioSource>("sfxBomb");
		GameObject popUps = Make("PopUps");
		Texts(popUps, "tutorial0", "tutorial1", "tutorial2", "tutorial3");
		// popUp[i] is the Text for tutorial i, so popUpStatus 0 to 3 shows tutorial0 to tutorial3.
		creator.popUp = popUps.GetComponent<TextLocalisation>().textObject.Select(t => t.gameObject).ToArray();
		// Tutorial pickups are scene objects, not prefabs, placed at y 8 above the field; the loop
		// below turns off their gravity and hides them until a lesson activates each.
		creator.coinPick = At(Pickup<CoinControll>("Coin"), 1, 8, -2);
		creator.coinPick.GetComponent<CoinControll>().burst = Particle("CoinBurst");
		creator.energyPick = At(Pickup<EnergyControll>("EnergyPick"), 3, 8, -2.3f);
		creator.energyPick.GetComponent<EnergyControll>().burst = Particle("EnergyBurst");
		creator.bombPick = At(Bomb(), 2, 8, -1.15f);
		foreach (GameObject pick in new[] { creator.coinPick, creator.energyPick, creator.bombPick })
		{
			pick.GetComponent<Rigidbody>().useGravity = false;
			pick.SetActive(false);
		}
	}

	static void GameOver()
	{
		GameOver over = Make("GameOver").AddComponent<GameOver>();
		over.fader = Fader();
		over.panelGameOver = Make("PanelGameOver");
		// The game over panel starts shown and the endless panel hidden.
		over.panelEndlessOver = Make("PanelEndlessOver", null, false);
		over.unlimited = Add<Text>("Unlimited", over.panelGameOver);
		over.btnContShop = Add<Text>("ContinueText", over.panelGameOver);
		over.score = Add<Text>("EndlessScore", over.panelEndlessOver);
		Add<Text>("Gloves").gameObject.AddComponent<GlovesText>();
	}

	static void Shop()
	{
		Fader();
		MainShop shop = Make("Shop").AddComponent<MainShop>();
		shop.tapBtn = Add<AudioSource>("TapBtn");
		shop.tapPlus = Add<AudioSource>("TapPlus");
		shop.tapInfo = Add<AudioSource>("TapInfo");
		// Twelve shop buttons, while buy, info and price come in sixes.
		shop.shopBtn = Many<Button>("ShopButton", 12);
		shop.buyBtn = Many<Button>("Buy", 6);
		shop.infoBtn = Many<Button>("Info", 6);
		shop.priceTxt = Many<Text>("Price", 6);
		// Thirty inactive level marks, kept as GameObjects.
		shop.upLvl = Many<Image>("UpLevel", 30, null, false).Select(i => i.gameObject).ToArray();
		shop.infoPopUp = Make("InfoPopUp", null, false);
		shop.infoText = Add<Text>("InfoText", shop.infoPopUp);
		Add<Text>("Money").gameObject.AddComponent<MoneyText>();
		Add<Text>("Gloves").gameObject.AddComponent<GlovesText>();
	}
}
