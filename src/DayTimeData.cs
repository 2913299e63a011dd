/*
 * One named day-cycle preset: color curves for sky, skybox and sun, plus a shadow-strength curve,
 * all evaluated by hour.
 */
using UnityEngine;

[System.Serializable]
public class DayTimeData
{
    public string name;
    public ColorCurveData skyColorCurve = new ColorCurveData();
    public ColorCurveData skyBoxColorCurve = new ColorCurveData();
    public ColorCurveData lightColorCurve = new ColorCurveData();
    public AnimationCurve shadowCurve = new AnimationCurve();
}
