/*
 * Checks the main menu script from a freshly built scene 0. It covers the loading screen's timing
 * and fade, level unlocking from saved keys and the back button. It also covers the buttons that
 * play a click, ask for an interstitial, load a level or open an address.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void LoadingScreenGivesWayToTheMenuAfterFifteenSecondsAndTheFade()
    {
        Sceneloader menu = Open<Sceneloader>(0);
        Image fade = GameObject.Find("Fade").GetComponent<Image>();
        Program.Play(0.4f);
        // The interstitial request is logged between 0.4 s and 0.8 s.
        Assert.DoesNotContain("MainMenu", log.ToString());
        Program.Play(0.4f);
        Assert.Contains("Interstitial asked for: MainMenu", log.ToString());
        Program.Play(15.1f);
        Assert.True(menu.LoadingPanel.activeInHierarchy);
        Assert.False(menu.MenuUI.activeInHierarchy);
        // At 0.1 alpha per frame, above 0.7 means the fade to black has run most of its 1 s before
        // the panels switch.
        Assert.True(fade.color.a > 0.7f);
        Program.Play(0.4f);
        Assert.False(menu.LoadingPanel.activeInHierarchy);
        Assert.True(menu.MenuUI.activeInHierarchy);
        Program.Play(1f);
        // Ten frames of -0.1, clamped at 0, bring any alpha back to 0.
        Assert.Equal(0f, fade.color.a);
    }

    [Fact]
    public void LevelSelectUnlocksTheSavedLevelsGreysTheLockedLabelsAndBackReturns()
    {
        // Saved with 0, yet level 5 is expected to unlock: only the key's presence counts, as
        // HasKey is the only read PlayerPrefs offers.
        PlayerPrefs.SetInt("Level5", 0);
        Sceneloader menu = Open<Sceneloader>(0);
        menu.LevelSelect();
        Program.Play(0.1f);
        for (int i = 1; i <= 15; i++)
        {
            bool open = i == 1 || i == 5;
            Assert.Equal(open, GameObject.Find("Level" + i).GetComponent<Button>().interactable);
            // Find returns null for a hidden or destroyed object, so either passes for an open
            // level.
            Assert.Equal(open, GameObject.Find("LockIcon" + i) == null);
            Color label = GameObject.Find("Level" + i).GetComponentInChildren<Text>().color;
            Assert.Equal(open ? new Color(1f, 1f, 1f, 1f) : Color.gray, label);
        }
        menu.backButtonClick();
        Assert.True(menu.MenuUI.activeInHierarchy);
        Assert.False(menu.levelSelectUI.activeInHierarchy);
        Assert.False(menu.backButton.activeInHierarchy);
    }

    [Fact]
    public void LoadLevelsPlaysTheClickAsksForTheInterstitialAndLoadsAfterTheFade()
    {
        Sceneloader menu = Open<Sceneloader>(0);
        // Awake and Start only run inside a frame, so one frame passes before the click.
        Program.Play(0.1f);
        Assert.Equal(2, LoadsAfterFade(() => menu.LoadLevels(2)));
        Assert.True(menu.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Interstitial asked for: LevelSelection", log.ToString());
    }

    [Fact]
    public void RateUsAndMoreAppsOpenTheirAddresses()
    {
        Sceneloader menu = Open<Sceneloader>(0);
        menu.RateUs();
        menu.MoreApps();
        // OpenURL prints "Opening" and the address, so these lines check the addresses that RateUs
        // and MoreApps pass.
        Assert.Contains("Opening market://details?id=com.example.sniper.game", log.ToString());
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", log.ToString());
    }
}
