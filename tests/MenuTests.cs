using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartMovesOnToTheMainMenuWithANewProfile()
	{
		Begin(1);
		Assert.Contains("Scene: Splash\nScene: AAA Enter\nScene: FacebookLogin\nSign-in stand-in: nobody is signed in\nScene: Main Menu", log.ToString().Replace("\r", ""));
		Assert.Equal((0, 30000, 3), (Game.level, Game.addCoins, Game.addGloves));
		Assert.Equal("30000", TextOf("Money"));
	}

	[Fact]
	public void SavedProfileAndDayStreakAreReadBackByANewStart()
	{
		Begin(2);
		Do("call Fader LoadNextLevel Shop", "call Shop BuyForCoins gloves_item");
		Restart();
		Assert.Equal((4, 28000), (Game.addGloves, Game.addCoins));

		DatManager.Save("achievement", new DatAchievement { dateTime = DateTime.Today.AddDays(-1), addicted = 5, currentRow = 2 });
		Restart();
		Assert.Equal((6, 2), (Game.addicted, Game.currentRow));
		DatManager.Save("achievement", new DatAchievement { dateTime = DateTime.Today.AddDays(-2), addicted = 6 });
		Restart();
		Assert.Equal(0, Game.addicted);
	}

	[Fact]
	public void TextsComeFromTheChosenLanguage()
	{
		Begin(3);
		Assert.Equal("Wrong Text Key!", Game.GetTextData("nokey"));
		Do("call Settings SvitchLanguage serbian", "call Settings SaveSettings");
		Restart();
		Assert.Equal("Igraj", TextOf("menuplay"));
		ToArcade(1);
		Assert.StartsWith("Dodirni blok", TextOf("IntroText"));
	}

	[Fact]
	public void PlayButtonFollowsTheProfile()
	{
		Begin(4);
		Do("call MainMenu ChangeScene");
		Assert.Equal("Tutorial", Scene);
		Game.level = 3;
		Do("call Fader LoadNextLevel Main Menu", "call MainMenu ChangeScene");
		Assert.Equal("Map", Scene);
		Game.status = 2;
		Do("call Fader LoadNextLevel Main Menu", "call MainMenu ChangeScene");
		Assert.Equal("Game Over", Scene);
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1", "key Escape");
		Assert.NotNull(Find("QuitPopUp"));
		Do("call MainMenu QuitGame false");
		Assert.Null(Find("QuitPopUp"));
	}

	[Fact]
	public void SettingsSetVolumesScreenAndReset()
	{
		Begin(5);
		Do("set MusicVolume 0.3", "set SfxVolume 0.5");
		Assert.Equal((0.3f, 0.5f, 0.3f), (Game.musicVol, Game.sfxVol, Get<AudioSource>("Music").volume));
		Assert.True(Get<AudioSource>("Tap").isPlaying);
		Do("set Fullscreen false");
		Assert.Equal((false, 1440, 810), (Screen.fullScreen, Screen.width, Screen.height));
		Do("set Fullscreen true");
		Assert.Equal((true, 1920), (Screen.fullScreen, Screen.width));
		Game.addCoins = 5;
		Game.SaveGame();
		Do("call Settings ResetAllData");
		Assert.Equal(("Main Menu", 30000, false), (Scene, Game.addCoins, PlayerPrefs.HasKey("mainData")));
	}

	[Fact]
	public void AchievementsShowPercentOrStar()
	{
		Begin(6);
		Game.comboGod = 10;
		Game.addicted = 30;
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		Assert.Equal("50%", TextOf("Percent1"));
		Assert.Null(Find("Percent2"));
		Assert.NotNull(Find("Star2"));
		Assert.Null(Find("Star1"));
	}

	[Fact]
	public void MapShowsLevelsAndEndlessButton()
	{
		Begin(7);
		Game.level = 5;
		Do("call MainMenu ChangeScene", "wait 0.1");
		Assert.NotNull(Find("Solved4"));
		Assert.Null(Find("Solved5"));
		Assert.NotNull(Find("Level5"));
		Assert.Null(Find("Level6"));
		Assert.False(Get<Button>("Endless").interactable);
		Do("set LevelToGo 9", "call Map ChangeLevel");
		Assert.Equal(9, Game.level);
		Assert.NotNull(Find("Level9"));
		Game.endlessMode = true;
		Do("call Fader LoadNextLevel Map", "wait 0.1");
		Assert.True(Get<Button>("Endless").interactable);
		Assert.Equal("Endless zone", TextOf("EndlessText"));
	}

	[Fact]
	public void ShopSellsUpgradesAndItems()
	{
		Begin(8);
		Do("call Fader LoadNextLevel Shop", "call Shop PreUpgrade 0", "wait 0.2");
		Assert.Equal((1, 28500), (Game.addBomb, Game.addCoins));
		Assert.NotNull(Find("UpLevel0"));
		Assert.Equal("cost:   3500", TextOf("Price0"));
		Do("call Shop GetInfo shield");
		Assert.Equal("Shield: matches break shields faster (1/5).", TextOf("InfoText"));
		Do("call Shop BuyForCoins gloves_item");
		Assert.Equal((4, 26500), (Game.addGloves, Game.addCoins));

		Game.addBomb = 4;
		Do("call Fader LoadNextLevel Shop", "call Shop PreUpgrade 0", "wait 0.2");
		Assert.False(Get<Button>("Buy0").interactable);
		Assert.Equal("", TextOf("Price0"));
		Game.addCoins = 100;
		Do("call Shop PreUpgrade 1", "wait 0.2");
		Assert.Equal((0, "Not enough coins!"), (Game.addEnergy, TextOf("InfoText")));
	}

	[Fact]
	public void TutorialLeadsToTheMapAtLevelOne()
	{
		Begin(9);
		Do("call MainMenu ChangeScene", "wait 0.1", "tap 1 8", "wait 0.1", "tap 3 8", "wait 0.5");
		Assert.Equal(2, Get<TutorialBlockCreator>("Creator").popUpStatus);
		Do("tap 2 0", "wait 0.5");
		Assert.NotNull(Find("tutorial3"));
		Do("drag 2 8 2 0.5", "wait 0.1");
		Assert.Equal(("Map", 1), (Scene, Game.level));
		Restart();
		Do("call MainMenu ChangeScene");
		Assert.Equal("Map", Scene);
	}

	[Fact]
	public void OutroReturnsToTheMenuAndTheCampaignStartsAgain()
	{
		Begin(10);
		Do("call Fader LoadNextLevel Outro", "wait 19.9");
		Assert.Equal("Outro", Scene);
		Do("wait 0.2");
		Assert.Equal("Main Menu", Scene);
		Game.level = 95;
		Game.score = 500;
		Do("call MainMenu ChangeScene", "wait 0.1");
		Assert.Equal((1, 0), (Game.level, Game.score));
	}
}
