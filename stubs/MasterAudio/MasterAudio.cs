// Replacement for the MasterAudio package. There is no audio device here: a sound's name is written
// to the log (not when the mixer volume is 0), and the playlist keeps its name and state; the music
// follows MusicVolume, whose changes are written to the log.
using UnityEngine;

namespace DarkTonic.MasterAudio {
	// The files import this namespace; the classes they call stand in the global one.
	class Namespace {}
}

public static class MasterAudio {
	public static readonly PlaylistController OnlyPlaylistController = new PlaylistController ();

	public static void PlaySound (string sType) {
		if (PersistentAudioSettings.MixerVolume != 0f) Debug.Log ("Sound: " + sType);
	}

	public static void StartPlaylist (string playlistName) {
		OnlyPlaylistController.PlaylistName = playlistName;
		OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
		Debug.Log ("Playlist: " + playlistName);
	}
}

public class PlaylistController {
	public enum PlaylistStates { Stopped, Playing }
	public PlaylistStates PlaylistState;
	public string PlaylistName;
}

/// <summary>Kept in PlayerPrefs; 1 until set.</summary>
public static class PersistentAudioSettings {
	public static float MixerVolume { get { return PlayerPrefs.GetFloat ("MixerVolume", 1f); } set { PlayerPrefs.SetFloat ("MixerVolume", value); } }
	public static float MusicVolume { get { return PlayerPrefs.GetFloat ("MusicVolume", 1f); } set { PlayerPrefs.SetFloat ("MusicVolume", value); Debug.Log ("Music volume: " + value); } }
}
