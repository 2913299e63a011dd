/*
 * Steers a rigidbody toward a chain of RoadPoints. Each frame it turns only around the vertical
 * axis, at most 100 degrees per second, and moves on to the next point once it is within 3 units.
 * Physics steps drive it forward at speed 10 and press it down.
 */
using UnityEngine;

public class AICar : MonoBehaviour
{
    public RoadPoint point;
    Vector3 oldRotation;
    Vector3 saveangle;
    void Start()
    {

    }
    void Update()
    {
        if (point == null)
        {
            return;
        }
        oldRotation = transform.eulerAngles;
        transform.LookAt(point.transform);
        saveangle = (transform.eulerAngles);
        transform.eulerAngles = oldRotation;
        saveangle.x = 0;
        saveangle.z = 0;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(saveangle), (100 * Time.deltaTime));

        if (Vector3.Distance(transform.position, point.transform.position) < 3)
        {
            point = point.next;
        }
    }

    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);

    }
}
