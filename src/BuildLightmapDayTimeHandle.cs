/*
 * Follows the shared day clock, also in edit mode. It sets _LightValue to 0 on the listed
 * materials during the day window and to 1 outside it. isDay remembers the last state, starting at
 * -1, so the materials change only when the state switches.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BuildLightmapDayTimeHandle : MonoBehaviour
{
    public Material[] buildMaterials;
    public float dayTimeStart = 9;
    public float dayTimeEnd = 18;
    public int isDay = -1;
    private void Update()
    {
        Freash();
    }

    void Freash()
    {
        if (LanvozaDayTimeSystem.GetSington()==null)
        {
            return;
        }
        // Both bounds are excluded, so an hour of exactly 9 or 18 counts as night.
        if (LanvozaDayTimeSystem.GetSington().nowTime>dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
        {
            ChangeToDay();
        }else
        {
            ChangeToNight();
        }

    }

    void ChangeToDay()
    {
        if (isDay!=1)
        {
            isDay = 1;
            Debug.Log("转换至白天");
            for (int i = 0; i < buildMaterials.Length; i++)
            {
                buildMaterials[i].SetFloat("_LightValue",0);
            }
        }
    }

    void ChangeToNight()
    {
        if (isDay!=0)
        {
            isDay = 0;
            Debug.Log("转换至夜晚");

            for (int i = 0; i < buildMaterials.Length; i++)
            {
                buildMaterials[i].SetFloat("_LightValue", 1);
            }
        }
    }
}
