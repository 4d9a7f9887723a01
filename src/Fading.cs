using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the "Fade" object: fades its Image to black (BeginFade(1)) or back in (BeginFade(-1)).
/// </summary>
public class Fading : MonoBehaviour
{
    public float fadeSeconds = 1f;
    private int fadeDir = -1;

    // Returns how many seconds the fade takes, so the caller can wait for it.
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return fadeSeconds;
    }

    void Update()
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = Mathf.Clamp01(color.a + fadeDir * Time.deltaTime / fadeSeconds);
        image.color = color;
    }
}
