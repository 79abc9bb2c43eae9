/*
 * Plays the intro. Start launches six subtitle coroutines at once that wait 0, 3, 6, 9, 12 and 15
 * seconds, so each line replaces the one before it three seconds later, and a seventh coroutine
 * loads the menu at 18 seconds. Holding the mouse button skips straight to the menu, and every
 * physics step moves this object 0.05 units along z.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class sceneOne : MonoBehaviour {
	public Text thing;
	string[] msg;
	
	public GameObject xiao1;
	public GameObject xiao2;
	
	void Start () {
		msg = new string[6];
		msg[0] = "i am a proud son of a powerful warrior clan...";
		msg[1] = "we have defended our nation for a thousand years...";
		msg[2] = "but alas an enemy rose.";
		msg[3] = "born from the darkness itself...";
		msg[4] = "it consumed us from within, and cast me out...";
		msg[5] = "now i must fight the demon, and reclaim my home.";

		StartCoroutine(subtitles(0,0));
		StartCoroutine(subtitles(1,3));
		StartCoroutine(subtitles(2,6));
		StartCoroutine(subtitles(3,9));
		StartCoroutine(subtitles(4,12));
		StartCoroutine(subtitles(5,15));
		StartCoroutine(loader(18));
	}
	
	void FixedUpdate () {
		if(Input.GetMouseButton(0)){
			Application.LoadLevel("menu");
		}
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.05f);
	}
	
	/// <summary>
	/// i indexes msg, so only 0 to 5 are valid.
	/// </summary>
	IEnumerator subtitles(int i, float sec){
		yield return new WaitForSeconds(sec);
		thing.text = msg[i];
	}
	IEnumerator loader(float sec){
		yield return new WaitForSeconds(sec);
		Application.LoadLevel("menu");
	}
}
