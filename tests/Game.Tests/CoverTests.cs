/*
 * Drives the Cover and Garage scenes through GameTest's frame loop. It covers the sound and music
 * toggles against the saved volumes, the setting panel opened and closed by tap, the delayed scene
 * changes, the playlist started on load, and the coin text following the money.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CoverTests : GameTest {
	[Fact]
	public void TogglesShowTheSavedVolumesAndSetThem () {
		// Set before the load so Cover starts from a zero mixer volume, which leaves the sound
		// toggle off.
		PersistentAudioSettings.MixerVolume = 0f;
		Load ("Cover");
		Run (0.1f);
		Cover cover = Find<Cover> ();
		Assert.False (cover.sound.isOn);
		Assert.True (cover.music.isOn);
		// Setting isOn raises onValueChanged at once, so the volumes are written without running a
		// frame.
		cover.music.isOn = false;
		cover.sound.isOn = true;
		Assert.Equal (0f, PersistentAudioSettings.MusicVolume);
		Assert.Equal (1f, PersistentAudioSettings.MixerVolume);
	}

	[Fact]
	public void SettingsOpenAgainWithOneTapAfterClosing () {
		Load ("Cover");
		Cover cover = Find<Cover> ();
		cover.OnSetting ();
		// Closed before any frame runs, yet the next single OnSetting must still open it.
		cover.OnCloseSetting ();
		Run (0.4f);
		Assert.Equal (0f, Scale ("Setting"));
		cover.OnSetting ();
		Run (0.4f);
		Assert.Equal (1f, Scale ("Setting"));
		// A third tap while open closes it again.
		cover.OnSetting ();
		Run (0.4f);
		Assert.Equal (0f, Scale ("Setting"));
	}

	[Fact]
	public void HelpAndPlayChangeScene () {
		Load ("Cover");
		Find<Cover> ().OnHelp ();
		// Cover still shows at 1.9 s and Help at 2.1 s, so the change falls between them.
		Run (1.9f);
		Assert.Equal ("Cover", SceneManager.GetActiveScene ().name);
		Run (0.2f);
		Assert.Equal ("Help", SceneManager.GetActiveScene ().name);
		Load ("Cover");
		Find<Cover> ().OnPlayer ();
		Run (0.1f);
		Assert.Equal ("Loading", SceneManager.GetActiveScene ().name);
		Run (1f);
		Assert.Equal ("Garage", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void MusicStartsUnlessThatPlaylistAlreadyPlays () {
		MasterAudio.OnlyPlaylistController.PlaylistName = "Cover";
		MasterAudio.OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
		Assert.DoesNotContain ("Playlist", Log (() => { Load ("Cover"); Run (0.2f); }));
		// Another playlist that is still playing makes Cover start its own; the same name when
		// stopped also does.
		MasterAudio.OnlyPlaylistController.PlaylistName = "Garage";
		Assert.Contains ("Playlist: Cover", Log (() => { Load ("Cover"); Run (0.2f); }));
		MasterAudio.OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped;
		Assert.Contains ("Playlist: Cover", Log (() => { Load ("Cover"); Run (0.2f); }));
	}

	[Fact]
	public void CoinsFollowTheMoneyAndTheShopButtonChangesScene () {
		Load ("Garage");
		Coins coins = Find<Coins> ();
		User.money = 1234;
		Run (0.6f);
		Assert.Equal ("1234", coins.text.text);
		coins.OnShop ();
		Run (2.1f);
		Assert.Equal ("Shop", SceneManager.GetActiveScene ().name);
	}
}
