/*
 * Money pickup. When an object tagged Player enters its trigger, it spawns AfterMoney one unit
 * above itself, sets GameManager.CashText once, hides its minimap marker and destroys itself.
 * MoneyValue is a shared static that the thrower sets before spawning one.
 */
using UnityEngine;

public class MoneyPick : MonoBehaviour {

    public static int MoneyValue = 0;
    public GameObject AfterMoney;
    bool once;
	// Use this for initialization
	void Start () {
        once = true;
	}
	
	// Update is called once per frame
	void Update () {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(AfterMoney, new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), other.transform.rotation);
            if (once)
            {
                GameManager.CashText = true;
                once = false;
            }
            GetComponent<bl_MiniMapItem>().HideItem();
            Destroy(gameObject);
            
        }
    }
}
