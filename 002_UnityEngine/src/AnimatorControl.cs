using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a body part's Animator by state triggers and reports ends to its owner.
/// </summary>
public class AnimatorControl
{
    /// <summary>
    /// Animation state numbers (int constants).
    /// </summary>
    public class ANIM_STATE
    {
        public const int READY = 0;
    }

    public Animator animator;
    public int realReadyState;
    public int state;

    public void OnAnimatorReady(Animator animator, IAnimationEventHandler owner)
    {
    }

    public void ForceChangeReadyState(int readyState)
    {
    }

    public bool IsRun()
    {
        return false;
    }

    public void SetSpeedBlendMixValueNoSmooth()
    {
    }

    public void ForceAnimationEnd(int animState)
    {
    }

    public bool IsInState(int animState)
    {
        return false;
    }

    public void ToReady()
    {
    }

    public void CleanAnimStateQueue()
    {
    }

    public void SetAnimatorTrigger(int animState, float playSpeed)
    {
    }

    public void SetAnimatorQueueTrigger(List<AnimatorTriggerInfo> triggerInfos)
    {
    }

    public void SetAnimatorQueueTrigger(List<int> triggerInfos)
    {
    }

    public bool HasParamater(string name)
    {
        return false;
    }

    public void ChangePlaySpeed(float speed)
    {
    }

    public void Update(float dt)
    {
    }

    public void Destroy()
    {
    }
}
