using UnityEngine;

public class flagScript : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            GameObject manager = GameObject.FindGameObjectWithTag("Manager");
            manager.GetComponent<inGameMenu>().victory = true;
        }
    }
}
