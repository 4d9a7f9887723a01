// Stand-ins for the game's third-party player and camera assets (Gun, AS_ActionCamera, Joystick) and
// for its ad service (AlternateAdCall): only the members the scripts use, set by the scene or a test.
using UnityEngine;

public class Gun : MonoBehaviour
{
    public bool Zooming;
}

public class AS_ActionCamera : MonoBehaviour
{
    public static bool SlowMotionCamera;
}

public class Joystick : MonoBehaviour
{
    public static bool zoomView;
}

public static class AlternateAdCall
{
    // Shows no ad: it only tells which interstitial was asked for.
    public static void CallInterstitialAd(string placement)
    {
        Debug.Log("Interstitial asked for: " + placement);
    }
}
