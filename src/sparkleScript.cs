/*
 * Moves back and forth between the left and right objects at speed units per second, reading their
 * positions each frame so that moving endpoints are followed. The exact equality test works
 * because MoveTowards returns the target itself once it is within one step.
 */
using UnityEngine;

public class sparkleScript : MonoBehaviour {
	public GameObject left;
	public GameObject right;
	public float speed;
	private bool side = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(side){
			if(transform.position == right.transform.position){
				side = false;
			}
			else{
				transform.position = Vector3.MoveTowards(transform.position, right.transform.position, Time.deltaTime*speed);
			}
		}
		else{
			if(transform.position == left.transform.position){
				side = true;
			}
			else{
				transform.position = Vector3.MoveTowards(transform.position, left.transform.position, Time.deltaTime*speed);
			}
		}
	}
}
