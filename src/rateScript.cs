/*
 * Shows the first rating panel one second after the scene starts, and logs the screen with Google
 * Analytics when an instance exists. starter hides both containers, then shows and animates one:
 * container1 when i is 1, container2 for any other value. buttons, called with a label, opens the
 * store page on "Rate", switches to the second panel after "Rate" or "No", and loads the menu on
 * "Back"; other labels do nothing.
 */
using UnityEngine;
using System.Collections;

public class rateScript : MonoBehaviour {

	public GameObject container1;
	public GameObject container2;
	// Use this for initialization
	void Start () {
		StartCoroutine(starter(1));
		
		if (GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Rate US Level");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator starter(int i){
		yield return new WaitForSeconds(1f);
		container1.SetActive(false);
		container2.SetActive(false);
		if(i==1){
			container1.SetActive(true);
			container1.animation.Play("pauseAnim");
		}
		else{
			container2.SetActive(true);
			container2.animation.Play("pauseAnim");
		}
	}
	
	public void buttons(string input){
		if(input=="Rate"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dratelin.shadow.ninja.warrior.assassin.run.hd");
			StartCoroutine(starter(2));
		}
		else if(input=="No"){
			ShowInterstitialAds();
			StartCoroutine(starter(2));
		}
		else if(input=="Back"){
			ShowInterstitialAds();
			Application.LoadLevel("menu");
		}
	}
	
	
	
	public void ShowInterstitialAds(){
		InterstitialAds.Show();
	}
}
