/*
 * One script serves several tutorial triggers and chooses its behaviour by its own GameObject
 * name. When a Ninja enters, each trigger updates the button text. theTop also hides itself and
 * shows end, branchCollider hides itself, easyEndCollider starts a fade to black, spawnpoint
 * starts a fade back in, and any other name fades out and loads the level. Update runs both fades
 * by lerping the alpha of the screen material.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tutorialColliderScript : MonoBehaviour {

	public GameObject cameraCenter;
	public GameObject end;
	public GameObject screen;
	public GameObject ninja;
	
	public GameObject spawn1;
	
	public Text buttonText;
	
	
	private bool fadingOut = false;
	private bool fadingIn = false;
	// Use this for initialization
	void Start () {
		// Every copy except theEnd hides end at start, so end appears only after theTop is
		// reached.
		if(gameObject.name != "theEnd"){
			end.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(fadingOut==true){
			Color c = screen.renderer.material.color;
			if(c.a > 0.9){
				c.a = 1;
				screen.renderer.material.color = c;
				fadingOut = false;
				
				// The ninja is moved to spawn1 only after the screen is fully black, so the jump
				// is hidden.
				ninja.transform.position = spawn1.transform.position;
			}
			else{
				// A lerp at rate 5 per second only nears 1, so the 0.9 threshold snaps it there.
				// From 0 at 60 frames per second, the first frame gives about 0.083.
				c.a = Mathf.Lerp(c.a, 1, Time.deltaTime * 5);
				screen.renderer.material.color = c;
			}
		}
		
		if(fadingIn==true){
			Color c = screen.renderer.material.color;
			if(c.a < 0.1){
				c.a = 0;
				screen.renderer.material.color = c;
				fadingIn = false;
			}
			else{
				// Mirrors the fade-out: approaches 0 and snaps below 0.1.
				c.a = Mathf.Lerp(c.a, 0, Time.deltaTime * 5);
				screen.renderer.material.color = c;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(gameObject.name == "theTop"){
			if(other.tag == "Ninja"){
				buttonText.text = "Now go back down";
				gameObject.SetActive(false);
				
				end.SetActive(true);
			}
		}
		else if(gameObject.name == "floorCollider"){
			if(other.tag == "Ninja"){
				buttonText.text = "improvise.";
			}
		}
		else if(gameObject.name == "branchCollider"){
			if(other.tag == "Ninja"){
				gameObject.SetActive(false);
			}
		}
		else if(gameObject.name == "easyEndCollider"){
			if(other.tag == "Ninja"){
				StartCoroutine(fadeOut());
				buttonText.text = "Excelent";
			}
		}
		else if(gameObject.name == "spawnpoint"){
			if(other.tag == "Ninja"){
				StartCoroutine(fadeIn());
				buttonText.text = "Now reach the top";
			}
		}
		else{
			if(other.tag == "Ninja"){
				buttonText.text = "\n\nPerfect";
				StartCoroutine(fadeOut());
				StartCoroutine(loader());
			}
		}
		
	}
	IEnumerator fadeOut(){

			yield return new WaitForSeconds(1f);
			fadingOut = true;
	}
	IEnumerator fadeIn(){
		yield return new WaitForSeconds(1f);
		fadingIn = true;
	}
	IEnumerator loader(){
		yield return new WaitForSeconds(2.0f);
		// Saves 2 under "Old", then loads the level two seconds after the trigger, which leaves
		// time for the fade that starts after one second.
		PlayerPrefs.SetInt("Old", 2);
		
		Application.LoadLevel("level");
		
	}
}
