/*
 * Slides the camera horizontally toward its start position plus offsetCamera at 10 units per
 * second. sliderFunc sets the offset, so value 0.4 with multiplyer 5 gives 2 units.
 */
using UnityEngine;

public class levelCameraScript : MonoBehaviour
{
    public float offsetCamera;
    private Vector3 original;
    public int multiplyer = 5;
    // Use this for initialization
	void Start ()
    {
        original = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(original.x + offsetCamera , original.y, original.z), Time.deltaTime*10f);
	}

    public void sliderFunc(float value)
    {
        offsetCamera = value * multiplyer ;
    }
}
