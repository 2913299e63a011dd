/*
 * Applies a list of IK goals to the Animator. Each active entry that has a target pins that goal's
 * position and rotation to the target transform at the entry's weight. Any other entry has both
 * weights set to 0, so the animation is not overridden there. Weights can be changed for all
 * entries or for one goal. The targets' mesh renderers are hidden at start and can be toggled from
 * the context menu.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour
{
    public Animator animator;

    public List<IKConfigure> iKConfigures = new List<IKConfigure>();
    void Start () {
        DisableRender();

    }

    [ContextMenu("DisableRender")]
    public void DisableRender ()
    {
		ToggleTargetTransformRender(false);
    }
    [ContextMenu("EnableRender")]
    public void EnableRender ()
    {
		ToggleTargetTransformRender(true);
    }

    void ToggleTargetTransformRender(bool flag)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            MeshRenderer mr = iKConfigures[i].targetTransform.GetComponent<MeshRenderer>();

            if (mr != null)
            {
                mr.enabled = flag;
            }
        }
    }

    void OnAnimatorIK()
    {
        if (animator != null)
        {
            for (int i = 0; i < iKConfigures.Count; i++)
            {
                OnAnimatorIK(iKConfigures[i]);
            }
        }
    }

    /// <summary>
    /// The caller must make sure animator is assigned; only the loop above checks it.
    /// </summary>
    public void OnAnimatorIK(IKConfigure configure)
    {
        if (configure.ikActive && configure.targetTransform!=null)
        {
            animator.SetIKPositionWeight(configure.targetIk,configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);
            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);
        }
        else
        {
            animator.SetIKPositionWeight(configure.targetIk, 0);
            animator.SetIKRotationWeight(configure.targetIk, 0);
        }
    }

    public void SetIkControlWeight(float targetWeight)
    {

        for (int i = 0; i < iKConfigures.Count; i++)
        {
            iKConfigures[i].weight = targetWeight;
        }

    }

    /// <summary>
    /// Every entry with the matching goal is changed, so duplicate entries for one goal all get the
    /// new weight. The new value is used on the next IK pass.
    /// </summary>
    public void SetTargetIkControlWeight(AvatarIKGoal targetIk, float targetWeight)
    {
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            if (iKConfigures[i].targetIk == targetIk)
            {
                iKConfigures[i].weight = targetWeight;
            }
        }
    }
}
