/*
 * Checks the level-two and level-three scripts against timed frames. Each test opens a freshly
 * built scene, steps time, presses handlers and asserts active objects, the time scale and the
 * scene each button loads after its fade. Level two covers welcome, instructions, continue and
 * pause. Level three adds the first continue, the 100 s timer, pausing by tap and game over. A
 * theory runs the zoom overlay checks on both levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void LevelTwoWelcomesInstructsStartsPausesAndLoadsAfterTheFade()
    {
        LevelTwoMenuLoader menu = Open<LevelTwoMenuLoader>(2);
        // 2.9 s and 3.3 s bracket the switch from the welcome screen to the instructions at about
        // 3 s.
        Program.Play(2.9f);
        Assert.True(menu.WelcomeMenu.activeInHierarchy);
        Assert.False(menu.instructionsMenu.activeInHierarchy);
        Program.Play(0.4f);
        Assert.False(menu.WelcomeMenu.activeInHierarchy);
        Assert.True(menu.instructionsMenu.activeInHierarchy);
        menu.ContinueClick();
        // Only images on active objects are found, so this checks the controls that are showing.
        Assert.All(menu.customControls.GetComponentsInChildren<Image>(), image => Assert.True(image.enabled));
        Assert.True(menu.player.activeInHierarchy && menu.ShiftButton.activeInHierarchy && menu.textItems.activeInHierarchy && menu.pausedUI.activeInHierarchy);
        Assert.False(menu.camera2.activeInHierarchy || menu.instructionsMenu.activeInHierarchy);
        menu.OnClickPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(menu.player.activeInHierarchy);
        Assert.True(menu.camera2.activeInHierarchy);
        menu.OnClickPause();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(menu.player.activeInHierarchy);
        Assert.False(menu.camera2.activeInHierarchy);
        // Each Open reloads, so every button is pressed on a fresh level; LoadsAfterFade also
        // checks that nothing loads in the first 0.9 s.
        Assert.Equal(2, LoadsAfterFade(menu.TwoRetryClick));
        Assert.Equal(3, LoadsAfterFade(Open<LevelTwoMenuLoader>(2).WinPanelContinue));
        Assert.Equal(0, LoadsAfterFade(Open<LevelTwoMenuLoader>(2).Level2WinPanelContinue));
        Assert.Equal(0, LoadsAfterFade(Open<LevelTwoMenuLoader>(2).LoadMainMenu));
    }

    [Fact]
    public void LevelThreeFirstContinueDestroysThePanelShowsPauseAndStartsTheTimer()
    {
        LevelThreeMenuLoader menu = Open<LevelThreeMenuLoader>(3);
        Program.Play(3.3f);
        Assert.True(menu.instructionsMenu.activeInHierarchy);
        menu.ContinueClick();
        // The implicit bool is false once the panel is destroyed, not merely hidden.
        Assert.False(menu.ContinuePanel);
        Assert.True(menu.pausedUI.activeInHierarchy);
        Assert.True(Timer.timerstart);
        // With pausedUI hidden by hand, a second continue must leave it off.
        menu.pausedUI.SetActive(false);
        menu.ContinueClick();
        Assert.False(menu.pausedUI.activeInHierarchy);
        Assert.Equal(3, LoadsAfterFade(menu.ContinueNextLevel));
        Assert.Equal(4, LoadsAfterFade(Open<LevelThreeMenuLoader>(3).WinPanelContinue));
        Assert.Equal(0, LoadsAfterFade(Open<LevelThreeMenuLoader>(3).LoadMainMenu));
    }

    [Fact]
    public void TimerFallsOnlyWhileUnpausedAndEndsInGameOverThatAReloadClears()
    {
        LevelThreeMenuLoader menu = Open<LevelThreeMenuLoader>(3);
        Slider slider = menu.GetComponent<Timer>().slider;
        Program.Play(1f);
        Assert.False(slider.gameObject.activeInHierarchy);
        menu.ContinueClick();
        Program.Play(10f);
        Assert.True(slider.gameObject.activeInHierarchy);
        // Losing 0.1 in 10 s means 0.01 per second, so the full slider lasts 100 s of unpaused
        // play.
        Assert.Equal(0.9f, slider.value, 3);
        menu.OnClickPause();
        // Paused frames have zero deltaTime, so the slider holds at 0.9 and stays hidden.
        Program.Play(5f);
        Assert.False(slider.gameObject.activeInHierarchy);
        Assert.Equal(0.9f, slider.value, 3);
        menu.OnClickPause();
        // 10 + 89.8 = 99.8 s unpaused, just short of 100; 0.4 s more makes 100.2 s and game over.
        Program.Play(89.8f);
        Assert.False(LevelThreeMenuLoader.isGameOver);
        Program.Play(0.4f);
        Assert.True(LevelThreeMenuLoader.isGameOver);
        Assert.True(menu.GameOverPanel.activeInHierarchy);
        Assert.False(slider.gameObject.activeInHierarchy);
        // isGameOver is static and outlives the scene, so one frame of the new scene must reset
        // it.
        menu = Open<LevelThreeMenuLoader>(3);
        Program.Play(0.1f);
        Assert.False(LevelThreeMenuLoader.isGameOver);
        Assert.False(menu.GameOverPanel.activeInHierarchy);
    }

    [Fact]
    public void TapHeldOverTwoFramesTogglesPauseOnce()
    {
        LevelThreeMenuLoader menu = Open<LevelThreeMenuLoader>(3);
        Program.Play(3.3f);
        menu.ContinueClick();
        Program.Tap();
        Assert.True(menu.paused);
        Assert.Equal(0f, Time.timeScale);
        // A frame with the button up is needed between taps: Tap ends holding it, and a press
        // counts only after a frame without it.
        Program.Play(0.1f);
        Program.Tap();
        Assert.False(menu.paused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void ZoomOverlayFollowsTheGunAndGoesOffOnPauseAndSlowMotion(int scene)
    {
        // GetComponent<MonoBehaviour> returns the Loader's first script, which is the level script
        // in both scenes because Timer is added after it; dynamic then reaches its fields and
        // handlers.
        dynamic menu = Open<MonoBehaviour>(scene);
        GameObject overlay = menu.zoomController;
        Gun gun = ((GameObject)menu.player).GetComponentInChildren<Gun>();
        Program.Play(3.3f);
        menu.ContinueClick();
        gun.Zooming = true;
        Program.Play(0.1f);
        Assert.True(overlay.activeInHierarchy);
        menu.OnClickPause();
        Program.Play(0.1f);
        Assert.False(overlay.activeInHierarchy);
        // The log holds Console output, where the frame loop writes any exception a script throws.
        Assert.DoesNotContain("NullReferenceException", log.ToString());
        gun.Zooming = false;
        // Resuming while neither the gun zooms nor zoomView is set leaves the overlay off.
        menu.OnClickPause();
        Assert.False(overlay.activeInHierarchy);
        menu.OnClickPause();
        Joystick.zoomView = true;
        // With zoomView set, resuming alone brings the overlay back.
        menu.OnClickPause();
        Assert.True(overlay.activeInHierarchy);
        gun.Zooming = true;
        AS_ActionCamera.SlowMotionCamera = true;
        Program.Play(0.1f);
        Assert.False(overlay.activeInHierarchy);
    }
}
