/*
 * After a 0.1 second delay, starts the MusicName playlist unless it is already the one playing.
 */
using UnityEngine;

public class BGMStayCtrl : MonoBehaviour {
    public string MusicName = "Cover";

	void Start () {
        Invoke("PlayBGM", 0.1f);
	}
	private void PlayBGM() {
        if ( MasterAudio.OnlyPlaylistController.PlaylistState!= PlaylistController.PlaylistStates.Playing) {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName) {
            MasterAudio.StartPlaylist(MusicName);
        }
	}
}
