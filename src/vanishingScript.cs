/*
 * Once finisher is set, eases this object's Image alpha toward zero every frame, never snapping.
 */
using UnityEngine;
using UnityEngine.UI;

public class vanishingScript : MonoBehaviour {

	public bool finisher;
	private Image im;

	void Start () {
		im = GetComponent<Image>();
	}
	
	void Update () {
		if (finisher) {
			Color temp = im.color ;
			temp.a = Mathf.Lerp (im.color.a, 0.0f, Time.deltaTime*1.5f) ;
			im.color = temp ;
		}
	}
}
