/*
 * Runs a step-by-step tutorial. UI buttons call buttonFunction, which hides the pressed button and
 * starts nextStep, a coroutine that shows the next button one second later. Coroutines only set
 * flags, and Update reads those flags each frame to ease the alpha of the screen object and the
 * touch hint image. After step four the screen fades to opaque, the ninja moves to spawn1, and
 * step five fades the screen back to clear. Escape or Skip shows an interstitial ad and loads
 * "level", while Restart reloads the current scene.
 */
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
	private bool startShowingTouchImage;
	private bool fadingOut;
	private bool fadingIn;
	
	public void ShowInterstitialAds(){
		InterstitialAds.Show();
	}

	void Start () {

		// The hint starts fading in after one second and starts fading out three seconds after
		// that.
		StartCoroutine (showTouchImageLater ());
		screen.SetActive (true);
		// The screen starts active but fully transparent, so the later fade-out can raise its
		// alpha from zero.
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
		
		if (startShowingTouchImage) {
			showTouchImage();
		}
		if (startHidingTouchImage) {
			hideTouchImage();
		}
		if(fadingOut){

			Color temp = screen.renderer.material.color;
			// Lerp only approaches its target, so alpha snaps to 1 past 0.9 to end the fade and
			// fire step five.
			if(temp.a > 0.9f){
				temp.a = 1.0f;
				screen.renderer.material.color = temp;
				fadingOut = false;
				ninja.transform.position = spawn1.transform.position;
				StartCoroutine (nextStep (5));
			}else{
				// This eases alpha toward the target by a share of the remaining gap each frame.
				// At 60 fps the factor is about 0.083, so alpha goes from 0 to about 0.083 in the
				// first frame.
				temp.a = Mathf.Lerp(temp.a ,1.0f, Time.deltaTime * 5.0f);
				screen.renderer.material.color = temp;
			}

		}
		if(fadingIn){
			
			Color temp = screen.renderer.material.color;
			if(temp.a < 0.1f){
				temp.a = 0.0f;
				screen.renderer.material.color = temp;
				fadingIn = false;
			}else{
				temp.a = Mathf.Lerp(temp.a ,0.0f, Time.deltaTime * 5.0f);
				screen.renderer.material.color = temp;
			}	
		}
	}
	IEnumerator showTouchImageLater() {
		yield return new WaitForSeconds(1.0f);
		startShowingTouchImage = true;
		StartCoroutine (hideTouchImageLater ());
	}

	IEnumerator hideTouchImageLater() {
		yield return new WaitForSeconds(3.0f);
		startHidingTouchImage = true;
		// Clearing the show flag stops the two fades from pulling the alpha in opposite
		// directions.
		startShowingTouchImage = false;
	}
	void hideTouchImage(){
		Color temp = touchImage.color;
		// There is no snap to zero here, so this runs every frame for as long as the flag stays
		// set.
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
			// Pressing Simple Run cuts the hint short at once.
			startHidingTouchImage = true;
			startShowingTouchImage = false;
			StartCoroutine( nextStep (2) );
		}
		if (name == "Simple Jump") {
			button2.SetActive(false);
			StartCoroutine( nextStep (3) );
		}
		if (name == "Simple Jump Down") {
			button3.SetActive(false);
			StartCoroutine( nextStep (4) );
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
	/// <summary>
	/// Step four starts the fade-out, and the end of that fade in Update calls step five.
	/// </summary>
	IEnumerator nextStep(int buttonCount) {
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
			fadingOut = true;
		}
		if (buttonCount == 5) {
			fadingIn = true;
		}
	}
}
