/*
 * When a Player-tagged object hits this pickup, it records the bat in a static flag and
 * PlayerPrefs, removes itself and its minimap marker, and shows the player's bat.
 */
using UnityEngine;

public class BatPick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player") 
		{
			SceneManager.StickPick = true;
			PlayerPrefs.SetInt ("StickPick", 1);
			Destroy (gameObject);
			GetComponent<bl_MiniMapItem>().HideItem();
			other.transform.Find("Armature/root_ground/root_hips/spine_lower/spine_upper/arm_shoulder_1_right/arm_shoulder_2_right/arm_elbow_right/arm_wrist_right/Bat").gameObject.SetActive(true);
		}
	}
}
