/*
 * Runs the upgrade shop for six goods of five levels each, and sells coin items. The upgrade array
 * copies the six level counts from Game.control at start. Purchases change that copy and then
 * write all six counts back. Every upgrade or coin purchase ends with SaveGame, whether it
 * succeeded or not.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainShop : MonoBehaviour {

	public AudioSource tapBtn;
	public AudioSource tapPlus;
	public AudioSource tapInfo;
	public Button[] shopBtn;
	public Button[] buyBtn;
	public Button[] infoBtn;
	public Text[] priceTxt;
	public GameObject[] upLvl;
	public GameObject infoPopUp;
	public Text infoText;

	/// <summary>
	/// Rows of five prices, one row per good, indexed as good*5 + current level. For example,
	/// shield (good 2) at level 3 costs price[13] = 8000.
	/// </summary>
	int[] price = {1500,3500,5000,8000,12000, 1500,3500,5000,8000,12000, 1500,3500,5000,8000,12000, 1500,3500,5000,8000,12000, 1500,3500,5000,8000,12000, 1500,3500,5000,8000,12000};
	/// <summary>
	/// Levels of bomb, energy, shield, hot, hamer and net, in that order; each runs from 0 to 5,
	/// and 5 means fully upgraded.
	/// </summary>
	int[] upgrade = new int[6];
	int globalUpgrade;

	void Start () {
		upgrade [0] = Game.control.addBomb;
		upgrade [1] = Game.control.addEnergy;
		upgrade [2] = Game.control.addShield;
		upgrade [3] = Game.control.addHot;
		upgrade [4] = Game.control.addHamer;
		upgrade [5] = Game.control.addNet;

		for (int i = 0; i < 6; i++)
		{
			if (upgrade[i] == 5)
			{
				buyBtn[i].interactable = false;
				infoBtn[i].interactable = false;
				priceTxt[i].text = string.Empty;
			}
			else
			{
				priceTxt[i].text = "cost: ";
				// The price is right-aligned in a field six characters wide.
				priceTxt[i].text += string.Format ("{0,6}", price[i*5+upgrade[i]]);
			}
			for (int j = 0; j < 5; j++)
			{
				// Marks are lit for every level already bought; level 3 lights marks j = 0, 1 and
				// 2 of that good.
				if (upgrade[i] > j)
					upLvl[i*5+j].SetActive(true);
			}
		}

		ShopBtnUpdate ();
	}

	public void GetInfo (string good)
	{
		tapInfo.Play ();
		int n = 0;
		// Any name not listed, bomb included, keeps n at 0. The text key is the name plus its
		// current level, such as "shield3".
		switch (good)
		{
			case "energy" :
				n = 1;
				break;
			case "shield" :
				n = 2;
				break;
			case "hot" :
				n = 3;
				break;
			case "hamer" :
				n = 4;
				break;
			case "net" :
				n = 5;
				break;
		}
		string infoKey = string.Concat (good, upgrade[n].ToString ());
		infoPopUp.SetActive (true);
		infoText.text = Game.control.GetTextData (infoKey);
	}
	
	public void PreUpgrade (int nGood)
	{
		globalUpgrade = nGood;
		// UpgradeItem runs 0.1 seconds later and reads the index from globalUpgrade, so it uses
		// whatever index the most recent PreUpgrade stored.
		Invoke ("UpgradeItem", 0.10f);
	}

	public void UpgradeItem()
	{
		int nGood = globalUpgrade;
		tapPlus.Play ();
		// The "not enough money" text is shown both when coins are too few and when the good is
		// already at level 5.
		if (upgrade[nGood] < 5 && price[nGood*5+upgrade[nGood]] <= Game.control.addCoins )
		{
			Game.control.addCoins -= price[nGood*5+upgrade[nGood]];
			// The mark is lit at the level being bought, before the level count goes up.
			upLvl[nGood*5+upgrade[nGood]].SetActive(true);
			upgrade[nGood]++;
			if (upgrade[nGood] == 5)
			{
				buyBtn[nGood].interactable = false;
				infoBtn[nGood].interactable = false;
				priceTxt[nGood].text = string.Empty;
			}
			else
			{
				buyBtn[nGood].interactable = true;
				infoBtn[nGood].interactable = true;
				priceTxt[nGood].text = "cost: ";
				priceTxt[nGood].text += string.Format ("{0,6}", price[nGood*5+upgrade[nGood]]);
			}
		}
		else
		{
			infoPopUp.SetActive(true);
			infoText.text = Game.control.GetTextData ("notenoughmoney");
		}
		
		Game.control.addBomb = upgrade[0];
		Game.control.addEnergy = upgrade[1];
		Game.control.addShield = upgrade[2];
		Game.control.addHot = upgrade[3];
		Game.control.addHamer = upgrade[4];
		Game.control.addNet = upgrade[5];
		int upgradeSum = 0;
		for (int i = 0; i < 6; i++)
		{
			upgradeSum += upgrade[i];
		}
		
		// The sum reaches 30 only when all six goods are at level 5.
		if (upgradeSum == 30)
		{
			Game.control.AchievementPlay();
		}
		
		Game.control.SaveGame();

	}

	public void BuyItem (string item)
	{
		tapBtn.Play ();
	}

	public void ConfirmBuyItem (string item)
	{
	}
	
	public void BuyForCoins (string item)
	{
		tapBtn.Play ();
		// Unlimited gloves and triple coins cost 30000, barbed wire and metal gun 15000, and each
		// glove 2000. An unknown item name buys nothing.
		switch (item)
		{
		case "gloves_unlimited" :
			if (Game.control.addCoins >= 30000)
			{
				Game.control.addUnlimitedGloves = true;
				Game.control.addCoins -= 30000;
			}
			else
			{
				infoPopUp.SetActive(true);
				infoText.text = Game.control.GetTextData ("notenoughmoney");
			}
			break;
		case "triple_coin" :
			if (Game.control.addCoins >= 30000)
			{
				Game.control.addTripleCoins = true;
				Game.control.addCoins -= 30000;
			}
			else
			{
				infoPopUp.SetActive(true);
				infoText.text = Game.control.GetTextData ("notenoughmoney");
			}
			break;
		case "barbed_wire_item" :
			if (Game.control.addCoins >= 15000)
			{
				Game.control.addBarbedWire = true;
				Game.control.addCoins -= 15000;
			}
			else
			{
				infoPopUp.SetActive(true);
				infoText.text = Game.control.GetTextData ("notenoughmoney");
			}
			break;
		case "spiderbot_item" :
			if (Game.control.addCoins >= 15000)
			{
				Game.control.addMetalGun = true;
				Game.control.addCoins -= 15000;
			}
			else
			{
				infoPopUp.SetActive(true);
				infoText.text = Game.control.GetTextData ("notenoughmoney");
			}
			break;
		case "gloves_item" :
			if (Game.control.addCoins >= 2000)
			{
				Game.control.addGloves ++;
				Game.control.addCoins -= 2000;
			}
			else
			{
				infoPopUp.SetActive(true);
				infoText.text = Game.control.GetTextData ("notenoughmoney");
			}
			break;
		}
		ShopBtnUpdate ();
		Game.control.SaveGame();
	}
	public void ConfirmBuyForCoins ()
	{
	}

	public void ShopBtnUpdate ()
	{
		// Only disables buttons, at fixed indices tied to each owned item; nothing here enables a
		// button again.
		if (Game.control.addUnlimitedGloves)
		{
			shopBtn[3].interactable = false;
			shopBtn[4].interactable = false;
			shopBtn[5].interactable = false;
			shopBtn[11].interactable = false;
		}
		if (Game.control.addMetalGun)
		{
			shopBtn[6].interactable = false;
			shopBtn[9].interactable = false;	
		}
		if (Game.control.addBarbedWire)
		{
			shopBtn[7].interactable = false;
			shopBtn[10].interactable = false;
		}
		if (Game.control.addTripleCoins)
		{
			shopBtn[8].interactable = false;
		}
	}

}
