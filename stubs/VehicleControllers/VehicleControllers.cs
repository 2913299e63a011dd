// Replacement for the vehicle controller packages (RCC, RMC): the audio source helper, and the
// motorcycle controller's control switch and speed. There is no driving model here.
using UnityEngine;

public class RCCCreateAudioSource {
	/// <summary>A child object with an AudioSource so set.</summary>
	public static AudioSource NewAudioSource (GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {
		GameObject child = new GameObject (audioName);
		child.transform.SetParent (go.transform, false);
		AudioSource source = child.AddComponent<AudioSource> ();
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.volume = volume;
		source.clip = audioClip;
		source.loop = loop;
		if (playNow) source.Play ();
		return source;
	}
}

public class RMCRealisticMotorcycleController : MonoBehaviour {
	public bool canControl = true;
	/// <summary>km/h, from the Rigidbody.</summary>
	public float Speed { get { return GetComponent<Rigidbody> ().velocity.magnitude * 3.6f; } }
}
