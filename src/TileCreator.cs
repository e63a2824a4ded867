using UnityEngine;

/// <summary>
/// Makes the four coloured tiles of a tiled block under "Roto": 0 top left, 1 top right, 2 bottom
/// left, 3 bottom right.
/// </summary>
public class TileCreator : MonoBehaviour
{
	public GameObject tilePrefab;
	public Sprite[] tileSprite;
	public ParticleSystem breakParticle;
	public GameObject[] tile = new GameObject[4];

	private Vector3[] tilePos = { new Vector3(-0.25f, 0.25f, 0), new Vector3(0.25f, 0.25f, 0), new Vector3(-0.25f, -0.25f, 0), new Vector3(0.25f, -0.25f, 0) };

	public void Create(int col, int row)
	{
		for(int k = 0; k < 4; k++)
			MakeTile(k, Random.Range(0, ColorCount()));
	}

	public void ReCreate(int[] colors)
	{
		for(int k = 0; k < 4; k++)
			MakeTile(k, colors[k]);
	}

	public void ChangeTileColor(int k)
	{
		// A step of 1 to count-1 round the colours never lands on the current one.
		int count = ColorCount();
		SetColor(k, (tile[k].GetComponent<TileDetector>().tileColor + Random.Range(1, count)) % count);
	}

	public void SetColor(int k, int color)
	{
		tile[k].GetComponent<TileDetector>().tileColor = color;
		tile[k].GetComponent<SpriteRenderer>().sprite = tileSprite[color];
	}

	public void DestroyParticle()
	{
		// The effect is a copy of its own, since the block goes at the end of the frame.
		ParticleSystem temp = Instantiate(breakParticle, transform.position + new Vector3(0, 0, -0.2f), Quaternion.identity) as ParticleSystem;
		temp.Play();
	}

	private void MakeTile(int k, int color)
	{
		tile[k] = Instantiate(tilePrefab) as GameObject;
		tile[k].transform.parent = transform.FindChild("Roto");
		tile[k].transform.localPosition = tilePos[k];
		SetColor(k, color);
	}

	/// <summary>
	/// Arcade levels set their colour count in the level data; elsewhere four colours are used.
	/// </summary>
	private int ColorCount()
	{
		if(Application.loadedLevelName == "Arcade")
			return Arcade.arcade.creationData[0];
		else return 4;
	}
}
