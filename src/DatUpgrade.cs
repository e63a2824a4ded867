/// <summary>
/// Saved wallet and shop upgrades.
/// </summary>
public class DatUpgrade
{
	public int coins;
	public int gloves;
	public int bomb;
	public int energy;
	public int shield;
	public int hot;
	public int hamer;
	public int net;
	public bool barbedWire;
	public bool metalGun;
	public bool tripleCoin;
	public bool unlimitedGloves;
}
