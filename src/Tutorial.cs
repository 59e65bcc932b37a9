/*
 * Runs a step-by-step tutorial in which Value is the current step and also the index of the
 * TutorialImages entry shown. Each Update checks only the condition for the current step: joystick
 * use, approaching and destroying a crate, then the same for a barrel, pressing two buttons, and
 * picking up and losing a weapon. The private flag once flips between true and false from step to
 * step, so each one-time action fires a single time. MainMenu records that the tutorial is done
 * and loads the character selection scene after a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    public GameObject[] TutorialImages, Buttons;
    public GameObject Crate,Barrel, Collider1, Collider2, JoyStick, HandPointer, Player, Weapon, WeaponInHand, StartButton;
    public float distance;
    public int Value;
    bool once;
    public UIFader fader;

    // Start is called before the first frame update
    void Start()
    {
        once = true;
        Value = 0;
        Player = GameObject.FindGameObjectWithTag("Player");
        // Only the first image stays visible at start.
        for (int i=0; i< TutorialImages.Length; i++)
        {
            if (i != 0)
            {
                TutorialImages[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (Value)
        {
            case 0:
                if (JoyStick.GetComponent<UIJoystick>().TutorialValue)
                {
                    // All images except index 1 are hidden before index 1 is shown.
                    for (int i = 0; i < TutorialImages.Length; i++)
                    {
                        if (i != 1)
                        {
                            TutorialImages[i].SetActive(false);
                        }
                    }
                    Value = 1;
                    TutorialImages[Value].SetActive(true);
                    HandPointer.GetComponent<HandPointer>().HandActive = true;
                }
                break;

            case 1:
                if (Crate != null)
                {
                    distance = Vector3.Distance(Player.transform.position, Crate.transform.position);
                    // Within 3 units the hand pointer hides. Within 1.65 units the step advances,
                    // so at distance 2 only the pointer disappears.
                    if (distance < 3)
                    {
                        HandPointer.GetComponent<HandPointer>().HandActive = false;
                    }
                    if (distance < 1.65)
                    {
                        Buttons[0].SetActive(true);
                        TutorialImages[Value].SetActive(false);
                        Value = 2;
                    }
                    // After advancing, this line already shows image 2 in the same frame.
                    TutorialImages[Value].SetActive(true);
                }

                break;

            case 2:                
                // A destroyed Crate compares equal to null under Unity's overloaded equality.
                // Clearing once keeps this cleanup from repeating.
                if(Crate == null && once)
                {
                    once = false;
                    HandPointer.GetComponent<HandPointer>().HandActive = true;
                    Collider1.SetActive(false);
                    TutorialImages[Value].SetActive(false);
                    Buttons[0].SetActive(false);
                }

                // The barrel distance is checked from the moment step 2 starts, whether or not the
                // crate has been destroyed yet.
                distance = Vector3.Distance(Player.transform.position, Barrel.transform.position);
                if (distance < 3)
                {
                    HandPointer.GetComponent<HandPointer>().HandActive = false;
                }
                if(distance < 1.65)
                {
                    // Value moves to 3 here, so the next frame is handled by case 3 and this block
                    // does not repeat.
                    Value++;
                    TutorialImages[Value].SetActive(true);
                    Buttons[1].SetActive(true);
                }
                break;

            case 3:
                // This step needs once to have been cleared by the crate cleanup in step 2, as
                // well as the barrel being destroyed.
                if(Barrel == null && !once)
                {
                    once = true;
                    TutorialImages[Value].SetActive(false);
                    Buttons[1].SetActive(false);
                    Value++;
                    TutorialImages[Value].SetActive(true);
                    Buttons[2].SetActive(true);
                }
                break;

            case 4:
                // Button 2 must report TutorialPressed on its UIButton component.
                if(Buttons[2].GetComponent<UIButton>().TutorialPressed && once)
                {
                    once = false;
                    TutorialImages[Value].SetActive(false);
                    Value++;
                    TutorialImages[Value].SetActive(true);
                    Buttons[3].SetActive(true);
                }
                break;

            case 5:                
                if(Buttons[3].GetComponent<UIButton>().TutorialPressed && !once)
                {
                    once = true;
                    TutorialImages[Value].SetActive(false);
                    // From here every tutorial button is enabled.
                    for(int i = 0; i<Buttons.Length; i++)
                    {
                        Buttons[i].SetActive(true);
                    }
                    Value++;
                    HandPointer.GetComponent<HandPointer>().HandActive = true;
                    Collider2.SetActive(false);
                }
                break;

            case 6:
                if (Weapon != null)
                {
                    distance = Vector3.Distance(Player.transform.position, Weapon.transform.position);
                    if (distance < 3)
                    {
                        HandPointer.GetComponent<HandPointer>().HandActive = false;
                    }
                    // Image 6 appears only when the player stands within 1.65 units of the weapon.
                    if (distance < 1.65)
                    {
                        TutorialImages[Value].SetActive(true);
                    }
                }
                
                if(Weapon == null)
                {
                    TutorialImages[Value].SetActive(false);
                    Value++;
                    TutorialImages[Value].SetActive(true);
                    // GameObject.Find matches by exact name among active objects. If none matches,
                    // WeaponInHand stays null and step 7 completes on the next frame.
                    WeaponInHand = GameObject.Find("KnifeHandWeapon(Clone)");
                }
                break;

            case 7:
                if(WeaponInHand == null && once)
                {
                    once = false;
                    TutorialImages[Value].SetActive(false);
                    Value++;
                    TutorialImages[Value].SetActive(true);
                    StartButton.SetActive(true);
                }
                break;

            // Once Value reaches 8, the tutorial has no more conditions to check.
            default:
                break;
        }
    }

    IEnumerator ButtonPress()
    {
        yield return new WaitForSeconds(0.5f);
    }

    
    public void MainMenu(ButtonFlicker bf)
    {
        AdsManager.Instance.ShowAdmobInterstitial();
        // The time scale is restored before the Invoke below, because Invoke runs on scaled time
        // and would never fire while time is stopped.
        Time.timeScale = 1.0f;
        GlobalAudioPlayer.PlaySFX("CharSelect");
        if (bf != null)
            bf.StartButtonFlicker();
        // This saved flag marks the tutorial as finished.
        PlayerPrefs.SetInt("Tutorial", 1);
        fader.Fade(UIFader.FADE.FadeOut, 1, 0.1f);
        Invoke("MainMenuScene", 1.0f);
    }
    void MainMenuScene()
    {
        PlayerPrefs.SetInt("2ndModeTut", 1);
        // The scene is loaded by name, so "CharacterSelection" must be in the build's scene list.
        UnityEngine.SceneManagement.SceneManager.LoadScene("CharacterSelection");
    }
}
