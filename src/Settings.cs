/*
 * Connects the settings screen to Game.control. The sliders and buttons change volume, language
 * and the window mode in memory, and SaveSettings writes the settings record that Game reads at
 * startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
		public Slider mVol;
		public Slider sVol;
		
		public Toggle vibro;
		public AudioSource tapBtn;
		public AudioSource music;
		public Button facebookBtn;
		public Text facebookText;
		public GameObject fbPanel;
		public Text fbPanelText;
		public GameObject fbPanelOk;
		public GameObject fbPanelCancel;
		
		void Awake ()
		{
				// The vibro toggle shows and sets full-screen mode, not the vibration field.
				vibro.isOn = Screen.fullScreen;
		}
		
		void Start ()
		{
				mVol.value = Game.control.musicVol;
				sVol.value = Game.control.sfxVol;
				music.volume = Game.control.musicVol;
		}

		public void ResetAllData ()
		{
				// Every saved key is deleted and the in-memory defaults are restored before the
				// main menu loads again.
				PlayerPrefs.DeleteAll ();
				Game.control.CreateGameVar ();
				Application.LoadLevel ("Main Menu");
		}
		
		public void SvitchLanguage (string language)
		{
				Game.control.gameLanguage = language;
				// The text table is rebuilt, but text already on screen changes only when
				// TextLocalisation.ChangeLanguage runs again.
				Game.control.LoadXmlData ();
		}

		public void SaveSettings ()
		{
				DatSettings settData = new DatSettings();
				
				settData.musicVolume = Game.control.musicVol;
				settData.sfxVolume = Game.control.sfxVol;
				settData.vibrate = Game.control.vibration;
				settData.language = Game.control.gameLanguage;
				
				DatManager.Save ("settings", settData);
		}

		public void MusicVolume ()
		{
				Game.control.musicVol = mVol.value;
				music.volume = Game.control.musicVol;
		}
		public void SfxVolume ()
		{
				Game.control.sfxVol = sVol.value;
				tapBtn.volume = Game.control.sfxVol;
				tapBtn.Play();
		}
		public void Vibration ()
		{
				if (vibro.isOn == false && Screen.fullScreen == true) {
						// Leaving full screen opens a window at 75% of the current size, so
						// 1920×1080 becomes 1440×810. Turning it back on uses the monitor's full
						// resolution.
						Screen.SetResolution ((int)(Screen.width * 0.75f), (int)(Screen.height * 0.75f), vibro.isOn); 
				} else if (vibro.isOn == true && Screen.fullScreen == false) { 
						Screen.SetResolution (Screen.currentResolution.width, Screen.currentResolution.height, vibro.isOn); 
				}
		}
}
