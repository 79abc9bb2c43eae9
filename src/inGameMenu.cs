/*
 * Manages one scene's menus and its win, loss and score reactions through public flags that other
 * scripts set. In the scene named level, it decides whether to offer the tutorial and returns to
 * the menu on Escape. In other scenes, Update consumes the score, death and victory flags, showing
 * ads and animated boxes. buttonFucntion maps UI button names to panel changes and scene loads,
 * and ShowInterstitialAds forwards to InterstitialAds.Show.
 */
using UnityEngine;
using System.Collections;

public class inGameMenu : MonoBehaviour
{
    public GameObject pauseBox;
    public GameObject quitBox;
    public GameObject tutorialBox;
    public GameObject victoryBox;
    public GameObject deathBox;
    public GameObject bomberJack;
    public GameObject ninja;

    public bool victory;
    public bool score;
    private int nUser;
    public bool death;
    public int enemyCounter = 5;
    private bool ninjaAlive = true;
    private bool firstVictory = true;
    public void ShowInterstitialAds()
    {
        InterstitialAds.Show();
    }
    void Start()
    {
        if (Application.loadedLevelName == "level")
        {
            // The PlayerPrefs key Old defaults to 1 when missing, so the tutorial is offered after
            // one second unless another value was stored. This script never writes the key.
            nUser = PlayerPrefs.GetInt("Old", 1);
            if (nUser != 1)
            {
                tutorialBox.SetActive(false);
            }
            else
            {
                StartCoroutine(ShowTutorial());
            }
            if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Level Selection");

        }

        else if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen(Application.loadedLevelName + " Level");

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.loadedLevelName != "level")
        {
            if (score == true && enemyCounter > 0)
            {
                // Each score flag marks the object named after the current counter. With the
                // default 5, objects named 5, 4, 3, 2 and 1 are finished in that order, at most
                // one per frame. Once the counter reaches 0, a set flag stays set but is ignored.
                GameObject.Find(""+enemyCounter).GetComponent<vanishingScript>().finisher = true;
                enemyCounter--;
                score = false;
            }

            if (death == true)
            {
                ShowInterstitialAds();
                StartCoroutine(theEnd());
                // Clearing ninjaAlive blocks the Pause and Exit buttons for the rest of the scene.
                ninjaAlive = false;
                death = false;
            }
            // firstVictory limits the victory box and ad to a single showing, even though the
            // victory flag stays set.
            if (victory == true && firstVictory == true)
            {
                ShowInterstitialAds();
                victoryBox.SetActive(true);
                victoryBox.animation.Play("pauseAnim");
                firstVictory = false;
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                GameObject temp;
                temp = GameObject.Find("MusicManager");
                if (temp)
                {
                    Destroy(temp);
                }
                Application.LoadLevel("menu");
            }
        }
    }

    IEnumerator theEnd()
    {
        yield return new WaitForSeconds(1f);
        deathBox.SetActive(true);
        deathBox.animation.Play("pauseAnim");
    }

    public void buttonFucntion(string name)
    {
        if (name == "Pause")
        {
            if (ninjaAlive == true)
            {
                ShowInterstitialAds();
                pauseBox.SetActive(true);
                quitBox.SetActive(false);
                pauseBox.animation.Play("pauseAnim");
            }
        }
        else if (name == "Resume")
        {
            pauseBox.SetActive(false);
        }
        else if (name == "Replay")
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (name == "level")
        {
            ShowInterstitialAds();
            Application.LoadLevel("level");
        }
        // The chains are separate if statements, but each name matches at most one branch, so only
        // one action runs per call.
        if (name == "Exit")
        {
            if (ninjaAlive == true)
            {
                pauseBox.SetActive(false);
                quitBox.SetActive(true);
                quitBox.animation.Play("pauseAnim");
            }
        }
        else if (name == "Yes")
        {
            ShowInterstitialAds();
            GameObject temp;
            temp = GameObject.Find("MusicManager");
            if (temp)
            {
                Destroy(temp);
            }

            Application.LoadLevel("menu");
        }
        else if (name == "No")
        {

            pauseBox.SetActive(false);
            quitBox.SetActive(false);
        }
        if (name == "Tutorial Yes")
        {
            Application.LoadLevel("tutorial");
        }
        else if (name == "Tutorial No")
        {
            ShowInterstitialAds();
            tutorialBox.SetActive(false);
        }
        if (name == "Bomber")
        {
            ShowInterstitialAds();
            bomberJack.SetActive(true);
            bomberJack.animation.Play("pauseAnim");
        }

        if (name == "Close")
        {
            bomberJack.SetActive(false);
        }
        if (name == "Next")
        {
            // Next loads the following scene by build index.
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    IEnumerator ShowTutorial()
    {
        yield return new WaitForSeconds(1f);
        tutorialBox.SetActive(true);
        tutorialBox.animation.Play();
    }
}
