/*
 * Runs the vehicle garage screen. Start builds a list of car records from the "Car" schema,
 * instantiates one display model per car under busSpace, selects the player's current car and
 * registers for the paint, wheel and board change notifications. nowCar indexes cars, carShows and
 * toggles alike. FreashPage redraws everything for that index: arrow buttons, visible model, lock
 * overlay, item lists, prices and performance bars. Unlocking and upgrading are paid with in-game
 * money, a real-money purchase answered in BuySucceeded, or a rewarded ad answered in
 * OnRewardAdCompleted; each path changes the car record and then calls FreashPage.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using eeGames.Widget;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using System.Linq;
public class Garage : SDKComponent {

	public List<GDECarData> cars = new List<GDECarData>();

	public List<GameObject> carShows = new List<GameObject>();
	public List<string> carskeys = new List<string>();
	public int nowCar;
    public Transform busSpace;
	public Transform ccamera;

	public GameObject rightButton;
	public GameObject leftButton;

	public Toggle[] toggles;

	public Text carNeedMoney;

    public Text purcharMotorPrice;

    public string itemTypeName = "MotorCycle";

    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl borads;

    /// <summary>
    /// Local x of a level dot at 100 percent; a dot is placed at this value times its percentage.
    /// </summary>
    public float dotFullPositionX = 90.0f;
    public Image speedLevelDot;
    public Slider speedLevel;
    public Slider speedMaxLevel;

    public Slider speedLevel1;
    public Slider speedMaxLevel1;

    public Image speedLevelFillImage;
    public Image speedMaxLevelFillImage;

    public Image levelFill;
    public Image handLevelDot;

    public Slider handlLevel;
    public Slider handlMaxLevel;

    public Slider handlLevel1;
    public Slider handlMaxLevel1;

    public Image handlLevelFillImage;
    public Image handlMaxLevelFillImage;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    /// <summary>
    /// A dot is hidden once its percentage reaches 1 minus this offset, which is 0.9 with the
    /// default.
    /// </summary>
    public float maxFullPercentOffset = 0.1f;
    /// <summary>
    /// Speed and handling values are divided by these to give bar percentages.
    /// </summary>
    public float fullSpeedValue = 70.0f;
    public float fullHandleValue = 60.0f;

    /// <summary>
    /// Tracks whether the CarLock overlay is showing. It starts true so FreashPage hides the
    /// overlay the first time an unlocked car is shown, and the tween runs only when the lock state
    /// changes.
    /// </summary>
    bool isnowPageLock = true;


    public GameObject daily;

    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgradeButton;

    /// <summary>
    /// Cached ItemBuyButton components of the current car's paint and wheel items, rebuilt by
    /// FreashPage and scanned by PaintClick and WheelClick.
    /// </summary>
    public List<ItemBuyButton> paintLists = new List<ItemBuyButton>();
    public List<ItemBuyButton> wheelLists = new List<ItemBuyButton>();

    public bool inPaintPanelShow = true;

    public float shakeUnlockScaleDuration = 0.5f;
	public float shakeUnlockScaleStrenght = 0.25f;




    public bool removeAdWithFullUpgrade;
	public bool unlockAllEquipmentWithFullUpgrade;

	public bool removeAdWithPurchaseMoto;
	public bool unlockAllEquipmentWithPurchaseMoto;


	public Button motoCoinUnlock;
	public Button motoUnlockStoreItem;



	void Start () {

		carskeys = Main.Sington ().GetKeysBySchema ("Car");

		for (int i=0;i<carskeys.Count;i++) {
			GDECarData car;
			// Every key adds an entry to cars in key order, so a car's index also picks its
			// display model and its toggle.
			GDEDataManager.DataDictionary.TryGetCustom (carskeys [i], out car);
            
			cars.Add (car);
		}

		for (int i = 0; i < cars.Count; i++) {
			GameObject b = (GameObject)Instantiate (Resources.Load ("ShowBus/"+cars[i].toshow));
			b.transform.SetParent (busSpace,false);
			carShows.Add (b);

            // nowCar stays 0 if no car key equals the saved current car.
            if(cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
		}

        // toggles must have an entry at nowCar; carClick then opens the car tab.
        toggles[nowCar].isOn = true;
        carClick();


		// Each notification name matches a handler method below that takes a Notification.
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");



        // The daily bonus panel is pushed when DailyBonusCtrl.IsGot returns false.
        if (DailyBonusCtrl.IsGot() == false )
        {
            WidgetManager.Instance.Push(WidgetName.DailyPanel_W, true, true);
        }

		FreshCarUnlock ();

	}


	public void OnRealMoneyBuy()
    {
		// Bills the current car's buy-it-now item; the result comes back through BuySucceeded.
		SDKManager.Instance ().BillItem (this ,GetNowCar().buyItNowKey);

	}

	public override void BuySucceeded ()
	{
		// One billing callback serves two purchases: a locked car becomes unlocked, and an
		// unlocked one jumps to the top level of 5.
		if (!GetNowCar ().isunlcok) {
			
			GetNowCar ().isunlcok = true;
			FreshCarUnlock ();
			FreashPage ();
			MasterAudio.PlaySound ("Buy");
            
		} else {
			cars [nowCar].nowLevel = 5;
			FreashPage ();
			MasterAudio.PlaySound ("upgrade");
		
            
		}
    }
	public void UnlockNowCarAllEquipment ()
	{
		// Unlocks every wheel and paint item of the current car; boards are left as they are.
		for (int i = 0; i < cars [nowCar].wheel_list.Count; i++) {
			cars [nowCar].wheel_list [i].isunlcok = true;
		}
		for (int i = 0; i < cars [nowCar].paint_list.Count; i++) {
			cars [nowCar].paint_list [i].isunlcok = true;
		}
	}

	public void Play(){

		// A locked car cannot be taken into play; the selected car's key is saved before the scene
		// change.
		if (!(cars [nowCar].isunlcok)) {
			return;
		}

		Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
		ChangeScene.StartChange ("SceneSelect", 2f);
    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender is cast to ItemBuyButton, so these notifications must come from one.
        // FreashPartyBusSurface is then posted for listeners to repaint the model.
        GetNowCar().nowpaint = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("Paint");
	}

    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate");
    }
    void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate");
    }

    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }


	public void OnBack()
    {
		ChangeScene.StartChange ("Cover", 2f);
    }

	public void FreashPage()
    {
        // The arrows hide at the ends of the list, which keeps stepping within 0 and cars.Count -
        // 1.
        if (nowCar == 0) {
            leftButton.SetActive(false);
        } else {
            leftButton.SetActive(true);
        }

        if (nowCar == cars.Count-1) {
            rightButton.SetActive(false);
        } else {
            rightButton.SetActive(true);
        }
		
		// Only the selected car's model stays active.
		for (int i=0;i<carShows.Count;i++)
        {
			carShows [i].gameObject.SetActive (false);
        }

        carShows [nowCar].gameObject.SetActive (true);

		if (cars [nowCar].isunlcok ) {
			if (isnowPageLock) {
				UITween.HideTween ("CarLock");
				isnowPageLock = false;
			}

		} else {
				if (!isnowPageLock) {
					UITween.ShowTween ("CarLock");
					isnowPageLock = true;
				}
		}

        // Item lists are rebuilt for the selected car, and their button components are cached for
        // the tab handlers.
        paints.CreatList(cars[nowCar].paint_list);
        paintLists.Clear();
        foreach (GameObject gobj in paints.list)
            paintLists.Add(gobj.GetComponent<ItemBuyButton>());

        wheels.CreatList(cars[nowCar].wheel_list);
        wheelLists.Clear();
        foreach (GameObject gobj in wheels.list)
            wheelLists.Add(gobj.GetComponent<ItemBuyButton>());

       borads.CreatList(cars [nowCar].borad_list);

        upDateNeedMoney.text = string .Empty+cars [nowCar].upDateMoney;
        fullDateNeedMoney.text = "$0.99";

        // Level 5 is the top, and the upgrade button is hidden from there on.
        if (cars [nowCar].nowLevel >= 5)
		{
            UITween.HideTween("UpgradeButton");
        }
		else
		{
            UITween.ShowTween("UpgradeButton");
        }
        

        // Speed 40, speedAdd 5 and nowLevel 2 give 50 now, and 40 + 5 × 5 = 65 at the top level.
        float speedlevelValue =cars [nowCar].speed +cars [nowCar].nowLevel*cars [nowCar].speedAdd;
        float speedmaxlevelValue = cars [nowCar].speed + 5 * cars [nowCar].speedAdd;

        float handllevelValue = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float handlmaxlevelValue = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;
        FreshPerformanceSlot(speedlevelValue, speedmaxlevelValue, handllevelValue, handlmaxlevelValue, cars[nowCar].nowLevel);

		carNeedMoney.text = string .Empty+ cars [nowCar].money;

        purcharMotorPrice.text = "$" + cars[nowCar].buyItNowPrice;
    }

    void FreshPerformanceSlot(
        float speedlevelValue,
        float speedmaxlevelValue,
        float handllevelValue,
        float handlmaxlevelValue, float level)
    {
        // With fullSpeedValue 70, 50 becomes about 0.714 and 65 about 0.929; values above the full
        // value give percentages over 1.
        var speedValuePercent = speedlevelValue/ fullSpeedValue;
        var speedMaxValuePercent = speedmaxlevelValue / fullSpeedValue;
        var handlePercent = handllevelValue/ fullHandleValue;
        var handleMaxPercent = handlmaxlevelValue/ fullHandleValue;

        if (speedLevel != null)
        {
            speedLevel.value = speedLevel1.value = speedValuePercent;
        }
        if (speedLevelFillImage != null)
        {
            speedLevelFillImage.fillAmount = speedValuePercent;
        }

        if (speedMaxLevel != null)
        {
            speedMaxLevel.value = speedMaxLevel1.value = speedMaxValuePercent;
        }

        if (speedMaxLevelFillImage != null)
        {
            speedMaxLevelFillImage.fillAmount = speedMaxValuePercent;
        }
        if (levelFill != null)
        {
            // The level bar fills in fifths, so level 3 gives 0.6.
            levelFill.fillAmount = level/ 5.0f;
        }
        if (speedLevelDot != null)
        {
            // With the default offset of 0.1, a percentage of 0.9 or more hides the dot; 0.714
            // places it at x = 90 × 0.714 ≈ 64.3.
            if (speedValuePercent >= 1.0f - maxFullPercentOffset)
            {
                speedLevelDot.enabled = false;
            }
            else
            {
                var pos = speedLevelDot.rectTransform.localPosition;
                pos.x = dotFullPositionX * speedValuePercent;
                speedLevelDot.rectTransform.localPosition = pos;
                speedLevelDot.enabled = true;
            }
        }

        if (handlLevel != null)
        {
            handlLevel.value = handlLevel1.value = handlePercent;
        }
        if (handlLevelFillImage != null)
        {
            handlLevelFillImage.fillAmount = handlePercent;
        }
        if (handlMaxLevel != null)
        {
            handlMaxLevel.value = handlMaxLevel1.value = handleMaxPercent;
        }
        if (handlMaxLevelFillImage != null)
        {
            handlMaxLevelFillImage.fillAmount = handleMaxPercent;
        }

        if (handLevelDot != null)
        {
            if (handlePercent >= 1.0f - maxFullPercentOffset)
            {
                handLevelDot.enabled = false;
            }
            else
            {
                var pos = handLevelDot.rectTransform.localPosition;
                pos.x = dotFullPositionX * handlePercent;
                handLevelDot.rectTransform.localPosition = pos;
                handLevelDot.enabled = true;
            }

        }
    }

    public void OnFullUpdate()
	{
		Debug.Log (GetNowCar ().fullUpdatekey);
		// The result arrives in OnRewardAdCompleted, which sets the car to the full level.
		SDKManager.Instance ().WatchRewardAd (this);
    }
	public override void OnRewardAdCompleted ()
	{
		cars [nowCar].nowLevel = 5;
		FreashPage ();
		MasterAudio.PlaySound ("upgrade");

	}

    public void OnClickUpdate() {
        UpgradeYes();
    }

    void UpgradeYes()
    {
        // Money is compared against the upgrade cost, which is then subtracted truncated to int.
        // When money is short, an info window offers the shop and is given the "GoShop" name.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= (int)cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();

            MasterAudio.PlaySound("Buy");

        }
        else {
			InfoWindowsCtrl.AddInfo (this.gameObject, "Not enough cash!\n"+"Do you want to buy some?", "GoShop", false, string.Empty);
        }
    }

	public void OnWatchAdUpdateLevel()
	{
		
		// Raises the level without charging money.
		cars[nowCar].nowLevel++;
		FreashPage();

		MasterAudio.PlaySound("upgrade");

	
	}

    public void BuyCar() {
        BuyCarYes();
    }

    void BuyCarYes()
    {
        // Same check as upgrading, but with the car's price; FreshCarUnlock then removes the car's
        // lock icon.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= (int)cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            FreshCarUnlock();

            MasterAudio.PlaySound("Buy");

        }
        else
        {
			InfoWindowsCtrl.AddInfo (this.gameObject, "Not enough cash!\n"+"Do you want to buy some?", "GoShop", false, string.Empty);
        }
    }

	void GoShop()
    {
		// Opens the in-menu shop popup; the method's name matches the "GoShop" string passed to
		// InfoWindowsCtrl.AddInfo.
		WidgetManager.Instance.Push(WidgetName.popShopInMenu, true, true);
    }

	public void OnLeft()
    {
		// Stepping past either end is clamped, then the page is redrawn and any open info windows
		// are cleared.
		nowCar--;
		if (nowCar < 0) {
			nowCar = 0;
		}
		FreashPage ();
		InfoWindowsCtrl.ClearInfo ();
	}

	public void OnRight()
    {
		nowCar++;
		if (nowCar == cars.Count) {
			nowCar--;
		}
        InfoWindowsCtrl.ClearInfo();
        FreashPage();
        
	}

	private void FreshCarUnlock()
    {
		// Toggle i stands for cars[i], so there must be no more toggles than cars. A lock icon is
		// only hidden here and never shown again.
		for (int i = 0; i < toggles.Length; i++) {
            Debug.Log("toggles[i])"+i + "___________________________________");

            if (cars [i].isunlcok ) {
				toggles [i].transform.FindChild ("lock").gameObject.SetActive (false);
			}
		}
	}

	public void OnCarIndex(int _index)
	{
		// Out-of-range indices are clamped, so 7 with five cars selects index 4.
		_index = Mathf.Clamp(_index,0,cars.Count - 1);
		nowCar = _index;
		FreashPage();
	}

    public void UpgradeClick()
    {
        // Each tab shows its own banner, hides the others and marks only its own button as chosen.
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("UpgradeBanner");

		UITween.HideTween ("CarBanner");

		upgradeButton.SetChoosed (true);
		paintButton.SetChoosed (false);
		wheelButton.SetChoosed (false);

        WatchAdToUnlockItem.RemoveSinggleton();
    }

    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");
		UITween.HideTween ("CarBanner");

		upgradeButton.SetChoosed (false);
		paintButton.SetChoosed (true);
		wheelButton.SetChoosed (false);
        // Each paint item marked selected is clicked again with OnClick(false) when the tab opens.
        foreach (var item in paintLists)
            if (item.data.isSelected)
            {
                item.OnClick(false);
                Debug.Log("___________________________paint_________");


            }

    }
    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");
		UITween.HideTween ("CarBanner");

		upgradeButton.SetChoosed (false);
		paintButton.SetChoosed (false);
		wheelButton.SetChoosed (true);
        foreach (var item in wheelLists)
            if (item.data.isSelected)
            {
                item.OnClick(false);
                Debug.Log("___________________________wheel_________");
            }

    }

    public void BoardClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BoardBanner");
        // Buttons are found by their scene object names; the chosen tab turns white and the others
        // half grey.
        GameObject.Find("BoardButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("PaintButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        GameObject.Find("WheelButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    }
	// Update is called once per frame
	void Update () {
	
	}

	public void carClick()
    {
		UITween.ShowTween ("CarBanner");
		UITween.HideTween("PaintBanner");
		UITween.HideTween("WheelBanner");
		UITween.HideTween("UpgradeBanner");

		upgradeButton.SetChoosed (false);
		paintButton.SetChoosed (false);
		wheelButton.SetChoosed (false);

		WatchAdToUnlockItem.RemoveSinggleton();
	}


	public void ShakeBoatUnlockButtons(Button evt) {

		// Running tweens are killed and the scale reset to one first, so repeated shakes do not
		// leave the buttons at a shaken size.
		DOTween.Kill(motoCoinUnlock.transform);
		
		motoCoinUnlock.transform.localScale = Vector3.one;
		
		
		motoCoinUnlock.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);


		DOTween.Kill(motoUnlockStoreItem.transform);
		
		motoUnlockStoreItem.transform.localScale = Vector3.one;
		
		
		motoUnlockStoreItem.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);

	}


}
