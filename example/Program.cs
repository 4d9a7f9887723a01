/*
 * Drives the game's menu and level scripts through one session. It points scene building at the
 * scene builder, loads the main menu, then steps time in 0.1 s frames and calls the scripts'
 * button handlers as a player would: level select, level two, level three and back to the menu.
 * After each stage it prints the loaded scene, the time scale and which of the given objects are
 * active. Each load ends every object of the scene before it, so each stage fetches its script
 * from the newly built "Loader".
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds each scene that a script loads, steps frames and presses the
/// buttons a player presses, printing the scripts' Debug.Log lines and the state after each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Saved before the menu is built. The level-select test expects any saved LevelN key to
        // unlock that level beside level 1, so levels 1 and 2 print as unlocked below.
        PlayerPrefs.SetInt("Level2", 1);
        Engine.BuildScene = Scenes.Build;
        // Must follow the BuildScene assignment, since LoadScene builds nothing while BuildScene
        // is null.
        SceneManager.LoadScene(0);
        Sceneloader main = GameObject.Find("Loader").GetComponent<Sceneloader>();
        Play(0.5f);
        Show("0.5 s on the loading screen", main.LoadingPanel, main.MenuUI);
        // This brings the total to 16.5 s. The menu test sees the loading panel give way to the
        // menu between 15.9 s and 16.3 s.
        Play(16f);
        Show("15 s and the fade", main.LoadingPanel, main.MenuUI);
        main.LevelSelect();
        Play(0.1f);
        Show("level select", main.MenuUI, main.levelSelectUI, main.backButton);
        // Find returns only active objects, so these lines need the level-select panel showing;
        // with it off, every Find gives null and the lambda throws.
        Console.WriteLine("  unlocked: " + string.Join(", ", Enumerable.Range(1, 15).Where(i => GameObject.Find("Level" + i).GetComponent<Button>().interactable)));
        Console.WriteLine("  grey labels: " + string.Join(", ", Enumerable.Range(1, 15).Where(i => GameObject.Find("Level" + i).GetComponentInChildren<Text>().color.Equals(Color.gray))));
        main.backButtonClick();
        Show("back", main.MenuUI, main.levelSelectUI, main.backButton);
        main.RateUs();
        main.MoreApps();
        // The menu test sees the new scene loaded between 0.9 s and 1.2 s after the click, so 1.5
        // s covers the fade, and the last frames already run level two.
        main.LoadLevels(2);
        Play(1.5f);
        Show("level 2 chosen and the fade");

        // The load ended the menu's objects, so main now refers to dead objects; this Loader
        // carries level two's script.
        LevelTwoMenuLoader two = GameObject.Find("Loader").GetComponent<LevelTwoMenuLoader>();
        Play(3f);
        Show("3 s in level two", two.WelcomeMenu, two.instructionsMenu);
        two.ContinueClick();
        Play(0.1f);
        Show("continue", two.instructionsMenu, two.player, two.camera2, two.ShiftButton, two.textItems, two.pausedUI);
        Zoom(two.player, two.zoomController);
        two.OnClickPause();
        Play(0.1f);
        Show("pause", two.player, two.camera2, two.zoomController);
        // Joystick.zoomView is still set from Zoom, and the zoom test expects a resume with it set
        // to turn the overlay on again.
        two.OnClickPause();
        Play(0.1f);
        Show("resume", two.player, two.camera2, two.zoomController);
        // The level-two test expects this to load scene 3 after its fade.
        two.WinPanelContinue();
        Play(1.5f);
        Show("win, continue and the fade");

        LevelThreeMenuLoader three = GameObject.Find("Loader").GetComponent<LevelThreeMenuLoader>();
        // The timer sits on the same Loader object as the level script.
        Slider slider = three.GetComponent<Timer>().slider;
        Play(3f);
        three.ContinueClick();
        // The timer test finds the slider losing 0.1 per 10 s of unpaused play, so this prints
        // 0.90.
        Play(10f);
        Show("continue and 10 s of play, slider at " + slider.value.ToString("0.00"), three.ContinuePanel, three.pausedUI, slider.gameObject);
        Tap();
        // This frame, with the button up, lets the next Tap register: a press counts only after a
        // frame without it, and Tap ends holding it.
        Play(0.5f);
        Show("a tap held two frames and 0.5 s, slider at " + slider.value.ToString("0.00"), three.player, slider.gameObject);
        Tap();
        Play(0.1f);
        Show("another tap", three.player, slider.gameObject);
        // The 10 s before the pause, the unpaused frames of the second tap and the 0.1 s step,
        // plus these 90 s, pass 100 s, after which the timer test expects game over.
        Play(90f);
        Show("100 s of play, game over " + LevelThreeMenuLoader.isGameOver, slider.gameObject, three.GameOverPanel);
        // Loads scene 0 after the fade, as the level-three test expects.
        three.LoadMainMenu();
        Play(1.5f);
        Show("main menu and the fade");
    }

    // The zoom button sets both the gun's zoom and the joystick's zoomView.
    static void Zoom(GameObject player, GameObject zoomController)
    {
        player.GetComponentInChildren<Gun>().Zooming = true;
        Joystick.zoomView = true;
        Play(0.1f);
        Show("zoom", zoomController);
        // The zoom test expects slow motion to hide the overlay even while the gun zooms.
        AS_ActionCamera.SlowMotionCamera = true;
        Play(0.1f);
        Show("action camera's slow motion", zoomController);
        // These flags are static and outlive the scene, so slow motion is switched off again
        // before level three.
        AS_ActionCamera.SlowMotionCamera = false;
        Play(0.1f);
        Show("slow motion over", zoomController);
    }

    public static void Tap()
    {
        // Held over two frames: only the first sees the button go down, so a Tap makes one press.
        Engine.mouseHeld = true;
        Play(0.2f);
        Engine.mouseHeld = false;
    }

    public static void Play(float seconds)
    {
        // Runs whole 0.1 s frames. The 0.001 margin absorbs float drift in the running sum, and a
        // remainder rounds up: Play(0.5) runs five frames, Play(0.15) two.
        for (float played = 0f; played < seconds - 0.001f; played += 0.1f)
        {
            // Step scales this by Time.timeScale, so a paused frame still runs Update but lets no
            // time or coroutine wait pass.
            Engine.Step(0.1f);
        }
    }

    static void Show(string step, params GameObject[] objects)
    {
        // activeInHierarchy counts parents, so a child of an inactive panel prints off even if it
        // is set active itself.
        Console.WriteLine("> after " + step + ": scene " + Application.loadedLevel + ", timeScale " + Time.timeScale
            + string.Concat(objects.Select(o => ", " + o.name + (o && o.activeInHierarchy ? " on" : " off"))));
    }
}
