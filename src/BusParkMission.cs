/*
 * Boards passengers onto a parked bus. Start removes three or four random passengers, since the
 * int Random.Range excludes 5. Once AutomaticStop publishes a stop, the first passenger walks the
 * path of that stop's BusRoadInfo, and each next passenger follows two seconds later. When every
 * passenger object is inactive, the parent is destroyed and BusPeopleGoInOver is posted.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusParkMission : MonoBehaviour
{
    public List<DancePeople> list;
    public BusRoadInfo info;
    int nowindex = 0;
    bool detect = false;
    // Use this for initialization
    void Start()
    {
        int clean = Random.Range(3, 5);
        for (int i = 0; i < clean; i++)
        {
            int index= Random.Range(0, list.Count);
            Destroy(list[index].gameObject);
            list.RemoveAt(index);
        }
    }

    void ParkOK(GameObject obj)
    {
        detect = true;
        info = obj.GetComponent<BusRoadInfo>();
        list[nowindex].WalkToTarget(info.list);
        UITween.ShowTween("OpenBusDoor");
        Invoke("NextPeople", 2);
        // Scaling to zero hides this object while Update keeps running.
        transform.localScale = Vector3.zero;
    }

    void NextPeople()
    {
        nowindex++;
        if (nowindex< list.Count)
        {
            list[nowindex].WalkToTarget(info.list);
            Invoke("NextPeople", 2);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!detect)
        {
            if (AutomaticStop.trackItem != null) ParkOK(AutomaticStop.trackItem.gameObject);
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].gameObject.activeSelf)
            {
                return;
            }
        }
        Destroy(transform.parent.gameObject);
        UITween.HideTween("OpenBusDoor2");
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }
}
