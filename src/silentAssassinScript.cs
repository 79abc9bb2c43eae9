/*
 * A hiding spot. The ninja entering this trigger marks him hidden and shows the arrow;
 * his leaving it clears both. samuraiJackScript reads isHidden to decide whether a guard charges.
 */
using UnityEngine;

public class silentAssassinScript : MonoBehaviour {

	public GameObject arrow;
	public GameObject ninja;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Ninja"){
			ninja.GetComponent<playerScript>().isHidden = true;
			arrow.SetActive(true);
		}
	}
	
	void OnTriggerExit2D(Collider2D other) 
	{
		if(other.tag == "Ninja"){
			ninja.GetComponent<playerScript>().isHidden = false;
			arrow.SetActive(false);
		}
	}
}
