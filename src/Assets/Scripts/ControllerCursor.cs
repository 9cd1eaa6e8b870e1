/*
 * Moves a cursor with the Horizontal1 and Vertical1 axes and re-parents it to the player whenever
 * one exists. It clamps the local position to ±14 by ±10 at depth -4.9 and publishes the world
 * position in staticX and staticY.
 */
using UnityEngine;

public class ControllerCursor : UnityEngine.MonoBehaviour {
  
	public static float staticY;
	public static float staticX;
	private float x;
	private float y;
	private UnityEngine.Transform t;
	private float speed = 45;

	void Start () {
		t = transform;
	}
	
	void Update () {
	
		if (MenuScript.player) {
			t.parent = MenuScript.player.transform;
		}
	
		x = Input.GetAxis("Horizontal1") * speed * Time.deltaTime;
		y = Input.GetAxis("Vertical1") * -speed * Time.deltaTime;
		
		t.position += new Vector3(x, y, 0);
		
		float cx = t.localPosition.x;
		float cy = t.localPosition.y;
		
		cx = Mathf.Clamp(cx, -14, 14);
		cy = Mathf.Clamp(cy, -10, 10);
		
		t.localPosition = new Vector3(cx, cy, -4.9f);
		
		x = 0;
		y = 0;
		
		staticX = t.position.x;
		staticY = t.position.y;
	}
	
	
}
