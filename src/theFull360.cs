/*
 * Keeps this object on a circle of radius units around the ninja, advancing speed degrees each
 * physics step and wrapping past 360 back to 1. With speed 2, one lap takes 180 steps.
 */
using UnityEngine;

public class theFull360 : MonoBehaviour {
	public GameObject ninja;
	
	public float radius = 5.0f;
	public int degrees = 1;
	public int speed = 2;
					
	private Vector2 circle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if(degrees>360)
			degrees = 1;
		
		circle.x = ninja.transform.position.x + radius * Mathf.Cos(degrees*Mathf.Deg2Rad);
		circle.y = ninja.transform.position.y + radius * Mathf.Sin(degrees*Mathf.Deg2Rad);
		transform.position = new Vector3(circle.x, circle.y, 0);
		degrees+=speed;
	}
}
