/*
 * Animates the menu text colour through a gradient and handles the start button. A press plays the
 * given clip on the assigned audio source, flickers the first ButtonFlicker found on this object
 * or its children, fades the UI out, and one second later loads the character selection scene.
 * Further presses are ignored until that load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuPanel : MonoBehaviour
{
    public AudioSource SoundPlay;
    public Text text;
    public Gradient ColorTransition;
    public UIFader fader;
    bool restartInProgress = false;
    public float speed = 3.5f;

    void Update()
    {
        if (text != null && text.gameObject.activeSelf)
        {
            float t = Mathf.PingPong(Time.time * speed, 1.0f);
            text.color = ColorTransition.Evaluate(t);
        }
    }
    public void RestartLevel(AudioClip Ac)
    {
        if (restartInProgress == false)
        {
            restartInProgress = true;
            SoundPlay.PlayOneShot(Ac);
            // GetComponentInChildren checks this object first, then its children, and returns only
            // the first match.
            ButtonFlicker bf = GetComponentInChildren<ButtonFlicker>();
            if (bf != null)
            {
                bf.StartImageFlicker();
            }
            fader.Fade(UIFader.FADE.FadeOut, 0.5f, 0.5f);
            Invoke("RestartScene", 1f);
        }
    }
    void RestartScene()
    {
        restartInProgress = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene("CharacterSelection");
    }
}
