// Stand-in for the engine's components and assets that the scripts touch. There is no renderer, no
// physics solver, no collision detection and no audio device: these keep the values the scripts
// set and read, and the host raises collisions itself.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time;
		public float value;
		public int tangentMode;
	}

	/// <summary>Evaluates linearly between keys, holds the end values outside them, 0 with no key.</summary>
	public class AnimationCurve {
		List<Keyframe> keys = new List<Keyframe> ();

		/// <summary>-1, and nothing added, where a key has that time already.</summary>
		public int AddKey (Keyframe key) {
			if (keys.Exists (k => k.time == key.time)) return -1;
			int i = keys.FindIndex (k => k.time > key.time);
			if (i < 0) i = keys.Count;
			keys.Insert (i, key);
			return i;
		}

		public float Evaluate (float time) {
			if (keys.Count == 0) return 0f;
			if (time <= keys [0].time) return keys [0].value;
			for (int i = 1; i < keys.Count; i++)
				if (time <= keys [i].time)
					return Mathf.Lerp (keys [i - 1].value, keys [i].value, (time - keys [i - 1].time) / (keys [i].time - keys [i - 1].time));
			return keys [keys.Count - 1].value;
		}
	}

	/// <summary>velocity moves the transform each fixed step.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		// There is no solver for a force to act on, so it changes nothing.
		public void AddForce (Vector3 force) {}
	}

	public class Collider : Component {}

	/// <summary>Made by the host, which raises OnCollisionEnter itself.</summary>
	public class Collision {
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		/// <summary>No colliders to hit.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			return false;
		}
	}

	public class Material : Object {
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Material () {}
		public Material (Material source) {
			if (source == null) return;
			name = source.name;
			floats = new Dictionary<string, float> (source.floats);
			colors = new Dictionary<string, Color> (source.colors);
		}
		public void SetFloat (string name, float value) { floats [name] = value; }
		public float GetFloat (string name) { float v; floats.TryGetValue (name, out v); return v; }
		public void SetColor (string name, Color value) { colors [name] = value; }
		public Color GetColor (string name) { Color c; colors.TryGetValue (name, out c); return c; }
		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
	}

	public class Renderer : Component {
		Material own;
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>The renderer's own copy, made on first use.</summary>
		public Material material {
			get { return own ?? (own = sharedMaterial = new Material (sharedMaterial)); }
			set { own = sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer {}

	public class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		/// <summary>A copy each way.</summary>
		public Vector3[] vertices { get { return (Vector3[])verts.Clone (); } set { verts = (Vector3[])value.Clone (); } }
		// Nothing is drawn, so there are no normals or bounds to work out.
		public void RecalculateNormals () {}
		public void RecalculateBounds () {}
	}

	public class MeshFilter : Component {
		Mesh own;
		public Mesh sharedMesh;
		/// <summary>The filter's own copy, made on first use.</summary>
		public Mesh mesh {
			get { return own ?? (own = sharedMesh = new Mesh { vertices = sharedMesh != null ? sharedMesh.vertices : new Vector3[0] }); }
			set { own = sharedMesh = value; }
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour {
		public LightShadows shadows;
		public float shadowStrength = 1f;
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public static class RenderSettings {
		public static Color ambientSkyColor;
		public static Material skybox = new Material ();
	}

	/// <summary>Plays for its duration.</summary>
	public class ParticleSystem : Component {
		float started = float.NegativeInfinity;
		public float duration = 5f;
		public bool enableEmission = true;
		public void Play () { started = Time.time; }
		public bool isPlaying { get { return Time.time < started + duration; } }
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo {
		internal string name;
		public bool IsName (string name) { return this.name == name; }
	}

	/// <summary>Keeps its current state and IK goals; EngineLoop runs the IK pass each frame.</summary>
	public class Animator : Behaviour {
		string state;
		float[] positionWeights = new float[4], rotationWeights = new float[4];
		Vector3[] positions = new Vector3[4];
		Quaternion[] rotations = new Quaternion[4];
		public float speed = 1f;

		public void Play (string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { state = stateName; }
		public void CrossFade (string stateName, float transitionDuration) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { name = state }; }

		public void SetIKPositionWeight (AvatarIKGoal goal, float value) { positionWeights [(int)goal] = value; }
		public void SetIKRotationWeight (AvatarIKGoal goal, float value) { rotationWeights [(int)goal] = value; }
		public void SetIKPosition (AvatarIKGoal goal, Vector3 goalPosition) { positions [(int)goal] = goalPosition; }
		public void SetIKRotation (AvatarIKGoal goal, Quaternion goalRotation) { rotations [(int)goal] = goalRotation; }
		public float GetIKPositionWeight (AvatarIKGoal goal) { return positionWeights [(int)goal]; }
		public float GetIKRotationWeight (AvatarIKGoal goal) { return rotationWeights [(int)goal]; }
		public Vector3 GetIKPosition (AvatarIKGoal goal) { return positions [(int)goal]; }
		public Quaternion GetIKRotation (AvatarIKGoal goal) { return rotations [(int)goal]; }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
	}

	public class Sprite : Object {}

	public class TextAsset : Object {
		public TextAsset (string text) { this.text = text; }
		public string text { get; private set; }
	}
}
