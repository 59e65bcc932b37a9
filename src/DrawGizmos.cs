using UnityEngine;

public class DrawGizmos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Draws a yellow sphere with radius 1 at the object, in the Scene view only.
	/// </summary>
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (transform.position, 1f);	
	}
}
