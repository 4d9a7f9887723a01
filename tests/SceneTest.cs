using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in engine's state is static, so tests run one at a time, each from a fresh scene built by
/// the example's scene code, unpaused, with no input and with the log caught.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        Time.timeScale = 1f;
        Engine.mouseHeld = false;
        AS_ActionCamera.SlowMotionCamera = false;
        Engine.BuildScene = Scenes.Build;
    }

    protected static T Open<T>(int scene)
    {
        SceneManager.LoadScene(scene);
        return GameObject.Find("Loader").GetComponent<T>();
    }

    // Presses a button that fades out first, and returns the scene loaded once the fade is over.
    protected static int LoadsAfterFade(Action click)
    {
        int scene = Application.loadedLevel;
        click();
        Program.Play(0.9f);
        Assert.Equal(scene, Application.loadedLevel);
        Program.Play(0.3f);
        return Application.loadedLevel;
    }
}
