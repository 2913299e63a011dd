/*
 * Runs a 24-hour day clock that rotates the sun and sets its color, its shadow strength, the
 * ambient sky color and the skybox tint. In play, NormalMode advances nowTime and reads all values
 * from the curves of the DayTimeData at index. In editor mode the inspector colors are applied
 * directly, so a look can be tuned at a chosen hour. SettingNowValue then stores those colors and
 * the shadow strength as keys at nowTime, and these keys later drive NormalMode. Other components
 * read nowTime through GetSington.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LanvozaDayTimeSystem : MonoBehaviour
{

    private static LanvozaDayTimeSystem sington;
    public float changeSpeed = 1;

    public float nowTime;

    public bool isEditorMode;

    public Light sun;
    public Color sunColor;
    public Color skyBoxColor;
    public Color skyColor;
    public float shadowStrength;
    public List<DayTimeData> datas = new List<DayTimeData>();
    public int index;
    public DayTimeData nowData;
    public Vector3 nowLightAngle;

    void Awake()
    {
        sington = this;
    }
    void FixedUpdate()
    {
        // Updates only on steps whose frame count is a multiple of 10. Inside FixedUpdate,
        // Time.deltaTime is the fixed step, so each update adds changeSpeed times that step to the
        // clock.
        if (Time.frameCount%10 ==0)
        {
            if (isEditorMode)
            {
                EditorMode();


            }
            else
            {
                NormalMode();
            }
        }

    }

    /// <summary>
    /// Jumps ahead one hour and applies it at once; NormalMode adds its own small step on top.
    /// </summary>
    public void AddTime()
    {
        nowTime++;
        NormalMode();

    }

    void EditorMode()
    {
        if (nowTime > 24)
        {
            nowTime = 0;
        }
        if (nowTime < 0)
        {
            nowTime = 24;
        }
        if (nowTime>6 && nowTime<18)
        {
            sun.shadows = LightShadows.Soft;
            sun.shadowStrength = shadowStrength;
            sun.intensity = 1;

        }
        else
        {
            sun.shadows = LightShadows.None;
            sun.intensity = 0;
        }
        sun.color = sunColor;
        // Maps 0..24 hours to -90..270 degrees of sun pitch: hour 6 gives 0, 12 gives about 90 and
        // 18 about 180. At 24 the factor is 1.0008, and Lerp clamps the result to 270.
        nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
        sun.transform.eulerAngles = (nowLightAngle);

        sun.color = sunColor;
        RenderSettings.ambientSkyColor = skyColor;
        RenderSettings.skybox.SetColor("_Tint", skyBoxColor);
    }

    /// <summary>
    /// index must be a valid entry of datas. A second key at an hour that already has one is not
    /// added.
    /// </summary>
    public void SettingNowValue()
    {
        datas[index].lightColorCurve.AddColor(sunColor, nowTime);
        datas[index].skyColorCurve.AddColor(skyColor, nowTime);
        datas[index].skyBoxColorCurve.AddColor(skyBoxColor, nowTime);

        Keyframe key;
        key = new Keyframe();
        key.tangentMode = 21;
        key.value = shadowStrength;
        key.time = nowTime;
        datas[index].shadowCurve.AddKey(key);
    }
    public void ClearNowCurveData()
    {
        datas[index].lightColorCurve.Clear();
        datas[index].skyColorCurve.Clear();
        datas[index].skyBoxColorCurve.Clear();
        datas[index].shadowCurve = new AnimationCurve();
    }

    public void NormalMode()
    {
        nowTime += changeSpeed * Time.deltaTime;

        // Wraps past either end of the range, so an hour of 24.02 becomes 0.
        if (nowTime > 24)
        {
            nowTime =0;
        }
        if (nowTime < 0)
        {
            nowTime = 24;
        }

        // The sun is lit only strictly between 6 and 18; outside that window the shadow curve is
        // not read.
        if (nowTime > 6 && nowTime < 18)
        {
            sun.shadowStrength = datas[index].shadowCurve.Evaluate(nowTime);
            sun.intensity = 1;

        }
        else
        {
            sun.intensity = 0;
        }
        sun.color = sunColor;
        nowLightAngle.x = Mathf.Lerp(-90, 270, nowTime * 0.0417f);
        sun.transform.eulerAngles = (nowLightAngle);

        sun.color = datas[index].lightColorCurve.GetColor(nowTime);
        RenderSettings.ambientSkyColor = datas[index].skyColorCurve.GetColor(nowTime);
        RenderSettings.skybox.SetColor("_Tint", datas[index].skyBoxColorCurve.GetColor(nowTime));



    }


    /// <summary>
    /// Names a new entry by the current count, so with two entries already present it is called
    /// NewData2.
    /// </summary>
    public void AddNewData()
    {
        DayTimeData data = new DayTimeData();
        data.name = "NewData" + datas.Count;
        datas.Add(data);
    }

    /// <summary>
    /// Outside play mode this searches the scene on each call, because Awake may not have run for
    /// an object in edit mode. In play it returns the instance last set in Awake, or null before
    /// any Awake.
    /// </summary>
    public static LanvozaDayTimeSystem GetSington()
    {
        if (!Application.isPlaying)
        {
            sington = FindObjectOfType<LanvozaDayTimeSystem>();
            return sington;
        }
        else
        {
            return sington;
        }
    }
}
