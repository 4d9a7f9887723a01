/*
 * Creates each scene's objects and wires the scripts' public fields to them by name through
 * reflection. Every scene first gets a black, fully opaque Fade image whose Fading fades it in.
 * Scene 0 gets the main menu with its 15 level buttons, and scenes 2 and 3 the shared level
 * layout. Scene 3 also gets a full timer slider and a pause script pointing back at the Loader.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as its scene file would: scene 0 the main menu, 2 level two and 3 level
/// three, each with its script on "Loader"; other scenes have no objects here.
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        // Created first, so each frame updates Fade's Fading before the Loader's scripts, because
        // Step walks objects in creation order.
        GameObject fade = new GameObject("Fade");
        fade.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        fade.AddComponent<Fading>();
        if (index == 0)
        {
            MainMenu();
        }
        else if (index == 2)
        {
            Level<LevelTwoMenuLoader>();
        }
        else if (index == 3)
        {
            LevelThreeMenuLoader menu = Level<LevelThreeMenuLoader>();
            Slider slider = Add("TimerSlider", null, true).AddComponent<Slider>();
            slider.value = 1f;
            // Timer is added after the level script on the same Loader, so
            // GetComponent<MonoBehaviour> on it still returns the level script.
            menu.gameObject.AddComponent<Timer>().slider = slider;
            menu.pausedUI.AddComponent<PauseScript>().menuLoaderForPause = menu.gameObject;
        }
    }

    static void MainMenu()
    {
        GameObject loader = new GameObject("Loader");
        loader.AddComponent<AudioSource>();
        Sceneloader menu = loader.AddComponent<Sceneloader>();
        menu.MenuUI = Add("MenuUI", null, false);
        menu.levelSelectUI = Add("LevelSelect", null, false);
        menu.backButton = Add("BackButton", null, true);
        menu.textItems = Add("TextItems", null, true);
        menu.LoadingPanel = Add("LoadingPanel", null, true);
        for (int i = 1; i <= 15; i++)
        {
            GameObject button = Add("Level" + i, menu.levelSelectUI, true);
            // Only level 1 starts interactable, and each Label's Text keeps the default white.
            button.AddComponent<Button>().interactable = i == 1;
            Add("Label", button, true).AddComponent<Text>();
            // These names must match fields of Sceneloader, such as level3btn and lockIcon3.
            Set(menu, "level" + i + "btn", button);
            Set(menu, "lockIcon" + i, Add("LockIcon" + i, button, true));
        }
    }

    // The welcome and instructions screens lie on ContinuePanel; the player and camera2 start on.
    static T Level<T>() where T : MonoBehaviour, new()
    {
        T menu = new GameObject("Loader").AddComponent<T>();
        GameObject player = Add("Player", null, true);
        Add("Gun", player, true).AddComponent<Gun>();
        GameObject controls = Add("CustomControls", null, true);
        Add("Joystick", controls, true).AddComponent<Image>();
        Add("FireButton", controls, true).AddComponent<Image>();
        GameObject panel = Add("ContinuePanel", null, true);
        Set(menu, "player", player);
        Set(menu, "customControls", controls);
        Set(menu, "ContinuePanel", panel);
        Set(menu, "WelcomeMenu", Add("WelcomeMenu", panel, true));
        Set(menu, "instructionsMenu", Add("InstructionsMenu", panel, false));
        Set(menu, "camera2", Add("Camera2", null, true));
        foreach (string field in new[] { "pausedUI", "GameOverPanel", "ShiftButton", "textItems", "zoomController" })
        {
            // Each object is named after the field it fills and starts inactive.
            Set(menu, field, Add(field, null, false));
        }
        return menu;
    }

    static GameObject Add(string name, GameObject parent, bool active)
    {
        // The parent link makes activeInHierarchy and GetComponentsInChildren follow the parent,
        // so children of an inactive panel stay hidden.
        GameObject go = new GameObject(name, parent);
        go.SetActive(active);
        return go;
    }

    static void Set(MonoBehaviour script, string field, GameObject value)
    {
        // GetField with no flags finds only public instance fields; any other name gives null and
        // a NullReferenceException here.
        script.GetType().GetField(field).SetValue(script, value);
    }
}
