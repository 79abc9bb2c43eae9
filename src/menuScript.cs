/*
 * Controls the main menu. On start it hides the quit box and clears the fader, and Escape raises
 * the quit box. buttons handles play, the store links and the quit confirmation. Play sets
 * fadeout, which Update turns into a gradual fade to opaque, and loads the level scene 1.5 seconds
 * later.
 */
using UnityEngine;
using System.Collections;


public class menuScript : MonoBehaviour
{
    public GameObject quitbox;
    public GameObject menubox;
    public GameObject fader;
    public GameObject music;

    private Animator anim;
    private bool fadeout = false;

    public void ShowInterstitialAds()
    {
        InterstitialAds.Show();
    }
    void Start()
    {
        menubox.animation.Play("menuButtonAnim2");
        quitbox.SetActive(false);
        anim = quitbox.gameObject.GetComponent<Animator>();
        fader.SetActive(false);
        // The fader is made fully transparent here, so the later fade-out in Update starts from 0.
        Color c = fader.renderer.material.color;
        c.a = 0;
        fader.renderer.material.color = c;

        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Main Menu");

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GetKeyDown fires once per press, so holding Escape does not retrigger the animation.
            anim.SetTrigger("triggerer");
            menubox.animation.Play("menuButtonAnim");
            quitbox.SetActive(true);
        }

        if (fadeout == true)
        {
            fader.SetActive(true);
            Color t = fader.renderer.material.color;

            // Alpha moves deltaTime of the remaining gap per frame, about 1.6% at 60 frames per
            // second, and snaps to 1 once it is above 0.9.
            if (t.a > 0.9)
            {
                t.a = 1;
                fader.renderer.material.color = t;
                fadeout = false;
            }
            else
            {
                t.a = Mathf.Lerp(t.a, 1, Time.deltaTime * 1f);
                fader.renderer.material.color = t;
            }
        }

    }

    public void buttons(string name)
    {
        if (name == "Play")
        {
            fadeout = true;
            fader.SetActive(true);
            StartCoroutine(LoadLevel("level"));
            ShowInterstitialAds();
        }
        else if (name == "Rate")
        {
            // Opens the app's store page externally; the menu state is left unchanged.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dratelin.shadow.ninja.warrior.assassin.run.hd");
        }
        else if (name == "More")
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=DRATELIN+Apps+%26+Games");
        }
        else if (name == "No")
        {
            menubox.animation.Play("menuButtonAnim2");
            quitbox.SetActive(false);
            ShowInterstitialAds();
        }
        else if (name == "Yes")
        {
            GameObject temp;
            temp = GameObject.Find("MusicManager");
            if (temp)
            {
                Destroy(temp);
            }
            Application.Quit();
        }
    }
    IEnumerator LoadLevel(string LevelName)
    {
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(LevelName);
    }
}
