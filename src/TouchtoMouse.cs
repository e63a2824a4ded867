using UnityEngine;

public class TouchToMouse : MonoBehaviour
{
	
	RaycastHit hit;
	
	public Vector2 touchPosition;
	public Vector2 currentPosition;
	public int rotationPhase;
	

	
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
}
