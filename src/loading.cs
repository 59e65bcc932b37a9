using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Shows the splash for 2 seconds, then loads the scene at build index 1 in the background.
        StartCoroutine(MainMenuLoad());
    }

    IEnumerator MainMenuLoad()
    {
        yield return new WaitForSeconds(2f);
     
        

    Application.LoadLevelAsync(1);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
