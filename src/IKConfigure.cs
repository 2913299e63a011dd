/*
 * One IK goal's settings: on flag, target transform and blend weight.
 */
using UnityEngine;
[System.Serializable]
public class IKConfigure
{
    public bool ikActive = false;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;

    public float weight=1;
}
