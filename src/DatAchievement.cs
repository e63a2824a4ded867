using System;

/// <summary>
/// Saved achievement counters; dateTime is the day of the last start, for the addicted streak.
/// </summary>
public class DatAchievement
{
	public DateTime dateTime;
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
	public bool milioner;
	public bool currentPerson;
}
