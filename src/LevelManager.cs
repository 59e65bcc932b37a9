using UnityEngine;

public class LevelManager : MonoBehaviour {

    public GameObject[] levels;
    public int LEvelNumber;
    // Use this for initialization
    void Awake()
    {
        // Level is 1-based, so Level 1 activates levels[0]. The value must lie from 1 to
        // levels.Length.
        levels[PlayerPrefs.GetInt("Level") - 1].SetActive(true);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update () {
	
	}
}
