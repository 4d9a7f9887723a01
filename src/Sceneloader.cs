/*
 * Runs the main menu scene: a timed loading panel, a menu with a level-select panel, two store
 * links, and scene loading behind a screen fade. Awake queues a main-menu interstitial half a
 * second in. Start hides the back button and text items and, fifteen seconds later, fades out,
 * swaps the loading panel for the menu and fades back in. LevelSelect unlocks buttons from saved
 * PlayerPrefs keys, Update greys the labels of the buttons still locked, and LoadLevels fades out
 * before loading the chosen build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sceneloader : MonoBehaviour
{
    public GameObject MenuUI;
    public GameObject levelSelectUI;
    public GameObject backButton;
    public GameObject textItems;
    public GameObject level1btn;
    public GameObject level2btn;
    public GameObject level3btn;
    public GameObject level4btn;
    public GameObject level5btn;
    public GameObject level6btn;
    public GameObject level7btn;
    public GameObject level8btn;
    public GameObject level9btn;
    public GameObject level10btn;
    public GameObject level11btn;
    public GameObject level12btn;
    public GameObject level13btn;
    public GameObject level14btn;
    public GameObject level15btn;
    public GameObject lockIcon1;
    public GameObject lockIcon2;
    public GameObject lockIcon3;
    public GameObject lockIcon4;
    public GameObject lockIcon5;
    public GameObject lockIcon6;
    public GameObject lockIcon7;
    public GameObject lockIcon8;
    public GameObject lockIcon9;
    public GameObject lockIcon10;
    public GameObject lockIcon11;
    public GameObject lockIcon12;
    public GameObject lockIcon13;
    public GameObject lockIcon14;
    public GameObject lockIcon15;
    public GameObject LoadingPanel;

    /// <summary>
    /// Holds the duration returned by the last BeginFade call, so the coroutine that started the
    /// fade waits exactly that long before acting; both fade coroutines write it.
    /// </summary>
    private float fadeTime;

    public GameObject AdsController;

    void Start()
    {
        AdsController = GameObject.Find("AdsController");

        Debug.Log("Level is started!!");

        backButton.SetActive(false);
        textItems.SetActive(false);

        // The coroutine is started by its string name, so renaming the LoadingScreen method breaks
        // this call without a compile error.
        StartCoroutine("LoadingScreen");
    }

    /// <summary>
    /// Awake runs before Start, so the ad wait begins before the fifteen-second loading wait.
    /// </summary>
    private void Awake()
    {
        StartCoroutine("waitChartboost");
    }

    public void LoadLevels(int i)
    {
        GetComponent<AudioSource>().Play();

        // The interstitial is requested before the fade starts, so the ad and the fade-out run at
        // the same time.
        AlternateAdCall.CallInterstitialAd("LevelSelection");

        // i is a build index passed to LoadScene.
        StartCoroutine(levelChange(i));
    }

    /// <summary>
    /// Level 1 is always unlocked; each later level unlocks only when its "LevelN" key exists in
    /// PlayerPrefs. Only the key's presence is checked, not its stored value. Buttons whose key is
    /// missing keep the interactable state they already have.
    /// </summary>
    public void LevelSelect()
    {
        GetComponent<AudioSource>().Play();

        MenuUI.SetActive(false);
        backButton.SetActive(true);
        levelSelectUI.SetActive(true);

        level1btn.GetComponent<Button>().interactable = true;
        lockIcon1.SetActive(false);

        if (PlayerPrefs.HasKey("Level2"))
        {
            level2btn.GetComponent<Button>().interactable = true;
            lockIcon2.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level3"))
        {
            level3btn.GetComponent<Button>().interactable = true;
            lockIcon3.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level4"))
        {
            level4btn.GetComponent<Button>().interactable = true;
            lockIcon4.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level5"))
        {
            level5btn.GetComponent<Button>().interactable = true;
            lockIcon5.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level6"))
        {
            level6btn.GetComponent<Button>().interactable = true;
            lockIcon6.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level7"))
        {
            level7btn.GetComponent<Button>().interactable = true;
            lockIcon7.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level8"))
        {
            level8btn.GetComponent<Button>().interactable = true;
            lockIcon8.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level9"))
        {
            level9btn.GetComponent<Button>().interactable = true;
            lockIcon9.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level10"))
        {
            level10btn.GetComponent<Button>().interactable = true;
            lockIcon10.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level11"))
        {
            level11btn.GetComponent<Button>().interactable = true;
            lockIcon11.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level12"))
        {
            level12btn.GetComponent<Button>().interactable = true;
            lockIcon12.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level13"))
        {
            level13btn.GetComponent<Button>().interactable = true;
            lockIcon13.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level14"))
        {
            level14btn.GetComponent<Button>().interactable = true;
            lockIcon14.SetActive(false);
        }

        if (PlayerPrefs.HasKey("Level15"))
        {
            level15btn.GetComponent<Button>().interactable = true;
            lockIcon15.SetActive(false);
        }
    }

    public void backButtonClick()
    {
        GetComponent<AudioSource>().Play();

        MenuUI.SetActive(true);
        backButton.SetActive(false);
        levelSelectUI.SetActive(false);
    }

    /// <summary>
    /// Fades to opaque, waits for the fade's own reported length, then loads the scene, so the cut
    /// happens behind a covered screen.
    /// </summary>
    private IEnumerator levelChange(int levelIndex)
    {
        // Looks up the object named "Fade" on every call; if it is missing or inactive, Find
        // returns null and the level never loads.
        fadeTime = GameObject.Find("Fade").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        SceneManager.LoadScene(levelIndex);
    }

    //Grayscale Text
    public void Update()
    {
        if(levelSelectUI.activeInHierarchy)
        {
            // Level1 to Level15 are recoloured. Each must be active and named exactly, or Find
            // returns null and this throws every frame.
            for (int i = 1; i <= 15; i++)
            {
                if(!GameObject.Find("Level" + i).GetComponent<Button>().interactable)
                {
                    GameObject.Find("Level" + i).GetComponentInChildren<Text>().color = Color.gray;
                }
            }
        }
    }

    public void RateUs()
    {
        GetComponent<AudioSource>().Play();

        Application.OpenURL("market://details?id=com.example.sniper.game");
    }

    public void MoreApps()
    {
        GetComponent<AudioSource>().Play();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    /// <summary>
    /// The fixed fifteen-second wait ends the loading screen, whatever else has finished loading by
    /// then.
    /// </summary>
    IEnumerator LoadingScreen()
    {
        yield return new WaitForSeconds(15f);

        StartCoroutine("LoadingScreenShow");

    }

    /// <summary>
    /// The UI is swapped only after the fade-out has finished, so the panel change is hidden, and
    /// the screen then fades back in with BeginFade(-1).
    /// </summary>
    IEnumerator LoadingScreenShow()
    {
        fadeTime = GameObject.Find("Fade").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        MenuUI.SetActive(true);
        levelSelectUI.SetActive(false);
        // The loading panel is hidden here and nowhere else in this class.
        LoadingPanel.SetActive(false);

        fadeTime = GameObject.Find("Fade").GetComponent<Fading>().BeginFade(-1);
    }

    /// <summary>
    /// Runs on a half-second delay after Awake, then shows the interstitial tagged "MainMenu" once
    /// per scene load.
    /// </summary>
    IEnumerator waitChartboost()
    {
        yield return new WaitForSeconds(0.5f);

        AlternateAdCall.CallInterstitialAd("MainMenu");
    }
}
