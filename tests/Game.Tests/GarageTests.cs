/*
 * Checks the garage scene: browsing cars 0 to 2 by arrows, toggles and the saved choice, buying
 * with coins or a paid answer, upgrades, paint, wheel and board items, and Play and Back. The
 * money traces start from the shipped 1000 coins, so the 800-coin car leaves 200 and one upgrade
 * leaves 800.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest {
	Garage garage;

	/// <summary>
	/// Keeps the Garage in the field that Lock reads, so Open must come first.
	/// </summary>
	Garage Open () {
		Load ("Garage");
		Run (0.1f);
		return garage = Find<Garage> ();
	}

	/// <summary>
	/// The lock badge is a child named lock under the car's toggle.
	/// </summary>
	GameObject Lock (int car) { return garage.toggles [car].transform.FindChild ("lock").gameObject; }

	[Fact]
	public void TheCarTogglesAreOneGroup () {
		Open ();
		// Program.Command reaches the object by name; turning one toggle on turns the other off.
		Program.Command ("Toggle1.set_isOn true");
		Assert.False (garage.toggles [0].isOn);
		Program.Command ("Toggle0.set_isOn true");
		Assert.False (garage.toggles [1].isOn);
		Assert.Equal (0, garage.nowCar);
	}

	[Fact]
	public void BrowsingShowsEachCarsLockPricesAndStats () {
		Open ();
		Assert.False (garage.leftButton.activeSelf);
		Assert.False (Lock (0).activeSelf);
		garage.OnRight ();
		Run (0.4f);
		Assert.Equal (1, garage.nowCar);
		Assert.True (garage.carShows [1].activeSelf);
		Assert.False (garage.carShows [0].activeSelf);
		Assert.Equal (1f, Scale ("CarLock"));
		Assert.True (Lock (1).activeSelf);
		// Car 1 costs 800 coins or $1.99, and the three bars are compared to 4 decimal places.
		Assert.Equal ("800", garage.carNeedMoney.text);
		Assert.Equal ("$1.99", garage.purcharMotorPrice.text);
		Assert.Equal ((35f + 5f) / 70f, garage.speedLevel.value, 4);
		Assert.Equal ((35f + 25f) / 70f, garage.speedMaxLevel.value, 4);
		Assert.Equal ((25f + 4f) / 60f, garage.handlLevel.value, 4);
		// Right stops at car 2 and hides its arrow; three lefts stop at car 0, and an index of 9
		// also gives car 2.
		garage.OnRight ();
		garage.OnRight ();
		Assert.Equal (2, garage.nowCar);
		Assert.False (garage.rightButton.activeSelf);
		garage.OnLeft ();
		garage.OnLeft ();
		garage.OnLeft ();
		Run (0.4f);
		Assert.Equal (0, garage.nowCar);
		Assert.Equal (0f, Scale ("CarLock"));
		garage.OnCarIndex (9);
		Assert.Equal (2, garage.nowCar);
	}

	[Fact]
	public void TheSavedCarIsShownFirst () {
		// Saved names count from Car1, so Car3 is index 2 and costs 5000.
		User.nowcar = "Car3";
		Open ();
		Assert.Equal (2, garage.nowCar);
		Assert.True (garage.toggles [2].isOn);
		Assert.Equal ("5000", garage.carNeedMoney.text);
	}

	[Fact]
	public void BuyingWithCoinsUnlocksOrOpensTheShopOffer () {
		Open ();
		garage.OnRight ();
		Assert.Contains ("Sound: Buy", Log (garage.BuyCar));
		Assert.True (garage.GetNowCar ().isunlcok);
		Assert.Equal (200, User.money);
		Assert.False (Lock (1).activeSelf);
		garage.OnRight ();
		// Car 2 needs 5000 with only 200 left, so nothing is bought and an InfoWindow asks; its
		// Yes opens the shop popup.
		garage.BuyCar ();
		Assert.False (garage.GetNowCar ().isunlcok);
		Assert.Equal (200, User.money);
		Get<InfoWindowsCtrl> ("InfoWindow").OnYes ();
		Assert.NotNull (GameObject.Find ("popShopInMenu"));
		garage.BuyCar ();
		garage.OnLeft ();
		Run (0.1f);
		Assert.Null (GameObject.Find ("InfoWindow"));
	}

	[Fact]
	public void UpgradesWithCoinsAdsAndTheFullUpgrade () {
		Open ();
		garage.OnClickUpdate ();
		Assert.Equal (2, garage.GetNowCar ().nowLevel);
		Assert.Equal (800, User.money);
		garage.OnWatchAdUpdateLevel ();
		Assert.Equal (3, garage.GetNowCar ().nowLevel);
		// 100 coins is short of the 200 an upgrade took above, so the level stays and an
		// InfoWindow opens.
		User.money = 100;
		garage.OnClickUpdate ();
		Assert.Equal (3, garage.GetNowCar ().nowLevel);
		Assert.NotNull (GameObject.Find ("InfoWindow"));
		// The full upgrade reaches level 5, hides the upgrade button and fills the bar.
		garage.OnFullUpdate ();
		Run (0.4f);
		Assert.Equal (5, garage.GetNowCar ().nowLevel);
		Assert.Equal (0f, Scale ("UpgradeButton"));
		Assert.Equal (1f, garage.levelFill.fillAmount);
	}

	[Fact]
	public void RealMoneyBuyNeedsAPaidAnswer () {
		Open ();
		garage.OnRight ();
		// With no paid answer the store logs the failure under the car's 1-based name and nothing
		// unlocks.
		Assert.Contains ("car2 not bought", Log (garage.OnRealMoneyBuy));
		Assert.False (garage.GetNowCar ().isunlcok);
		SDKManager.Instance ().answerPaid = true;
		garage.OnRealMoneyBuy ();
		Assert.True (garage.GetNowCar ().isunlcok);
		Assert.Equal (1, garage.GetNowCar ().nowLevel);
		// A second paid buy on the now unlocked car raises it to level 5, and neither buy takes
		// coins.
		garage.OnRealMoneyBuy ();
		Assert.Equal (5, garage.GetNowCar ().nowLevel);
		Assert.Equal (1000, User.money);
	}

	[Fact]
	public void ItemsAreStoredOnTheCarThroughTheirNotifications () {
		Open ();
		garage.PaintClick ();
		Run (0.4f);
		Assert.True (garage.paintButton.choosed);
		Assert.False (garage.wheelButton.choosed);
		Assert.Equal (1f, Scale ("PaintBanner"));
		Assert.Equal (0f, Scale ("CarBanner"));
		ItemBuyButton second = garage.paintLists [1];
		// Clicking a locked item leaves the first paint stored.
		second.OnClick (true);
		Assert.Equal ("Car1Paint1", garage.GetNowCar ().nowpaint.Key);
		second.data.isunlcok = true;
		Assert.Contains ("Sound: Paint", Log (() => second.OnClick (true)));
		Assert.Same (second.data, garage.GetNowCar ().nowpaint);
		Assert.False (garage.paintLists [0].data.isSelected);
		// With nowpaint cleared, reopening the paint tab stores the still selected second item
		// again.
		garage.GetNowCar ().nowpaint = null;
		garage.PaintClick ();
		Assert.Same (second.data, garage.GetNowCar ().nowpaint);
		garage.WheelClick ();
		Assert.True (garage.wheelButton.choosed);
		Assert.Equal ("Car1Wheel1", garage.GetNowCar ().nowwheel.Key);
		garage.BoardClick ();
		// The chosen tab's button turns white and the others are dimmed to red 0.5.
		Assert.Equal (Color.white, Get<Image> ("BoardButton").color);
		Assert.Equal (0.5f, Get<Image> ("PaintButton").color.r);
		// A board item plays the wheel sound and leaves the paint as it was.
		Assert.Contains ("Sound: WheelUpdate", Log (() => GameObject.Find ("Car1Board1").GetComponent<ItemBuyButton> ().OnClick (true)));
		Assert.Same (second.data, garage.GetNowCar ().nowpaint);
	}

	[Fact]
	public void PlayTakesAnUnlockedCarToTheStageSelect () {
		Open ();
		Assert.NotNull (GameObject.Find ("DailyPanel_W"));
		garage.OnRight ();
		// Car 1 is locked, so Play stays in the garage and the saved car is unchanged.
		garage.Play ();
		Run (2.1f);
		Assert.Equal ("Garage", SceneManager.GetActiveScene ().name);
		Assert.Equal ("Car1", User.nowcar);
		garage.OnLeft ();
		garage.Play ();
		Run (2.1f);
		Assert.Equal ("SceneSelect", SceneManager.GetActiveScene ().name);
		// Marks today's bonus as taken, so the reopened garage shows no daily panel.
		PlayerPrefs.SetString ("DailyBonusDay", DateTime.Now.ToString ("yyyy-MM-dd"));
		Open ().OnBack ();
		Assert.Null (GameObject.Find ("DailyPanel_W"));
		Run (2.1f);
		Assert.Equal ("Cover", SceneManager.GetActiveScene ().name);
	}
}
