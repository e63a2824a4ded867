/*
 * Shows the level map. It scrolls to the current level, shows every level up to and including it,
 * and marks the earlier ones as solved. It also lets the player jump to a typed level or start
 * endless play.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapControll : MonoBehaviour {

	public Image[] Level;
	public Image[] Solved;
	public RectTransform ScrImg;
	public Text levelToGo;
	public GameObject inputField;
	public Button endlessBtn;
	public Text endlessTxt;
	public Animation cloud1;
	public Animation cloud2;
	public Image bigMap;
	public Image smallMap;
	// Use this for initialization
	void Start () {
		if (Game.control.bigTexture)
		{
			bigMap.enabled = true;
			smallMap.enabled = false;
		}
		// Level 95 lies past the map's 94 levels, so play starts again at level 1 with score 0.
		if (Game.control.level == 95)
		{
			Game.control.level = 1;
			Game.control.score = 0;
		}
		if (Game.control.endlessMode)
		{
			endlessBtn.interactable = true;
			endlessTxt.text = Game.control.GetTextData ("victoriousbtnstart");
		}
		else
		{
			endlessTxt.text = Game.control.GetTextData ("victoriousbtnreach");
		}
		SetMap ();
		cloud1 ["Cloud1Move"].time = 25;
		cloud2 ["Cloud2Move"].time = 30;
	}

	void SetMap () {

		// Level must be between 1 and 94 here, because it indexes Level[level-1]. The marker's
		// height is clamped to ±1310 and negated, so the content moves the other way and the
		// marker comes into view.
		float levelPosition = Level[Game.control.level -1].gameObject.transform.localPosition.y;
		levelPosition = Mathf.Clamp (levelPosition, -1310, 1310);
		levelPosition *= -1;
		ScrImg.localPosition = new Vector3 (ScrImg.localPosition.x, levelPosition, ScrImg.localPosition.z);
	
		for (int i = 0; i < 94; i++)
		{
			// Example: at level 3, entries 0 and 1 are shown as solved, entry 2 is shown without
			// the solved mark, and later entries are left as they are.
			if (i < Game.control.level -1)
			{
				Level[i].gameObject.SetActive(true);
				Solved[i].gameObject.SetActive(true);
			}
			else if (i < Game.control.level)
			{
				Level[i].gameObject.SetActive(true);
			}
		}
		levelToGo.text = Game.control.level.ToString();
	}

	public void ChangeLevel()
	{
		// Convert.ToInt32 throws on text that is not a number; a number outside the map's 94 levels
		// is brought to the nearest one.
		Game.control.level = Mathf.Clamp (System.Convert.ToInt32 (levelToGo.text), 1, 94);
		Game.control.status = 0;
		SetMap ();
	}

	public void EndlessMode()
	{
		// SetMap must not run while level is -1, since it would index Level[-2].
		Game.control.level = -1;
		GameObject.Find ("Fader").GetComponent<FadeInOut>().LoadNextLevel ("Arcade");
	}

}
