/*
 * Tests the stage-select screen. Open loads the scene and caches its _SceneSelect in select, and
 * Stage edits stage records in the shared game data, either before Open or between clicks.
 * Buttons, icons and the purchase panel are then driven through their click handlers, and the
 * tests check the selected index, the current scene, the prices, the unlock flags and the level
 * icons.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageTests : GameTest {
	/// <summary>
	/// Holds the _SceneSelect found by the most recent Open; reopening replaces it with the
	/// instance from the newly loaded scene.
	/// </summary>
	_SceneSelect select;

	/// <summary>
	/// Runs the loaded scene for 0.1 seconds before the lookup, so the screen's state has been
	/// built when it is found and cached.
	/// </summary>
	_SceneSelect Open () {
		Load ("SceneSelect");
		Run (0.1f);
		return select = Find<_SceneSelect> ();
	}

	/// <summary>
	/// Returns the game-data record itself, so setting isunlcok on it changes what the screen reads
	/// when it is next opened or clicked.
	/// </summary>
	static GDESceneDataData Stage (string key) {
		GDESceneDataData data;
		Main.Sington ().GetGameDate ().TryGetCustom (key, out data);
		return data;
	}

	/// <summary>
	/// Icons are found by slot name, so Icon (1) is the first slot and its level number depends on
	/// the chosen stage.
	/// </summary>
	static _LevelIcon Icon (int i) { return Get<_LevelIcon> ("Level" + i); }

	[Fact]
	public void TheFrontStageIsAnUnlockedOneAndLeftAndRightWrap () {
		// With Scene1 locked and Scene3 unlocked, the screen opens on index 2. OnRight wraps from
		// 2 to 0, and two OnLeft calls go from 0 to 2 and then to 1.
		Stage ("Scene1").isunlcok = false;
		Stage ("Scene3").isunlcok = true;
		Open ();
		Assert.Equal (2, select.nowIndex);
		Assert.Equal ("Scene3", User.nowScene);
		select.OnRight ();
		Assert.Equal (0, select.nowIndex);
		Assert.Equal ("Scene1", select.nowButton.data.Key);
		select.OnLeft ();
		select.OnLeft ();
		// The 0.6 seconds let the slide finish before the stage positions and scales are compared.
		Run (0.6f);
		Assert.Equal (1, select.nowIndex);
		Assert.Equal ("Scene2", User.nowScene);
		Assert.Equal (select.FrontPosition, select.sceneList [1].transform.localPosition);
		Assert.Equal (select.LeftPosition, select.sceneList [0].transform.localPosition);
		Assert.Equal (select.RightScale, select.sceneList [2].transform.localScale);
	}

	[Fact]
	public void AnUnlockedStageShowsItsLevelsAndALockedOneItsPrices () {
		Open ();
		Assert.True (select.levels.activeSelf);
		Assert.False (select.buyUnlock.activeSelf);
		// Clicking locked Scene2 swaps the level list for the purchase panel, which shows both
		// prices and the ad button.
		Get<_SceneButton> ("Scene2").OnClick ();
		Assert.False (select.levels.activeSelf);
		Assert.True (select.buyUnlock.activeSelf);
		Assert.Equal ("800", select.needCoin.text);
		Assert.Equal ("1.99", select.needMoney.text);
		Assert.True (select.coinObject.activeSelf);
		Assert.True (select.moneyObject.activeSelf);
		Assert.True (select.WatchADsReward.gameObject.activeSelf);
		Assert.True (Get<_SceneButton> ("Scene2").lockImage.gameObject.activeSelf);
		// For Scene3 the money price and the ad button are hidden, but the click still makes it
		// the current scene.
		Get<_SceneButton> ("Scene3").OnClick ();
		Assert.False (select.moneyObject.activeSelf);
		Assert.False (select.WatchADsReward.gameObject.activeSelf);
		Assert.Equal ("Scene3", User.nowScene);
	}

	[Fact]
	public void StagesUnlockWithCoinsRealMoneyOrAnAd () {
		Open ();
		Get<_SceneButton> ("Scene3").OnClick ();
		// The coin purchase of Scene3 leaves it locked and shows the info window, whose Yes opens
		// the shop popup.
		select.OnBuy ();
		Assert.False (Stage ("Scene3").isunlcok);
		Get<InfoWindowsCtrl> ("InfoWindow").OnYes ();
		Assert.NotNull (GameObject.Find ("popShopInMenu"));
		Get<_SceneButton> ("Scene2").OnClick ();
		Assert.Contains ("Sound: Buy", Log (select.OnBuy));
		Assert.True (Stage ("Scene2").isunlcok);
		// Scene2 costs 800 coins, so ending at 200 means the player began with 1000.
		Assert.Equal (200, User.money);
		Assert.True (select.levels.activeSelf);
		Assert.False (Get<_SceneButton> ("Scene2").lockImage.gameObject.activeSelf);

		Get<_SceneButton> ("Scene3").OnClick ();
		select.OnBuyByRealMoney ();
		Assert.False (Stage ("Scene3").isunlcok);
		// The real-money purchase unlocks the stage only once the SDK manager reports answerPaid.
		SDKManager.Instance ().answerPaid = true;
		select.OnBuyByRealMoney ();
		Assert.True (Stage ("Scene3").isunlcok);

		// The ad route is checked on a freshly loaded screen. Its click leaves Scene2 unlocked and
		// current, with its levels showing.
		Open ();
		Get<_SceneButton> ("Scene2").OnClick ();
		select.WatchADsReward.OnClick ();
		Assert.True (Stage ("Scene2").isunlcok);
		Assert.Equal ("Scene2", User.nowScene);
		Assert.True (select.levels.activeSelf);
	}

	[Fact]
	public void LevelsOfTheStageShowLocksAndStarsAndOnlyUnlockedOnesPlay () {
		Open ();
		// In Scene1 the first slot holds level 1, unlocked with two stars lit, and the second slot
		// is locked.
		Assert.Equal (1, Icon (1).level);
		Assert.False (Icon (1).islock);
		Assert.True (Icon (1).stars [1].enabled);
		Assert.False (Icon (1).stars [2].enabled);
		Assert.True (Icon (2).lockimage.gameObject.activeSelf);
		Stage ("Scene2").isunlcok = true;
		Get<_SceneButton> ("Scene2").OnClick ();
		// Scene2's slots begin at level 4, so slot 3 holds level 6.
		Assert.Equal (4, Icon (1).level);
		Assert.Equal (6, Icon (3).level);
		Assert.True (Icon (1).stars [2].enabled);
		GDELevelDataData level;
		Main.Sington ().GetGameDate ().TryGetCustom ("Level6", out level);
		// Clearing Level6's belongscene and clicking again hides the third slot, so a stage lists
		// only the levels whose belongscene matches it.
		level.belongscene = "";
		Get<_SceneButton> ("Scene2").OnClick ();
		Assert.False (select.levelSelect.levelList [2].activeSelf);
		// A locked icon leaves the select scene active after 1.2 seconds. An unlocked one sets
		// nowlevel at once and loads ingame within that time.
		Icon (2).OnClick ();
		Run (1.2f);
		Assert.Equal ("SceneSelect", SceneManager.GetActiveScene ().name);
		Icon (1).OnClick ();
		Assert.Equal (4, User.nowlevel);
		Run (1.2f);
		Assert.Equal ("ingame", SceneManager.GetActiveScene ().name);
	}
}
