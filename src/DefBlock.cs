/// <summary>
/// One saved block: its kind, shield, position and the colours of its four tiles.
/// </summary>
public class DefBlock
{
	public int type;
	public float power;
	public float xPos;
	public float yPos;
	public int[] tile = new int[4];
}
