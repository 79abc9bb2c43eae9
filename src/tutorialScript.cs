using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tutorialScript : MonoBehaviour {
	public GameObject screen;
	public GameObject ninja;
	public GameObject spawn1;
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	public Image touchImage;
	private bool startHidingTouchImage;
	private bool HidingTouchImage;
	private bool fader1;
	private bool fader2;
	
	public void ShowInterstitialAds(){
		InterstitialAds.Show();
	}

	void Start () {

		StartCoroutine (doStuff ());
		screen.SetActive (true);
		Color temp = screen.renderer.material.color;
		temp.a = 0.0f;
		screen.renderer.material.color = temp;
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("Tutorial");
		}
		
	}
	
	void Update () {
		
		if (Input.GetKey (KeyCode.Escape)) {

			ShowInterstitialAds();
			Application.LoadLevel("level");
		}
		
		if (HidingTouchImage) {
			showTouchImage();
		}
		if (startHidingTouchImage) {
			hideTouchImage();
		}
		if(fader1){

			Color temp = screen.renderer.material.color;
			if(temp.a > 0.9f){
				temp.a = 1.0f;
				screen.renderer.material.color = temp;
				fader1 = false;
				ninja.transform.position = spawn1.transform.position;
				StartCoroutine (doStuff3 (5));
			}else{
				temp.a = Mathf.Lerp(temp.a ,1.0f, Time.deltaTime * 5.0f);
				screen.renderer.material.color = temp;
			}

		}
		if(fader2){
			
			Color temp = screen.renderer.material.color;
			if(temp.a < 0.1f){
				temp.a = 0.0f;
				screen.renderer.material.color = temp;
				fader2 = false;
			}else{
				temp.a = Mathf.Lerp(temp.a ,0.0f, Time.deltaTime * 5.0f);
				screen.renderer.material.color = temp;
			}	
		}
	}
	IEnumerator doStuff() {
		yield return new WaitForSeconds(1.0f);
		HidingTouchImage = true;
		StartCoroutine (doStuff2 ());
	}

	IEnumerator doStuff2() {
		yield return new WaitForSeconds(3.0f);
		startHidingTouchImage = true;
		HidingTouchImage = false;
	}
	void hideTouchImage(){
		Color temp = touchImage.color;
		temp.a = Mathf.Lerp (touchImage.color.a, 0.0f, Time.deltaTime * 1.5f);
		touchImage.color = temp;
	}
	void showTouchImage(){
		Color temp = touchImage.color;
		temp.a = Mathf.Lerp (touchImage.color.a, 1.0f, Time.deltaTime * 1.5f);
		touchImage.color = temp;
	}
	public void buttonFunction(string name){

		if (name == "Simple Run") {
			button1.SetActive(false);
			startHidingTouchImage = true;
			HidingTouchImage = false;
			StartCoroutine( doStuff3 (2) );
		}
		if (name == "Simple Jump") {
			button2.SetActive(false);
			StartCoroutine( doStuff3 (3) );
		}
		if (name == "Simple Jump Down") {
			button3.SetActive(false);
			StartCoroutine( doStuff3 (4) );
		}
		if (name == "Advance") {

		}
		if (name == "Skip") {
			ShowInterstitialAds();
			Application.LoadLevel("level");
		}	
		if (name == "Restart") {
			Application.LoadLevel( Application.loadedLevel );
		}	
	}
	IEnumerator doStuff3(int buttonCount) {
		yield return new WaitForSeconds(1.0f);
		if (buttonCount == 1) {

		}
		if (buttonCount == 2) {
			button2.SetActive(true);
		}
		if (buttonCount == 3) {
			button3.SetActive(true);
		}
		if (buttonCount == 4) {
			button4.SetActive(true);
			fader1 = true;
		}
		if (buttonCount == 5) {
			fader2 = true;
		}
	}
}
