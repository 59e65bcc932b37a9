/*
 * Moves the object back and forth between startps and endps at speed units per second while
 * spinning four wheel objects. The car flag sets the direction: true heads for startps and false
 * for endps, and it flips once the object comes within 2 units of the end it is heading for.
 */
using UnityEngine;

public class train2 : MonoBehaviour
{
    public Transform target;
    public GameObject startps, endps;
    public float speed = 5f;
    public float maxTime = 2f;

    public bool car;
    public bool Truck;
    public GameObject[] trainpoints2;
    public GameObject FRWheel, FLWheel, RRWheel, RLWheel;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each wheel turns 4 degrees about its local X axis once per frame, not scaled by
        // Time.deltaTime.
        FRWheel.transform.Rotate(new Vector3(4, 0, 0));
        FLWheel.transform.Rotate(new Vector3(4, 0, 0));
        RRWheel.transform.Rotate(new Vector3(4, 0, 0));
        RLWheel.transform.Rotate(new Vector3(4, 0, 0));

        if (car)
        {
            transform.LookAt(startps.transform.position);
            transform.position = Vector3.MoveTowards(transform.position, startps.transform.position, speed * Time.deltaTime);
        }
        else if (!car)
        {
            transform.LookAt(endps.transform.position);
            transform.position = Vector3.MoveTowards(transform.position, endps.transform.position, speed * Time.deltaTime);
        }
        if (Vector3.Distance(endps.transform.position, transform.position) < 2)
        {
            car = true;
        }

        if (Vector3.Distance(startps.transform.position, transform.position) < 2)
        {
            car = false;
        }
    }
}
