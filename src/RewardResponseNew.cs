/*
 * Credits rewards to the user's money and animates the on-screen counters, starting from onReward.
 * In normal mode the reward is added either at once, or after a 1 s delay while targetText counts
 * up and a coin image plays its tweens or flies. In the other mode every text in desireTextList
 * counts up by multiPle. Start caches the coin image's UITween components and starting position,
 * which moneyImgAni reuses on each reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;
public class RewardResponseNew : MonoBehaviour
{
    public Text targetText;
    public Text targetText2;
    public bool isNeedAnimate = false;
    public bool isCompleteDisappeared=true;
    public bool isNormalReward = true;

    public List<Text> desireTextList = new List<Text>();

    public int multiPle = 1;

    public GameObject moneyImgObj;
    [Header("总的额外奖励")]
    public Text moneyBonus;
    public int addCash;

    UITween[] moneyTweens;


    int realReward = 0;

    Vector3 oldPosition;
    // Use this for initialization
    void Start()
    {
        if (moneyImgObj)
        {
            // The position is captured while the image is still at its authored place, so each fly
            // animation restarts from there.
            moneyTweens = moneyImgObj.GetComponents<UITween>();
            oldPosition = moneyImgObj.GetComponent<RectTransform>().position;
            moneyImgObj.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    void moneyImgAni()
    {
        moneyImgObj.SetActive(true);

        moneyBonus.text = string.Empty + "+" +realReward;
        // When UITween components exist they are played by name. Only without them does the image
        // fall back to a DOTween move toward targetText.
        if (moneyTweens.Length > 0)
        {
            Debug.Log("playanimation2");
            for (int j = 0; j < moneyTweens.Length; j++)
            {
                UITween.ShowTween(moneyTweens[j].tweenName);
            }
        }
        //循环移动至金币顶部
        else
        {
            Debug.Log("moneyTweens________Null");
            if (moneyImgObj && targetText)
            {
                moneyImgObj.GetComponent<RectTransform>().position = oldPosition;
                doMoveTween(moneyImgObj.GetComponent<RectTransform>(), targetText.rectTransform, 1);
            }
        }
        // The image is hidden after 1 s on either path, which matches the 1 s move duration.
        DOVirtual.DelayedCall(1f, () => moneyImgObj.SetActive(false));

    }
    IEnumerator doMove(RectTransform _fromRect, RectTransform _toRect, float duration)
    {
        float timer = 0;
        while (timer <= duration)
        {
            _fromRect.position = Vector2.Lerp(_fromRect.position, _toRect.position, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        _fromRect.DOMove(_toRect.position, duration);
    }
    void doMoveTween(RectTransform _fromRect, RectTransform _toRect, float duration)
    {
        _fromRect.DOMove(_toRect.position, duration);
    }

    public void onReward(int reward)
    {
        Debug.Log("Main.Sington().GetUserData().money:" + Main.Sington().GetUserData().money);
        if (isCompleteDisappeared)
        {
            // Scaling to zero hides this panel at once, before any of the delayed steps run.
            transform.localScale = Vector3.zero;
        }


        if (isNormalReward)
        {
            realReward = reward;
            if (isNeedAnimate)
            {
                // The count-up starts at 0.5 s and lasts 1 s, while the money and the sound land
                // at 1 s, midway through the visible count.
                DOVirtual.DelayedCall(0.5f, () => StartCoroutine(doAnim(targetText, reward, 1f)));
                moneyImgAni();
                DOVirtual.DelayedCall(1f, () => Main.Sington().GetUserData().money += reward);
                DOVirtual.DelayedCall(1f, () => MasterAudio.PlaySound("Buy"));
            }
            else
            {
                Main.Sington().GetUserData().money += reward;
                // The text must hold a plain integer for int.Parse. Example: "120" with a reward
                // of 30 shows "150".
                targetText.text = (int.Parse(targetText.text) + reward).ToString();
                MasterAudio.PlaySound("Buy");
            }
        }
        else
        {
            int total = 0;
            if (desireTextList.Count > 0)
            {
                for (int i = 0; i < desireTextList.Count; i++)
                {
                    Text temptext = desireTextList[i];
                    // temptext is a fresh local on each pass, so each delayed lambda animates its
                    // own text. Example: texts 5 and 7 with multiPle 2 make total 16.
                    total += int.Parse(temptext.text) + multiPle;
                    if (isNeedAnimate)
                    {
                        DOVirtual.DelayedCall(0.5f, () => StartCoroutine(doAnim(temptext, multiPle, 1f)));
                        DOVirtual.DelayedCall(1f, () => MasterAudio.PlaySound("Buy"));
                    }
                }

            }
            realReward = total;

            Main.Sington().GetUserData().money += multiPle;
        }
    }
    IEnumerator doAnim(Text _targetText, int increaceNum, float duration, System.Action callBack = null)
    {
        if (_targetText)
        {
            float timer = 0;
            // The start value is read when the coroutine runs, 0.5 s after scheduling, so the
            // count builds on whatever the text shows at that moment.
            int begin = int.Parse(_targetText.text);

            Debug.Log(_targetText.name + " begin " + begin + " -> " + increaceNum + "-->  doanim-->" + Time.time);
            while (timer <= duration)
            {
                // Unscaled time keeps counting while Time.timeScale is 0, and the clamp makes the
                // last frame show exactly begin + increaceNum. Example: begin 100 and increase 50
                // show 120 at 0.4 s.
                timer += Time.unscaledDeltaTime;
                float increaceLerp = Mathf.Clamp(timer / duration, 0, 1);
                _targetText.text = (begin + (int)(increaceNum * increaceLerp)).ToString();
                yield return null;
            }

        }
        if (callBack != null)
        {
            callBack();
        }

    }


}
