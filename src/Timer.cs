/*
 * Runs a countdown bar for a level: while the static timerstart flag is set and the
 * LevelThreeMenuLoader on the same object is not paused, the slider shows and drains. After about
 * 100 seconds of unpaused time, it sets LevelThreeMenuLoader.isGameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    public Slider slider;
    /// <summary>
    /// Static, so every Timer shares it. Start resets it to false, so some other code has to set it
    /// to true after Start.
    /// </summary>
    public static bool timerstart;


    GameObject levelThreeGO;
    /// <summary>
    /// Counts seconds of unpaused time. Starting at 100 with deltaTime taken away each frame, it
    /// reaches zero after about 100 seconds.
    /// </summary>
    float sliderTime = 100.0f;

    // Use this for initialization
    void Awake() {

        // This object must also carry LevelThreeMenuLoader.
        levelThreeGO = this.gameObject;

    }

    void Start()
    {
        timerstart = false;

        if (slider)
        {
            slider.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update ()
    {

        if (timerstart)
        {
            if (slider)
            {
                if (!levelThreeGO.GetComponent<LevelThreeMenuLoader>().paused)
                {
                    slider.gameObject.SetActive(true);
                }
                else
                {
                    slider.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (slider)
            {
                slider.gameObject.SetActive(false);
            }
        }

        if (timerstart)
        {
            if (slider)
            {
                if (!levelThreeGO.GetComponent<LevelThreeMenuLoader>().paused)
                {
                    slider.gameObject.SetActive(true);

                    sliderTime -= Time.deltaTime;
                    // Drains 0.01 per second, so over the 100-second run the slider's value drops
                    // by 1.0 in total.
                    slider.value -= 0.01f * Time.deltaTime;

                    // Only sets the game-over flag; sliderTime keeps falling, so this branch runs
                    // again on every later unpaused frame.
                    if (sliderTime <= 0)
                    {
                        slider.gameObject.SetActive(false);

                        LevelThreeMenuLoader.isGameOver = true;
                    }
                }
            }
        }
    }
}
