using UnityEngine;

/// <summary>
/// The Tutorial scene's counterpart of Arcade: counts the pickups taken and plays their sounds.
/// </summary>
public class TutorialArcade : MonoBehaviour
{
	public static TutorialArcade arcade;
	public int dropCount;

	public AudioSource sfxCoin;
	public AudioSource sfxEnergy;
	public AudioSource sfxBomb;

	void Awake()
	{
		arcade = this;
	}

	void Start()
	{
		// A pause left over from a stage would block every tap on the blocks.
		Game.control.pause = false;
	}

	public void PlaySfx(string sfx)
	{
		switch(sfx)
		{
			case "sfxCoin": sfxCoin.Play(); break;
			case "sfxEnergy": sfxEnergy.Play(); break;
			case "sfxBomb": sfxBomb.Play(); break;
		}
	}
}
