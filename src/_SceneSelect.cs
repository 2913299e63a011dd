/*
 * Drives a carousel of scene buttons. Each button is placed front, left, right or back around
 * nowIndex and tweened there, and the selected button's key is stored as the user's current scene.
 * A selection change travels as a ChooseScene notification whose sender is the chosen button. The
 * handler highlights that button and shows either the level list or the unlock panel with its
 * prices. A locked scene can be unlocked with in-game cash, a real-money bill through SDKManager
 * or a rewarded ad; each path marks the data unlocked, reloads the button and posts ChooseScene
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class _SceneSelect : SDKComponent
{
    public List<GameObject> sceneList;

    public _SceneButton nowButton;
    public _SceneButton oldButton;
    public Text needCoin;
    public Text needMoney;
    public GameObject coinObject;
    public GameObject moneyObject;
    public _LevelSelect levelSelect;
    public GameObject levels;
    public GameObject buyUnlock;
    public RewardWatchAdButton WatchADsReward;
    /// <summary>
    /// Subscribes in Awake, so the ChooseScene posted by Start already reaches this object.
    /// </summary>
    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ChooseScene");

        if (WatchADsReward!=null)
        {
            WatchADsReward.finishWatchAdAction = SuccessFullyUnlockScene;
            WatchADsReward.availableActionButton = OnClickWatchVideo;
        }
    }

    /// <summary>
    /// Completion of the rewarded ad. It unlocks the selected scene the same way a purchase does,
    /// then re-posts ChooseScene so the panel switches from the unlock view to the level list.
    /// </summary>
    void SuccessFullyUnlockScene()
    {

        nowButton.data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        Debug.LogError("NowButton" + nowButton.data.Key);
        nowButton.LoadData(nowButton.data.Key);

        MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(nowButton, "ChooseScene");


    }
 /// <summary>
 /// Set in Awake as the ad button's click action.
 /// </summary>
 void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }
    /// <summary>
    /// Resets three PlayerPrefs values to 0 each time this screen starts.
    /// </summary>
    void initPopPrefabs()
    {
		PlayerPrefs.SetInt("popDailyPanel_W", 0);
        PlayerPrefs.SetInt("popShopPanel_W", 0);
        PlayerPrefs.SetInt("popSettingPanel_W", 0);
    }

    void Start()
    {
        
        initPopPrefabs();
        // Keys are matched to buttons by position, so there must be at least as many SceneData
        // keys as entries in sceneList.
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");

        for (int i = 0; i < sceneList.Count; i++)
        {
            sceneList[i].GetComponent<_SceneButton>().LoadData(keys[i]);
        }
        // Random.Range with ints excludes the maximum, so Count covers every stage. At least one
        // stage must be unlocked or this loop never ends.
        while (true)
        {
            int randomIndex = UnityEngine.Random.Range(0, sceneList.Count);
            if (sceneList[randomIndex].GetComponent<_SceneButton>().data.isunlcok ==true)
            {
                nowIndex = randomIndex;
                break;
            }
        }

        // nowButton is set before posting, because ChooseScene logs the current nowButton before
        // it reads the sender.
        nowButton = sceneList[nowIndex].GetComponent<_SceneButton>();
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        NotificationCenter.DefaultCenter.PostNotification(nowButton, "ChooseScene");
        for (int i = 0; i < sceneList.Count; i++)
        {
            sceneButtonIndex(i);
        }
    }
    /// <summary>
    /// Steps the selection one to the left. The layout pass runs on the unwrapped index, because
    /// sceneButtonIndex wraps it itself. The index is then brought into 0..Count-1 before it picks
    /// a button. With 4 scenes, going left from 0 gives -1, which wraps to 3.
    /// </summary>
    public void OnLeft()
    {
        nowIndex--;

        for (int i = 0; i < sceneList.Count; i++)
        {
            sceneButtonIndex(i);
        }

        nowIndex = ((nowIndex % sceneList.Count) + sceneList.Count) % sceneList.Count;
        nowButton = sceneList[nowIndex].GetComponent<_SceneButton>();
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        NotificationCenter.DefaultCenter.PostNotification(nowButton, "ChooseScene");
    }
    /// <summary>
    /// Mirror of OnLeft: with 4 scenes, going right from 3 gives 4, which wraps to 0.
    /// </summary>
    public void OnRight()
    {
        nowIndex++;
        for (int i = 0; i < sceneList.Count; i++)
        {
            sceneButtonIndex(i);
        }
        nowIndex = ((nowIndex % sceneList.Count) + sceneList.Count) % sceneList.Count;
        nowButton = sceneList[nowIndex].GetComponent<_SceneButton>();
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        NotificationCenter.DefaultCenter.PostNotification(nowButton, "ChooseScene");
    }
    /// <summary>
    /// Picks the slot for one button by comparing its index with nowIndex, nowIndex-1 and
    /// nowIndex+1. Each of these is wrapped as ((n % Count) + Count) % Count, because C# % keeps a
    /// negative sign. With 4 scenes and nowIndex 0, button 0 goes front, 3 left, 1 right and 2
    /// back. With only 2 scenes the left test matches first, so the other button never takes the
    /// right slot.
    /// </summary>
    void sceneButtonIndex(int importindex)
    {
        if (importindex == ((nowIndex % sceneList.Count) + sceneList.Count) % sceneList.Count)
        {
            //front
            StartCoroutine(transformChange(sceneList[importindex].transform, FrontPosition, FrontScale, 0.5f));    
        }
        else if (importindex == (((nowIndex - 1) % sceneList.Count) + sceneList.Count) % sceneList.Count)
        {
            //left
            StartCoroutine(transformChange(sceneList[importindex].transform, LeftPosition, LeftScale, 0.5f));    

        }
        else if (importindex == (((nowIndex + 1) % sceneList.Count) + sceneList.Count) % sceneList.Count)
        {
            //right
            StartCoroutine(transformChange(sceneList[importindex].transform, RightPosition, RightScale, 0.5f));    
        }
        else
        {
            //back
            StartCoroutine(transformChange(sceneList[importindex].transform, BackPosition, BackScale, 0.5f));    

        }
    }

    /// <summary>
    /// Uses unscaled time, so the move also runs while timeScale is 0. Each frame lerps from the
    /// current value, not from the start, by timer/duration, so the motion eases out. Once timer
    /// passes duration, Lerp clamps the factor to 1, and the last step lands exactly on the target.
    /// </summary>
    private IEnumerator transformChange(Transform trans, Vector3 pos, Vector3 scale, float duration)
    {
        float timer = 0;
        while (timer <= duration)
        {
            timer += Time.unscaledDeltaTime;
            trans.localPosition = Vector3.Lerp(trans.localPosition, pos, timer / duration);
            trans.localScale = Vector3.Lerp(trans.localScale, scale, timer / duration);

            yield return null;
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// Handles the ChooseScene notification registered in Awake; the sender must carry a
    /// _SceneButton. The log line runs before nowButton is replaced, so it shows the previous
    /// selection.
    /// </summary>
    void ChooseScene(NotificationCenter.Notification note)
    {
        Debug.LogError("NowButtonEnter____" + nowButton.data.Key);
        nowButton = note.sender.gameObject.GetComponent<_SceneButton>();

        // Clears the highlight on every button before turning it on for the selected one; each
        // button's outlineExtra is optional.
        for (int i = 0; i < sceneList.Count; i++)
        {
            sceneList[i].transform.GetComponent<_SceneButton>().outLine.enabled = false;
            if (sceneList[i].transform.GetComponent<_SceneButton>().outlineExtra!=null)
            {
                sceneList[i].transform.GetComponent<_SceneButton>().outlineExtra.SetActive(false);
            }
        }
        nowButton.outLine.enabled = true;
        if (nowButton.outlineExtra!=null)
        {
            nowButton.outlineExtra.SetActive(true);
        }

        // An unlocked scene shows the level list and refreshes it; a locked scene shows the unlock
        // panel.
        if (nowButton.data.isunlcok)
        {
            Debug.LogError("NowButton" + nowButton.data.isunlcok);
            levels.SetActive(true);
            SpecialTween spec = levels.GetComponent<SpecialTween>();
            spec.startCustomTweenDelay();
            buyUnlock.SetActive(false);
            UITween.HideTween("UnlockBuy");
            UITween.ShowTween("levelSelect");

            levelSelect.freshLevels();
        }
        else
        {
            Debug.LogError("NowButton" + nowButton.data.isunlcok);
            levels.SetActive(false);
            buyUnlock.SetActive(true);
            UITween.HideTween("levelSelect");
            UITween.ShowTween("UnlockBuy");
            needCoin.text = nowButton.needCoin;
            needMoney.text = nowButton.needMoney;
            Debug.Log(nowButton.data.usd);
            // Each unlock option appears only if the scene offers it: cash when data.money is
            // above 0, real money when usd is any string other than -1, and the ad button when
            // watchad is 1.
            if (nowButton.data.money>0)
            {
                coinObject.SetActive(true);
            }
            else
            {
                coinObject.SetActive(false);
            }
            if (nowButton.data.usd!="-1")
            {
                moneyObject.SetActive(true);
            }
            else
            {
                moneyObject.SetActive(false);

            }
            if (nowButton.data.watchad==1)
            {
                WatchADsReward.gameObject.SetActive(true);
            }
            else
            {
                WatchADsReward.gameObject.SetActive(false);

            }
        }

        oldButton = nowButton;
    }
    public void OnBack()
    {
        Loading.LoadScene("Garage", "Loading");
    }
    public void OnBuy()
    {
        BuyYes();
    }
    public void OnBuyByRealMoney()
    {
        Debug.Log(nowButton.data.paykey);
        SDKManager.Instance().BillItem(this, nowButton.data.paykey);
    }

    public void BackGarage()
    {
        ChangeScene.StartChange("Garage", 2.0f);
    }

    /// <summary>
    /// SDKComponent override. It applies the same unlock steps as the cash purchase but takes no
    /// in-game money.
    /// </summary>
    public override void BuySucceeded()
    {


        nowButton.data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = nowButton.data.Key;
        nowButton.LoadData(nowButton.data.Key);
        Debug.LogError("NowButton" + nowButton.data.Key);
        NotificationCenter.DefaultCenter.PostNotification(nowButton, "ChooseScene");

        MasterAudio.PlaySound("Buy");

    }
    /// <summary>
    /// A cash purchase succeeds when the balance is at least the price, so a balance of 500 buys a
    /// scene priced 500 and leaves 0. Otherwise it opens an info window that names GoShop, matching
    /// the method below.
    /// </summary>
    void BuyYes()
    {
        if (Main.Sington().GetUserData().money >= nowButton.data.money)
        {
            Main.Sington().GetUserData().money -= nowButton.data.money;
            nowButton.data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = nowButton.data.Key;
            nowButton.LoadData(nowButton.data.Key);
            Debug.LogError("NowButton" + nowButton.data.Key);
            NotificationCenter.DefaultCenter.PostNotification(nowButton, "ChooseScene");

            MasterAudio.PlaySound("Buy");
        }
        else
        {
            //Go to shop to buy
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false);

        }

    }
    void GoShop()
    {
		eeGames.Widget.WidgetManager.Instance.Push(eeGames.Widget.WidgetName.popShopInMenu, true);

    }

    /// <summary>
    /// Slot positions and scales used by sceneButtonIndex, applied as local position and scale.
    /// </summary>
    public Vector3 FrontPosition;
    public Vector3 FrontScale;
    public Vector3 LeftPosition;
    public Vector3 LeftScale;
    public Vector3 RightPosition;
    public Vector3 RightScale;
    public Vector3 BackPosition;
    public Vector3 BackScale;

    /// <summary>
    /// Index of the selected button. It is kept in 0..Count-1 after each step, though inside OnLeft
    /// and OnRight it is briefly outside that range.
    /// </summary>
    public int nowIndex;
}
