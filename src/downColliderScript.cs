/*
 * Runs checkpoint triggers that react only to objects tagged Ninja and pick their behaviour from
 * the checkpoint object's own name. Most names set the shared message text and deactivate the
 * checkpoint so it fires once. down4 instead starts nextLevel, which teleports the ninja to spawn
 * after 1.5 seconds, and down9 activates spawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class downColliderScript : MonoBehaviour
{
    public Text msg;
    public GameObject ninja;
    public GameObject spawn;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Names are compared exactly, so an object with any other name ignores every trigger.
        if (name == "down1")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "Keep Going...";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down2")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "Take it easy...";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down3")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "that is the way...";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down4")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "perfection.";
                // down4 stays active, so each new entry by the ninja starts another nextLevel
                // coroutine.
                StartCoroutine(nextLevel());
            }
        }
        else if (name == "down5")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down6")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down7")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down")
        {
            if (other.tag == "Ninja")
            {
                msg.text = "";
                gameObject.SetActive(false);
            }
        }
        else if (name == "down0")
        {
            if (other.tag == "Ninja")
            {
                // down0 leaves the message text unchanged.
                gameObject.SetActive(false);
            }
        }
        else if (name == "down9")
        {
            if (other.tag == "Ninja")
            {
                spawn.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }

    IEnumerator nextLevel()
    {
        yield return new WaitForSeconds(1.5f);
        // The spawn's position is read when the wait ends, not when the trigger fired.
        ninja.transform.position = spawn.transform.position;
    }
}
