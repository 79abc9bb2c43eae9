/*
 * A guard that patrols between two points distance units to the left and right of where it starts,
 * and charges the ninja once it sees him. Every frame, search casts a 5-unit ray in the facing
 * direction; seeing a Ninja who is not hidden sets mode 0. On touching the ninja, an attacking
 * guard kills him and sets death on the Manager's inGameMenu; a guard that was not attacking sets
 * score instead and destroys itself.
 */
using UnityEngine;

public class samuraiJackScript : MonoBehaviour {
	
	public GameObject ninja;
	public GameObject yellow;
	public GameObject red;
	public GameObject origin;
	public GameObject explosionOfVictory;
	public GameObject soundOfDeath;
	
	private Vector3 left;
	private Vector3 right;
	public float distance = 5;
	private bool attack;
	
	//bools
	private bool facing = true;
	
	//internal states
	public int mode = 1;
	private bool isHit = false;
	
	// Use this for initialization
	void Start () {
		yellow.SetActive(true);
		red.SetActive(false);
		explosionOfVictory.SetActive(false);
		
		// Patrol ends are fixed at Start. For example, a guard at x=2 with distance 5 turns around
		// at x=6.5 and x=-2.5, half a unit short of each end.
		left = new Vector3(transform.position.x-distance, transform.position.y, 0);
		right = new Vector3(transform.position.x+distance, transform.position.y, 0);
	}
	
	// Update is called once per frame
	void Update () {
		search();
		
		if(mode == 0){
			// The switch to attack happens only while idle is playing, so the colour swap and the
			// attack flag are set when the charge begins.
			if(animation.IsPlaying("idle")){
				animation.Play("attack");
				yellow.SetActive(false);
				red.SetActive(true);
				attack = true;
			}
			if(!isHit){
				// Once isHit is set the guard stops moving toward the ninja.
				transform.position = Vector2.MoveTowards(transform.position, ninja.transform.position, Time.deltaTime * 10);
			}
		}
		else if (mode == 1){
			if(!facing){
				transform.rotation = Quaternion.Euler(0f,0f,0f);
				facing = true;
			}
			transform.position = Vector2.MoveTowards(transform.position, right, Time.deltaTime*3);
			if(transform.position.x >= right.x-0.5){
				mode = 2;
			}
		}
		else if (mode  == 2){

			if(facing){
				transform.rotation = Quaternion.Euler(0f,180f,0f);
				facing = false;
			}
			transform.position = Vector2.MoveTowards(transform.position, left, Time.deltaTime*3);
			if(transform.position.x <= left.x+0.5){
				mode = 1;
			}
		}
	}
	
	void search(){
		RaycastHit2D[] search;
		if(facing){
			search = Physics2D.RaycastAll(origin.transform.position , new Vector3 (1, 0, 0), 5);
		}
		else{
			search = Physics2D.RaycastAll(origin.transform.position , new Vector3 (-1, 0, 0), 5);
		}
		

		for(int i=0; i<search.Length; i++){
			if(search[i].collider.tag == "Ninja"){
				bool isHidden = ninja.GetComponent<playerScript>().isHidden;
				if(!isHidden){
					mode = 0;
				}
				
			}
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Ninja"){
			// Switching the sound object off and then on again restarts it on every touch.
			soundOfDeath.SetActive(false);
			soundOfDeath.SetActive(true);
			
			if(attack){
				isHit = true;
				ninja.SetActive(false);
				explosionOfVictory.SetActive(true);
				
				GameObject.Find("Manager").GetComponent<inGameMenu>().death = true;
				
			}
			else{
				explosionOfVictory.SetActive(true);
				
				GameObject.Find("Manager").GetComponent<inGameMenu>().score = true;
				
				Destroy(gameObject);
			}
		}
	}
	

}
