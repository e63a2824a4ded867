/// <summary>
/// Saved profile: scores, level and the state of the level in progress.
/// </summary>
public class DatMain
{
	public int levelScore;
	public int totalScore;
	public int highScore;
	public int level;
	public int status;
	public float progress;
	public float energy;
	public bool endlessMode;
}
