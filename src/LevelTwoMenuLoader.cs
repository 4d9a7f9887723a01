/*
 * Runs this level's menus the same way as the level-three loader, with three differences. Start
 * also hides the pause, game-over, shift and text UI. ContinueClick hides the instructions, shows
 * the pause UI and leaves the timer alone. Update does no game-over check. Retry reloads a fixed
 * index, and there are two win handlers: one goes to the next scene and one goes back to index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelTwoMenuLoader : MonoBehaviour {

    public GameObject ContinuePanel;
    public GameObject player;
    public GameObject pausedUI;
    public GameObject ResumeMenuUI;
    public GameObject instructionsMenu;
    public GameObject GameOverPanel;
    public GameObject ShiftButton;
	public GameObject textItems;
	public GameObject WelcomeMenu;
	private float fadeTime;
	public GameObject camera2;
    public bool paused;
	public GameObject AdsController;
    public GameObject customControls;
    public GameObject zoomController;

    /// <summary>
    /// Filled in Start; OnClickPause and ContinueClick toggle these images' enabled flags.
    /// </summary>
    private Image[] controls;

    private void Start()
    {
        Joystick.zoomView = false;
        Debug.Log("Currently the gameObject is On" + Application.loadedLevel);
        // These stay hidden until ContinueClick shows them; no method here ever shows
        // GameOverPanel again.
        pausedUI.SetActive(false);
        GameOverPanel.SetActive(false);
        ShiftButton.SetActive(false);
        textItems.SetActive(false);
        // Children that are inactive now are not included, so their images are never toggled.
        controls = customControls.GetComponentsInChildren<Image>();
        foreach (Image control in controls)
        {
            control.enabled = false;
        }
		camera2.SetActive(false);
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
            // Only reached while the player is active, so zoom stays off during pause even though
            // Update keeps running.
            zoomController.SetActive(true);
        }
    }

    public void LoadMainMenu()
    {
        StartCoroutine(levelChange(0));
    }

    public void TwoRetryClick()
    {
        // Reloads the fixed build index 2, not the current scene's index.
        StartCoroutine(levelChange(2));
    }

    public void WinPanelContinue()
    {
        // Loads the current build index plus one, while Level2WinPanelContinue goes back to index
        // 0.
        StartCoroutine(levelChange(Application.loadedLevel + 1));
    }

    public void OnClickPause()
    {
        Debug.Log("Entered Paused!");
        if (paused == false)
        {
            // At 0 the fade wait in levelChange does not finish, so a scene change started while
            // paused waits for resume.
            Time.timeScale = 0;
            zoomController.SetActive(false);
            textItems.SetActive(false);
            ShiftButton.SetActive(false);
            foreach (Image control in controls)
            {
                control.enabled = false;
            }
			player.SetActive(false);
			camera2.SetActive(true);
			paused = true;

        }
		else if (paused==true)
		{
			player.SetActive(true);
            foreach (Image control in controls)
            {
                control.enabled = true;
            }
			camera2.SetActive(false);
			textItems.SetActive(true);
			
			Time.timeScale = 1;
            ShiftButton.SetActive(true);
            // Zoom is restored only when Joystick.zoomView is set; Start clears it.
            if (Joystick.zoomView)
            {
                zoomController.SetActive(true);
            }
            paused = false;
		}
    }

    public void Level2WinPanelContinue()
    {
        StartCoroutine(levelChange(0));
    }

    public void ContinueClick()
    {
        Debug.Log("Player has been set acctivE!");
        player.SetActive(true);
        foreach (Image control in controls)
        {
            control.enabled = true;
        }
		camera2.SetActive(false);
		// Not null-checked here, unlike ContinuePanel in the level-three loader, so
		// instructionsMenu must be assigned.
		instructionsMenu.SetActive(false);
        ShiftButton.SetActive(true);
        textItems.SetActive(true);
        pausedUI.SetActive(true);
    }

    IEnumerator InstructionsMenu()
    {
        yield return new WaitForSeconds(3f);
        // Runs three seconds after Start; instructionsMenu must be assigned.
        instructionsMenu.SetActive(true);
        WelcomeMenu.SetActive(false);
    }

    IEnumerator levelChange(int levelIndex)
    {
         
        // Needs an active object named "Fade"; BeginFade's return value is used as the wait in
        // seconds before loading.
        fadeTime = GameObject.Find("Fade").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel(levelIndex);
    }
}
