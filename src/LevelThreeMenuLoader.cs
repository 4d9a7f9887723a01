/*
 * Drives this level's menu flow: Start hides the on-screen control images and the second camera,
 * then after three seconds swaps the welcome panel for the instructions panel. ContinueClick
 * brings back the player, controls and HUD, and sets Timer.timerstart. OnClickPause switches
 * between a frozen state (time scale 0, player off, second camera on) and play. Each frame Update
 * keeps the zoom controller in step with the gun's zoom and the slow-motion camera, and shows the
 * game-over panel once the static flag is set. Every scene change goes through levelChange, which
 * waits for the fade and then loads by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelThreeMenuLoader : MonoBehaviour
{

    public GameObject ContinuePanel;
    public GameObject player;
    public GameObject pausedUI;
    public GameObject ResumeMenuUI;
    public GameObject instructionsMenu;
    public GameObject GameOverPanel;
    public GameObject ShiftButton;
	public GameObject textItems;
	public GameObject WelcomeMenu;
	public GameObject camera2;
    public GameObject AdsController;
    public bool paused;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start resets it so a value left from an
    /// earlier run does not show the game-over panel at once.
    /// </summary>
    public static bool isGameOver;
    private float fadeTime;

    public GameObject customControls;
    public GameObject zoomController;

	
	
    /// <summary>
    /// Filled once in Start; pause and continue turn these Image components on and off rather than
    /// their GameObjects.
    /// </summary>
    private Image[] controls;

    private void Start()
    {
		Debug.Log("Currently the gameObject is On" + Application.loadedLevel);

        Joystick.zoomView = false;
        isGameOver = false;
		Debug.Log ("Start EXECUTED!!");
        // By default this skips children that are inactive at this moment, so their images are
        // never collected or toggled.
        controls = customControls.GetComponentsInChildren<Image>();
        foreach (Image control in controls)
        {
            control.enabled = false;
        }
        camera2.SetActive(false);
        // Started by name, so the string must match the coroutine's method name exactly.
        StartCoroutine("InstructionsMenu");
    }

    public void Update()
    {
        //if action camera slow motion we don't want this set to true because it remains zoomed in
        if (AS_ActionCamera.SlowMotionCamera)
        {
            zoomController.SetActive(false);
        }
		//we want this to be true only when the player has pressed the zoom button.
		if (player.activeInHierarchy && player.GetComponentInChildren<Gun>().Zooming && !AS_ActionCamera.SlowMotionCamera)
		{
			// Update still runs at time scale 0, so the activeInHierarchy check is what stops this
			// from turning zoom back on while the player is disabled during pause.
			zoomController.SetActive(true);
		}
        // Set by Timer when the time runs out.
        if (isGameOver)
        {
            // Nothing in this class clears the flag, so the panel is set active again every frame
            // after game over.
            GameOverPanel.SetActive(true);
        }
    }

    public void LoadMainMenu()
    {
        StartCoroutine(levelChange(0));
    }

    public void ContinueNextLevel()
    {
        // Always loads build index 3, whatever scene is current.
        StartCoroutine(levelChange(3));
    }
    
    //when the player presses the pause button...
    public void OnClickPause()
    {
        Debug.Log("Entered Paused!");
        if (paused == false)
        {
            // Scaled-time waits stop at 0, including the fade wait in levelChange, until time is
            // resumed.
            Time.timeScale = 0;
            textItems.SetActive(false);
            ShiftButton.SetActive(false);
            zoomController.SetActive(false);
            foreach (Image control in controls)
            {
                control.enabled = false;
            }
            player.SetActive(false);
            camera2.SetActive(true);
            paused = true;

        }
        else if (paused == true)
        {
            player.SetActive(true);
            foreach (Image control in controls)
            {
                control.enabled = true;
            }
            camera2.SetActive(false);
            textItems.SetActive(true);

            Time.timeScale = 1;
            // The zoom controller comes back only if Joystick.zoomView is set; Start clears that
            // flag.
            if (Joystick.zoomView)
            {
                zoomController.SetActive(true);
            }
            ShiftButton.SetActive(true);
            paused = false;
        }
    }
    

    public void WinPanelContinue()
    {
        // Next build index; for example, from scene 2 this loads scene 3.
        StartCoroutine(levelChange(Application.loadedLevel + 1));
    }

    public void ContinueClick()
    {
        player.SetActive(true);

        foreach (Image control in controls)
        {
            control.enabled = true;
        }

        camera2.SetActive(false);
        Timer.timerstart = true;
        Debug.Log("Player has been set acctivE!");
        ShiftButton.SetActive(true);
        textItems.SetActive(true);
        // Unity treats a destroyed object as null, so on later clicks this block is skipped and
        // pausedUI is left as it is.
        if (ContinuePanel)
        {
            Destroy(ContinuePanel.gameObject);
            pausedUI.SetActive(true);
        }
    }


    IEnumerator InstructionsMenu()
    {
        yield return new WaitForSeconds(3f);
        WelcomeMenu.SetActive(false);
        if (instructionsMenu)
        {
            instructionsMenu.SetActive(true);
        }

    }

    //fade out when the next level loads
    IEnumerator levelChange(int levelIndex)
    {

        // Needs an active object named "Fade" with a Fading component; the value BeginFade returns
        // is used as the number of seconds to wait before loading.
        fadeTime = GameObject.Find("Fade").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel(levelIndex);
    }
}
