/*
 * Reacts to vehicle collisions by playing a pooled spark at the first contact and a random impact
 * sound through MasterAudio. When deformation is on, it also moves mesh vertices near each contact
 * along the impact. Start builds the spark pool once under a child object. OnCollisionEnter then
 * filters hits by force and feeds DeformMesh, which limits each vertex's drift from the original
 * vertices captured on the first deforming hit. localVector is set per collision and holds the
 * push in the car's local space.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
///////////////////////////////////////////////////////////////////////
///车辆碰撞震动等效果,并且会显示火光,且会显示车辆损毁效果
public class CarShakeSpark : MonoBehaviour {
	[Header("开启车辆变形效果")]
	public bool isDeformable = false;
	public MeshFilter[] deformableMeshFilters;
	private Vector3[] colliderVerts;
	private originalMeshVerts[] originalMeshData;

	[Header("开启车辆坏损效果")]
	public bool useDamage = true;
	[Header("开启碰撞声音")]
	public bool isCrashPlayAudio=true;
	/// <summary>
	/// The first name appears twice, so Random.Range over all four entries picks it half the time,
	/// at indexes 0 and 3.
	/// </summary>
	string[] shakeAudio = new string[] { "DefaultCarImpact1", "DefaultCarImpact2", "DefaultCarImpact3", "DefaultCarImpact1" };

	public float randomizeVertices = 1f;
	public float damageRadius = 0.5f;
	public float maximumDamage = 0.5f;
	private float minimumVertDistanceForDamagedMesh = 0.002f;	
	private float minimumCollisionForce = 5f;
	public float damageMultiplier = 1f;
	public int maximumContactSparkle = 5;
	public GameObject contactSparkle;
	List<ParticleSystem> contactSparkeList = new List<ParticleSystem>();


	[HideInInspector]
	public bool sleep = true;
	GameObject allContactParticles;

	Vector3 localVector;
	Quaternion rot = Quaternion.identity;

	void  Start (){
		allContactParticles = new GameObject (gameObject.name + "All Contact Particles");
		allContactParticles.transform.SetParent (transform);
		allContactParticles.transform.localPosition = Vector3.zero;
		allContactParticles.transform.localRotation = Quaternion.identity;

		if (contactSparkle) {
			// The pool size is fixed here, so at most maximumContactSparkle sparks can play at
			// once.
			for (int i = 0; i < maximumContactSparkle; i++) {
				GameObject clone = (GameObject)Instantiate (contactSparkle, transform.position, Quaternion.identity);
				clone.transform.SetParent (allContactParticles.transform);
				contactSparkeList.Add (clone.GetComponent<ParticleSystem> ());
				clone.GetComponent<ParticleSystem> ().enableEmission = false; 
			}
		}

	}


	void  OnCollisionEnter ( Collision collision  ){
		// With useDamage on, sparks and sound fire for every hit, before the force threshold is
		// checked.
		if (!useDamage)
			return;
		//判断是否开启震动特效 

		CollisionParticles (collision.contacts [0].point);
		PlayCrashAudio ();
		Vector3 relativeVelocity = collision.relativeVelocity;

		//如果是从下面撞击的话  减少力的作用
		relativeVelocity *= (1 - Mathf.Abs (Vector3.Dot (transform.up, collision.contacts [0].normal)));
		float cos = Mathf.Abs (Vector3.Dot (collision.contacts [0].normal, relativeVelocity.normalized));
		// The force is speed times |cos| between the normal and the velocity.
		// Example: 10 m/s at cos 0.4 gives 4, which is under the threshold of 5, so there is no
		// deformation.
		float collisionForce = relativeVelocity.magnitude*cos;

		if (collisionForce < minimumCollisionForce)
			return;
		sleep = false;
		// Example: 10 m/s with damageMultiplier 1 gives a local push of 0.2 units before falloff.
		localVector = transform.InverseTransformDirection ((relativeVelocity) * (damageMultiplier/50f));

		if (isDeformable) {
			if (deformableMeshFilters.Length == 0)
				Debug.LogError ("还未添加损害变形模型!!!");

			// The originals are captured only on the first deforming hit, so later hits are
			// limited against the undamaged shape. The arrays line up index for index with
			// deformableMeshFilters.
			if (originalMeshData == null) 
				LoadOriginalMeshData ();

			for (int i = 0; i < deformableMeshFilters.Length; i++) {
				DeformMesh (deformableMeshFilters [i].mesh, originalMeshData [i].meshVerts, collision, cos, deformableMeshFilters [i].transform, rot);
			}
		
		}
	}

	/// <summary>
	/// 播放碰撞音效
	/// </summary>
	void PlayCrashAudio() {
		if (isCrashPlayAudio) {
			MasterAudio.PlaySound (shakeAudio [Random.Range (0, shakeAudio.Length)]);
		}
	}

	void  DeformMesh ( Mesh mesh  ,   Vector3[] originalMesh  ,   Collision collision  ,   float cos  ,   Transform meshTransform , Quaternion rot){
		Vector3[] vertices = mesh.vertices;

		foreach (ContactPoint contact in collision.contacts) {
			Vector3 point = meshTransform.InverseTransformPoint (contact.point);

			for (int i = 0; i < vertices.Length; i++) {	
				Vector3 dist = point - vertices [i];

				if (dist.magnitude < damageRadius) {
					// Falloff is linear. With damageRadius 0.5, a vertex at the contact moves the
					// full localVector times cos, and one 0.25 away moves half of it. A small
					// random jitter of randomizeVertices/500 is added to each move.
					vertices [i] += rot * (localVector * (damageRadius - (point - vertices [i]).magnitude) / damageRadius * cos + Random.onUnitSphere * randomizeVertices/500f);

					//GOD MODE 关闭
					if (maximumDamage > 0) {
						// With maximumDamage 0.5, a vertex that ends up 0.7 from its original spot
						// is pulled back along the same direction to exactly 0.5. A value of zero
						// or less disables this cap.
						if ((vertices [i] - originalMesh [i]).magnitude > maximumDamage)
							vertices [i] = originalMesh [i] + (vertices [i] - originalMesh [i]).normalized * maximumDamage;
					}
				}
			}
		}

		// Writing the array back and recalculating normals and bounds lets lighting and culling
		// follow the new shape.
		mesh.vertices = vertices;
		mesh.RecalculateNormals ();	
		mesh.RecalculateBounds ();
	}

	/// <summary>
	/// Starts the first particle system that is not playing, and only that one.
	/// </summary>
	void CollisionParticles(Vector3 contactPoint){
		for (int i = 0; i < contactSparkeList.Count; i++) {
			if (contactSparkeList[i].isPlaying)
				continue;
			contactSparkeList [i].transform.position = contactPoint;
			contactSparkeList [i].enableEmission = true;
			contactSparkeList [i].Play ();
			return;
		}

	}

	//保存初始模型的数据
	void  LoadOriginalMeshData (){
		// mesh.vertices returns a copy, so the saved arrays do not change when the mesh is
		// deformed later.
		originalMeshData = new originalMeshVerts [deformableMeshFilters.Length];

		for (int i = 0; i < deformableMeshFilters.Length; i++) {
			originalMeshData[i].meshVerts = deformableMeshFilters[i].mesh.vertices;
		}

	}

	//初始模型顶点数据
	struct originalMeshVerts  {
		public Vector3[] meshVerts;
	}
}
