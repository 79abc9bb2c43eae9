/*
 * Rises from where it spawned toward a point distance units higher, at speed units per second.
 * Only copies named "BlackMeteor(Clone)", the name Unity gives an instantiated copy of a prefab
 * named BlackMeteor, count physics steps. Such a copy destroys itself once it reaches the top and
 * has lived more than 150 steps; other objects stay.
 */
using UnityEngine;

public class theBlackMuamba : MonoBehaviour {
	public GameObject ninja;

	public float distance = 5.0f;
	public float speed = 1.0f;
	
	public Vector2 original;
	
	public int counterOfDeath = 0;
	private Vector3 top;
					
	// Use this for initialization
	void Start () {
		original = transform.position;
		top = new Vector3(original.x, original.y+distance, 0);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		transform.position = Vector2.MoveTowards(transform.position, new Vector2(original.x, original.y+distance), speed*Time.deltaTime);
			

		//death counter
		if(gameObject.name == "BlackMeteor(Clone)")
			counterOfDeath++;
		
		
		if (transform.position == top && gameObject.name == "BlackMeteor(Clone)" && counterOfDeath>150){
			Destroy(gameObject);
		}
	}
}
