// Stand-ins for the street-fight template's classes that the menus and screens call: UIFader, ButtonFlicker,
// GlobalAudioPlayer, UIManager, GameSettings, UIJoystick, UIButton and HandPointer. The template's fighting
// itself is not here.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class UIFader : MonoBehaviour
{
    public enum FADE { FadeIn, FadeOut }
    public float alpha;
    float from, to, delay, duration, elapsed = -1f;

    public void Fade(FADE fadeDir, float fadeDuration, float startDelay)
    {
        from = alpha;
        to = fadeDir == FADE.FadeOut ? 1f : 0f;
        duration = fadeDuration;
        delay = startDelay;
        elapsed = 0f;
    }

    void Update()
    {
        if (elapsed < 0f) return;
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp((elapsed - delay) / duration, 0f, 1f);
        alpha = from + (to - from) * t;
        if (t >= 1f) elapsed = -1f;
    }
}

// Flickers the image on its object for half a second.
public class ButtonFlicker : MonoBehaviour
{
    float left;

    public void StartButtonFlicker() => left = 0.5f;
    public void StartImageFlicker() => left = 0.5f;

    void Update()
    {
        Image image = GetComponent<Image>();
        if (left <= 0f || image == null) return;
        left -= Time.deltaTime;
        image.enabled = left <= 0f || !image.enabled;
    }
}

// Plays the named clip at the sound volume of the GameSettings asset, and nothing for an empty name.
public static class GlobalAudioPlayer
{
    public static void PlaySFX(string sfxName)
    {
        if (string.IsNullOrEmpty(sfxName)) return;
        GameSettings settings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        Engine.Log("[sound] " + sfxName + " at " + settings.SFXVolume.ToString("0.##", CultureInfo.InvariantCulture));
    }
}

public class UIManager : MonoBehaviour
{
    public UIFader UI_fader;
}

public class GameSettings : ScriptableObject
{
    public float timeScale = 1f, SFXVolume = 1f, MusicVolume = 0.7f;
}

public class UIJoystick : MonoBehaviour
{
    public bool TutorialValue;

    void Update()
    {
        if (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f) TutorialValue = true;
    }
}

public class UIButton : MonoBehaviour
{
    public bool TutorialPressed;

    void Awake() => GetComponent<Button>()?.onClick.AddListener(() => TutorialPressed = true);
}

// Shows its hand (the first child) while HandActive is true.
public class HandPointer : MonoBehaviour
{
    public bool HandActive;

    void Update() => transform.GetChild(0).gameObject.SetActive(HandActive);
}
