using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the "Score" object: adds points to the run score and shows it on its Text.
/// </summary>
public class ScoreControll : MonoBehaviour
{
	Text text;

	void Start()
	{
		text = GetComponent<Text>();
	}

	// Refreshed every frame so the Text follows the score whatever order the scripts start in.
	void Update()
	{
		text.text = Game.control.score.ToString();
	}

	public void AddScore(int points)
	{
		Game.control.score += points;
	}

	/// <summary>
	/// Endless zone and tutorial: each cleared block adds value to the same run score.
	/// </summary>
	public void AddVictoriousScore(int value)
	{
		AddScore(value);
	}
}
