// Replacement for the vehicle controller packages (RCC, RMC): the audio source helper, and the
// motorcycle controller's control switch and speed, and a plain driving model in a few lines (no
// physics solver): the touch axes set the Rigidbody's velocity along forward and turn it.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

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
	/// <summary>m/s, reached after one second of full Vertical axis.</summary>
	public float topSpeed = 15f;

	/// <summary>While canControl, Vertical speeds it up or down along forward, and Horizontal turns
	/// it (45 degrees a second) while it moves.</summary>
	void FixedUpdate () {
		if (!canControl) return;
		Rigidbody body = GetComponent<Rigidbody> ();
		float speed = Mathf.Clamp (Vector3.Dot (body.velocity, transform.forward) + CrossPlatformInputManager.GetAxis ("Vertical") * topSpeed * Time.deltaTime, -topSpeed, topSpeed);
		if (speed != 0f) transform.eulerAngles += Vector3.up * CrossPlatformInputManager.GetAxis ("Horizontal") * 45f * Time.deltaTime;
		body.velocity = transform.forward * speed;
	}
}
