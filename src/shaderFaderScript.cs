/*
 * Blinks the tint alpha of the material between 0 and 1. blinkDue lets Update flip the alpha once,
 * and nextBlink turns it back on after alpha seconds, so the field named alpha is the blink period, not
 * an opacity. Any starting alpha other than 1 flips to 1 first.
 */
using UnityEngine;
using System.Collections;

public class shaderFaderScript : MonoBehaviour {

	public Color color;
	public float alpha = 0.5f;
	

	// Use this for initialization
	void Start () {
		color = gameObject.renderer.material.GetColor("_TintColor");
	}
	
	private bool blinkDue = true;
	
	// Update is called once per frame
	void Update () {
		
		if(blinkDue){
			
			if(color.a==1)
				color.a = 0;
			else
				color.a = 1;
			
			gameObject.renderer.material.SetColor("_TintColor", color);
			blinkDue = false;
			StartCoroutine(nextBlink());	
		}
	}
	IEnumerator nextBlink(){
		yield return new WaitForSeconds(alpha);
		blinkDue = true;
	}
}
