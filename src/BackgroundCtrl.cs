using UnityEngine;

/// <summary>
/// On the "Background" object: one sprite per chapter (0 to 9, 10 for the endless zone) and the
/// top-row alarm.
/// </summary>
public class BackgroundCtrl : MonoBehaviour
{
	public SpriteRenderer alarmSprite;
	public Sprite[] chapterSprite;
	public AudioSource alarmSound;

	public void ChangeBackground(int chapter)
	{
		GetComponent<SpriteRenderer>().sprite = chapterSprite[chapter];
	}

	public void SetAlarm(bool on)
	{
		if(on)
			alarmSound.Play();
		else alarmSound.Stop();
	}
}
