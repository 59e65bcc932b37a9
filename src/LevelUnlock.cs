/*
 * On first run, when LevelNo is missing or 0, seeds default settings, progress and cash in
 * PlayerPrefs, then unlocks level buttons by hiding their lock images.
 */
using UnityEngine;

public class LevelUnlock : MonoBehaviour {
	int starsount;
	public GameObject[] LevelButtons;
	public int LevelCheck;
	public Sprite CurrentLevelSprite;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("LevelNo", 0) == 0) 
		{
			PlayerPrefs.SetInt("LevelNo",1);
			PlayerPrefs.SetFloat ("Sound",1);
			PlayerPrefs.SetFloat ("Music",1);
			PlayerPrefs.SetInt ("MainButtonsTaturial", 0);
			PlayerPrefs.SetInt ("PickButton", 0);
			PlayerPrefs.SetInt ("StickPick", 0);
			PlayerPrefs.SetInt ("TotalCash", 100);
			PlayerPrefs.SetString ("GameLevelComplete","false");
			PlayerPrefs.SetInt ("RateUS", 0);
			PlayerPrefs.SetInt ("UnlockedMission", 1);
			PlayerPrefs.SetInt ("2ndModeTut", 0);
			PlayerPrefs.SetInt ("Review", 0);

		}
		// With LevelNo 3, buttons 0, 1 and 2 lose their LockImage. LevelButtons must hold at least
		// LevelNo entries.
		for(int i=0; i<PlayerPrefs.GetInt("LevelNo"); i++)//level unlock fnc
		{
			LevelButtons[i].transform.Find("LockImage").gameObject.SetActive (false);		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
