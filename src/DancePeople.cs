/*
 * Animates a crowd figure that dances until WalkToTarget sends it along a chain of points. Each
 * frame it turns toward the current point on the horizontal plane and walks forward, then moves on
 * to the next point when within 0.3 units. The last leg uses an uphill walk animation and a slight
 * climb, and the figure is deactivated after the final point.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
	public string[] danceArray;
	public bool walkToTarget;
	public Transform[] walkPoints;
	public int nowPoint;

	void Start()
	{
		PlayDance ();
	}

	void PlayDance()
	{
		// Each figure starts the dance at a random normalized time between 0 and 0.9, so figures
		// do not move in step.
		GetComponent<Animator> ().Play ("dance", -1, Random.Range (0f, 0.9f));
	}

	public void WalkToTarget(Transform[] points)
	{
		walkPoints = points;
		walkToTarget = true;
		GetComponent<Animator>().CrossFade("IdleWalk",0.1f);
		// A figure on the positive local x side of the final point heads straight for the
		// second-to-last point. Otherwise it is placed at the first point and dropped onto the
		// surface below with a downward raycast.
		if (walkPoints [walkPoints.Length - 1].InverseTransformPoint (transform.position).x > 0) {
			nowPoint = walkPoints.Length - 2;
		} else {
			transform.position = new Vector3 (walkPoints [0].position.x, transform.position.y, walkPoints [0].position.z);
			RaycastHit hit;
			if (Physics.Raycast (transform.position, -transform.up, out hit)) {
				transform.position = hit.point;
			}
		}
	}

	void SetSpeed()
	{
		GetComponent<Animator> ().speed = 1;
	}

	// Update is called once per frame
	void Update () 
	{
		if (walkToTarget == true)
		{
			// Forward is pointed at the target only to read its yaw. The rotation is then restored
			// and turned toward that yaw at up to 300 degrees per second, so pitch is ignored and
			// the turn is gradual.
			Quaternion r = transform.rotation;
			transform.forward = walkPoints[nowPoint].position-transform.position;
			var eulerAngle = new Vector3(0,transform.eulerAngles.y,0);
			transform.rotation = r;
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler(eulerAngle), 300 * Time.deltaTime);
			transform.Translate (0, 0, 1*Time.deltaTime);

			if (nowPoint == walkPoints.Length - 1) {
				transform.Translate (0, 0.5f*Time.deltaTime,0);
			}

			// Distance is measured on X and Z only, so a height difference does not keep the
			// figure from reaching a point.
			if (Vector2.Distance (new Vector2 (transform.position.x, transform.position.z),new Vector2 (walkPoints [nowPoint].position.x, walkPoints [nowPoint].position.z)) < 0.3f) {
				nowPoint++;
					if (nowPoint == walkPoints.Length - 1) {
						GetComponent<Animator>().CrossFade("UphillWalk",0.5f);
					}
					if (nowPoint == walkPoints.Length) {
						walkToTarget = false;
						gameObject.SetActive (false);
					}
			}
		}
	}
}
