/*
 * A waypoint whose next link chains points into a route.
 */
using UnityEngine;
public class RoadPoint : MonoBehaviour {
	public RoadPoint next;
}
