/*
 * Parks a Player-tagged vehicle at StopPosition when its root enters this trigger. StartTween
 * freezes the vehicle, lines its heading up with the stop and moves it there over one second.
 * FinishTween then pins it in place on each Update and publishes this stop through the static
 * trackItem until StopTrack clears it. inTweening blocks a second entry while a move is running.
 * The root must carry PartyBus and RMCRealisticMotorcycleController components.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AutomaticStop : MonoBehaviour
{
    public Transform StopPosition;
    public bool inTweening = false;

    public bool isTrackPosition = false;
    public Transform targetVehicle;
    public static AutomaticStop trackItem;
    public void Update()
    {
        if (isTrackPosition && targetVehicle != null)
        {
            Vector3 rePos = StopPosition.position;
            rePos.y = targetVehicle.position.y;

            targetVehicle.position = rePos;
        }
    }
    public void StopTrack()
    {
        trackItem = null;
        isTrackPosition = false;

    }

    void OnTriggerEnter(Collider other)
    {
        if (!inTweening)
        {

            Transform target = other.transform.root;
            if (target.gameObject.tag == "Player")
            {
                StartTween(target);
            }

        }
    }

    void StartTween(Transform target)
    {
        inTweening = true;
        // The vehicle keeps its own height; only x and z come from the stop.
        Vector3 targetPosition = StopPosition.position;
        targetPosition.y = target.position.y;
        (target.transform.DOMove(targetPosition, 1.0f,false).SetUpdate(true)).OnComplete(delegate ()
        {
            FinishTween(target);
        });

        Vector3 targetAngle = target.forward;
        targetAngle.y = 0;
        Vector3 ourForward = StopPosition.forward;
        ourForward.y = 0;
        // Keeps the vehicle facing its nearer direction: a heading more than 90 degrees away from
        // the stop's forward is turned to face the stop's opposite way.
        if (Vector3.Angle(ourForward, targetAngle) > 90)
        {
            target.transform.eulerAngles = StopPosition.eulerAngles + Vector3.up * 180;

        }
        else
        {
            target.transform.forward = (StopPosition.forward);
        }
        target.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // The connected body rides along as a child during the move; FinishTween releases it and
        // turns it to the stop's rotation over 0.5 seconds.
        if (target.GetComponent<PartyBus>().nowConnetBody!=null)
        {
            target.GetComponent<PartyBus>().nowConnetBody.transform.parent = target;

        }
        target.GetComponent<RMCRealisticMotorcycleController>().canControl = false;





    }


    public void FinishTween(Transform target)
    {
        targetVehicle = target;
        isTrackPosition = true;

        inTweening = false;
        AutomaticStop.trackItem = this;
        if (target.GetComponent<PartyBus>().nowConnetBody!=null)
        {
            target.GetComponent<PartyBus>().nowConnetBody.transform.parent = null;

            target.GetComponent<PartyBus>().nowConnetBody.transform.DORotate(StopPosition.rotation.eulerAngles, 0.5f);
        }

    }
}
