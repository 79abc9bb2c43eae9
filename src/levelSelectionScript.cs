/*
 * Runs the level selection screen. On entry it fades the fader from its material alpha to clear.
 * On a button press it destroys the music object, fades to opaque and loads the chosen scene two
 * seconds later. Both fades are stepped in FixedUpdate through the fadeIn and fadeOut flags.
 */
using UnityEngine;
using System.Collections;

public class levelSelectionScript : MonoBehaviour
{
    public GameObject fader;
    public int level;
    private bool fadeIn = true;
    public bool fadeOut = false;

    // Use this for initialization
    void Start()
    {
        level = PlayerPrefs.GetInt("Level", 1);
        fader.SetActive(true);
    }

    void FixedUpdate()
    {
        if (fadeIn == true)
        {
            Color c = fader.renderer.material.color;
            // Lerp moves alpha by deltaTime*1.5 of the remaining gap each step, about 3% at a 0.02
            // s step, so it never reaches 0 by itself. Below 0.1 it snaps to 0 and the fade stops.
            if (c.a < 0.1f)
            {
                c.a = 0;
                fader.renderer.material.color = c;
                fadeIn = false;
            }
            else
            {
                c.a = Mathf.Lerp(c.a, 0f, Time.deltaTime * 1.5f);
                fader.renderer.material.color = c;
            }
        }

        if (fadeOut == true)
        {
            Color c = fader.renderer.material.color;
            if (c.a > 0.9f)
            {
                c.a = 1;
                fader.renderer.material.color = c;
                fadeOut = false;
            }
            else
            {
                c.a = Mathf.Lerp(c.a, 1f, Time.deltaTime * 1.5f);
                fader.renderer.material.color = c;
            }
        }
    }




    public void levelFunction(string name)
    {
        GameObject temp;
        temp = GameObject.Find("MusicManager");
        if (temp)
        {
            Destroy(temp);
        }

        // The fade-out starts for any name, but only the listed names start a scene load.
        fadeOut = true;
        if (name == "1")
        {
            StartCoroutine(LoadLevel("Level1"));
        }
        else if (name == "2")
        {
            StartCoroutine(LoadLevel("Level2"));
        }
        else if (name == "3")
        {
            StartCoroutine(LoadLevel("Level3"));
        }
        else if (name == "4")
        {
            StartCoroutine(LoadLevel("Level4"));
        }
        else if (name == "5")
        {
            StartCoroutine(LoadLevel("Level5"));
        }
        else if (name == "More")
        {
            StartCoroutine(LoadLevel("rate"));
        }
        else if (name == "Tutorial")
        {
            StartCoroutine(LoadLevel("tutorial"));
        }
    }

    IEnumerator LoadLevel(string LevelName)
    {
        // The scene changes two seconds after the press, while the fade-out runs.
        yield return new WaitForSeconds(2);
        Application.LoadLevel(LevelName);
    }
}
