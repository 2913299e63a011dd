/*
 * Stores a color over time as three curves, one per channel. AddColor keys r, g and b at the same
 * time, and GetColor evaluates them back with alpha always 1.
 */
using UnityEngine;

[System.Serializable]
public class ColorCurveData
{
    public AnimationCurve R;
    public AnimationCurve G;
    public AnimationCurve B;
    public void Clear()
    {
        R = new AnimationCurve();
        B = new AnimationCurve();
        G = new AnimationCurve();
    }
    public void AddColor(Color inputColor, float time)
    {
        // Keyframe is a struct, so this one value is copied into each curve.
        Keyframe key = new Keyframe();
        key.tangentMode = 21;
        key.value = inputColor.r;
        key.time = time;
        R.AddKey(key);


        key.value = inputColor.g;
        key.time = time;
        G.AddKey(key);

        key.value = inputColor.b;
        key.time = time;
        B.AddKey(key);
    }

    public Color GetColor(float time)
    {
        return new Color(R.Evaluate(time), G.Evaluate(time), B.Evaluate(time));
    }
}
