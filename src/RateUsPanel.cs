/*
 * Rate-us panel enabled by the level-complete screen. It pulses its text colour, and on rating it
 * saves Review as 1 so that screen stops enabling it, plays a sound and opens the game's store
 * page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RateUsPanel : MonoBehaviour
{
    public Text text;
    public Gradient ColorTransition;
    public UIFader fader;
    bool restartInProgress = false;
    public float speed = 3.5f;

    void OnEnable()
    {
        
    }

    void Update()
    {
        if (text != null && text.gameObject.activeSelf)
        {
            float t = Mathf.PingPong(Time.time * speed, 1.0f);
            text.color = ColorTransition.Evaluate(t);
        }
    }

    public void RateUS()
    {
        PlayerPrefs.SetInt("Review", 1);
        GlobalAudioPlayer.PlaySFX("CharSelect");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fightinggame");
    }

    /// <summary>
    /// Plays the click sound without saving Review, so the panel shows again on the next completed
    /// level.
    /// </summary>
    public void SoundOnly()
    {
        GlobalAudioPlayer.PlaySFX("CharSelect");
    }
}
