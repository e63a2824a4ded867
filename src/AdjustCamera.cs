/*
 * Places the camera at start from the playfield width Game.control.xField, centring it
 * horizontally and pulling it back as the field widens. It then sets the background and
 * barbed-wire collider relative to that distance.
 */
using UnityEngine;

public class AdjustCamera : MonoBehaviour {
	public GameObject background;
	public BoxCollider barbedWire;
	public Transform net;
	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName != "Tutorial"){
			background = GameObject.Find ("Background");
		}
		float backgroundRoot = 1.7777778f; //16 / 9
		float xAxis = (Game.control.xField-1)*0.5f;
		float addYAxis = 1f;
		// For xField 5: x = 2, this is -8.56, the camera z is -9.56 and the background z is about
		// 7.71.
		float addZAxis = (backgroundRoot*Game.control.xField+1) * (-0.866f);
		//camera position
		transform.position = new Vector3(xAxis,addYAxis,addZAxis-1);
		background.transform.localPosition = new Vector3(background.transform.localPosition.x,1,backgroundRoot*10+(addZAxis-1)-0.5f);
		if(net != null){
			net.position = new Vector3(net.position.x,net.position.y,net.position.z);
		}
		if(barbedWire != null){
			barbedWire.center = new Vector3(0,0.1f,background.transform.position.z*-1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
