/*
 * Ties in-app purchases to coin rewards and runs a timed special-offer panel. The two SDKComponent
 * subclasses pass their key to SDKManager, and on BuySucceeded they add AddCoin to the user's
 * money and hide the SpecialPanel tween. SpecialOfferTime keeps two deadlines and a show flag in
 * PlayerPrefs. Each frame it counts down either to the next showing or to the end of the current
 * one, and it shows or hides itself by scale. SpecialTween shows a list of UITween objects one
 * after another after a start delay.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using UnityEngine;
public class SpecialOffer:SDKComponent
{
    public string key;
    public int AddCoin;
    public void ClickBuy()
    {
        // Money changes only later, in the BuySucceeded override.
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        UITween.HideTween("SpecialPanel");
    }
}
public class SpecialOfferButton : SDKComponent
{
    public string key;
    public int AddCoin;
    public void ClickBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        // This differs from SpecialOffer only by also playing the Buy sound.
        MasterAudio.PlaySound("Buy");
        Debug.Log("BuyOK");
        UITween.HideTween("SpecialPanel");
    }
}

/// <summary>
/// Cycles between a hidden wait of waitTime seconds and a visible offer of showTime seconds.
/// Deadlines are kept in PlayerPrefs as seconds since DateTime.MinValue, so they survive restarts
/// and the new year.
/// </summary>
public class SpecialOfferTime : MonoBehaviour
{
    /// <summary>
    /// This is the PlayerPrefs key for the next time the offer appears; _lastRemainTime caches its
    /// parsed value.
    /// </summary>
    string lastRemainTime = "lastRemainTime";
    double _lastRemainTime;

    /// <summary>
    /// This is the PlayerPrefs key for when the current showing ends. It is re-read from
    /// PlayerPrefs every frame while the offer is shown.
    /// </summary>
    string futureTime_30min = "futureTime_30min";
    double futureTime_24Hour;

    string SpecialOfferShowFlag = "SpecialOfferShowFlag";


    public Text remainTime;
    public Text remainTime2;


    public Text remainShowTime;

    public GameObject special;

    public float waitTime = 3600f;
    public float showTime = 1800f;

    void Start()
    {
        // Every launch starts hidden; the flag then decides in Update whether the offer reappears.
        special.GetComponent<UITween>().SetHide();
        hideSpecialOffer();
        // Only on the first launch are the deadlines seeded: the wait ends waitTime from now and
        // the show end is preset to showTime from now.
        if (PlayerPrefs.GetInt("fristStart_SpecialOffer", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);

            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);

            // Time is counted in seconds since DateTime.MinValue, a clock that does not restart
            // each year.
            PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());

            PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());

        }

        // Reading after the seeding block makes sure the key exists on the first launch.
        _lastRemainTime = Double.Parse(PlayerPrefs.GetString(lastRemainTime));


    }
    public void OnShow()
    {
        UITween.ShowTween("SpecialPanel");
    }
    public void OnClose()
    {
        UITween.HideTween("SpecialPanel");
    }


    void Update()
    {
        if (CanUpdateTime())
        {
            hideSpecialOffer();
            // In the waiting phase this is the number of seconds until the offer appears. Example:
            // 1000 s displays 16:40.
            float time = (float)(_lastRemainTime - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            if (remainShowTime != null)
            {
                SetTime(remainShowTime, time);
            }


            if (time <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);

                // The next appearance is set showTime + waitTime ahead, because the showing that
                // starts now takes the first showTime seconds. Example: the defaults put the next
                // start 5400 s away and the show end 1800 s away.
                PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = Double.Parse(PlayerPrefs.GetString(lastRemainTime));

                PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
            }
        }
        else
        {
            showSpecialOffer();
            // In the showing phase, when this reaches zero the flag flips back and waiting resumes
            // against the deadline already set.
            float time = (float)(Double.Parse(PlayerPrefs.GetString(futureTime_30min)) - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            SetTime(remainTime, time);
            SetTime(remainTime2, time);
            if (time <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }
        }

    }
    /// <summary>
    /// 是否可以计时
    /// </summary>
    public bool CanUpdateTime()
    {
        // A missing key reads as 0, which counts as waiting.
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1)
        {
            return false;
        }
        return true;
    }


    public void showSpecialOffer()
    {
        // The offer is toggled by scale, not by SetActive. hideSpecialOffer calls OnClose only
        // when the scale actually changes, so the panel tween is not re-triggered every frame.
        if (transform.localScale != Vector3.one)
        {
            transform.localScale = Vector3.one;
        }
    }
    public void hideSpecialOffer()
    {
        if (transform.localScale != Vector3.zero)
        {
            transform.localScale = Vector3.zero;
            OnClose();
        }

    }

    public void SetTime(Text text, float time)
    {


        // Under an hour the time shows as mm:ss, so 125 s gives 02:05. Otherwise a TimeSpan gives
        // hh:mm:ss, so 3725 s gives 01:02:05, and whole days are dropped.
        if (time < 3600)
        {
            int min = (int)(time / 60f);
            int sec = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + sec.ToString("00");
        }
        else
        {
            TimeSpan interval = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", interval.Hours, interval.Minutes, interval.Seconds);
        }
    }
}

public class SpecialTween : MonoBehaviour
{
    public float timeStartDelay;
    public float tweenInterval;
    public GameObject[] uitweenObjs;
    private void OnEnable()
    {
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void startCustomTweenDelay()
    {
        // Example: a delay of 1 and an interval of 0.5 show three objects at 1, 1.5 and 2 s.
        DG.Tweening.DOVirtual.DelayedCall(timeStartDelay, () => StartCoroutine(startCustomTween()));
    }

    IEnumerator startCustomTween()
    {
        for (int i = 0; i < uitweenObjs.Length; i++)
        {
            // Entries without a UITween are skipped but still use up an interval.
            if (uitweenObjs[i].GetComponent<UITween>())
            {
                uitweenObjs[i].GetComponent<UITween>().Show();
            }
            yield return new WaitForSeconds(tweenInterval);
        }
    }
}
