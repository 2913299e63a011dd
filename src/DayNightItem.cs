/*
 * Activates the night objects and deactivates the day objects, or the reverse, according to the
 * shared clock's hour. The check runs on enable and on every frame. It sets every object's state
 * each time, not only when the state changes.
 */
using UnityEngine;
//用来存放白天和夜晚切换的模型灯光等, 总控 LanvozaDayTimeSystem
public class DayNightItem : MonoBehaviour
{
    public GameObject[] nightItem;
    public GameObject[] dayItem;
    public float dayTimeStart = 9;
    public float dayTimeEnd = 18;
    private void Update()
    {
        Freash();
    }
    private void OnEnable()
    {
        Freash();
    }

    void Freash()
    {
        if (LanvozaDayTimeSystem.GetSington() == null)
        {
            return;
        }
        // Both bounds are excluded, so an hour of exactly 9 or 18 shows the night set.
        if (LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
        {
            ChangeToDay();
        }
        else
        {
            ChangeToNight();
        }

    }

    void ChangeToDay()
    {

        for (int i = 0; i < nightItem.Length; i++)
        {
            nightItem[i].SetActive(false );
        }
        for (int i = 0; i < dayItem.Length; i++)
        {
            dayItem[i].SetActive(true);
        }

    }

    void ChangeToNight()
    {

        for (int i = 0; i < nightItem.Length; i++)
        {
            nightItem[i].SetActive(true);
        }
        for (int i = 0; i < dayItem.Length; i++)
        {
            dayItem[i].SetActive(false);
        }

    }
}
