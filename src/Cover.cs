/*
 * Runs the title screen. It plays the intro tween, keeps the music and sound toggles in step with
 * PersistentAudioSettings, and opens and closes the settings panel. It also moves to the help
 * scene or loads the garage.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.UI;
public class Cover : MonoBehaviour {

	public Toggle music;
	public Toggle sound;

	bool isSettingOpen;

	void Start () {
		UITween.ShowTween ("Cover");

		// Only a stored volume of exactly 0 switches a toggle off; any other value leaves the
		// toggle as set in the scene.
		if (PersistentAudioSettings.MixerVolume == 0f) {
			sound.isOn = false;
		}

		if (PersistentAudioSettings.MusicVolume == 0f) {
			music.isOn = false;
		}
    }



    public void OnSound(bool ison)
    {
		
		if (ison) {
			// Each volume is all or nothing: on sets it to 1 and off sets it to 0.
			PersistentAudioSettings.MixerVolume = 1f;
		} else {
			PersistentAudioSettings.MixerVolume = 0f;
		}
	}

	public void OnMusic(bool ison)
    {
		if (ison) {
			PersistentAudioSettings.MusicVolume = 1f;
		} else {
			PersistentAudioSettings.MusicVolume = 0f;
		}
	}

	/// <summary>
	/// Toggles the settings panel; OnCloseSetting hides it and clears isSettingOpen.
	/// </summary>
	public void OnSetting()
    {
		if (!isSettingOpen) {
			isSettingOpen = true;
			UITween.ShowTween ("Setting");
		} else {
			isSettingOpen = false;
			UITween.HideTween ("Setting");

		}
	}

	public void OnCloseSetting()
    {
		isSettingOpen = false;
		UITween.HideTween ("Setting");
	}

	public void OnHelp()
    {
        ChangeScene.StartChange ("Help", 2f);
	}

	public void OnPlayer()
    {
		Loading.LoadScene ("Garage", "Loading", false);
    }


}
