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
        public const int RUN = 1;
    }

    /// <summary>Animator parameters: the state number, the trigger that starts it, the run blend.</summary>
    public const string PARAM_STATE = "state";
    public const string PARAM_TRIGGER = "trigger";
    public const string PARAM_SPEED_BLEND = "speedBlend";
    const float k_BlendSmooth = 5f;

    /// <summary>Receives the animation key events that the engine sends to the animator's object.</summary>
    public class KeyEventReceiver : MonoBehaviour
    {
        public IAnimationEventHandler handler;

        void OnAnimationKeyEvent(string args)
        {
            if (handler != null)
            {
                handler.OnAnimationKeyEvent(args);
            }
        }
    }

    public Animator animator;
    public int realReadyState;
    public int state;

    private IAnimationEventHandler mOwner;
    private KeyEventReceiver mReceiver;
    private readonly Queue<AnimatorTriggerInfo> mQueue = new Queue<AnimatorTriggerInfo>();
    private readonly HashSet<string> mParams = new HashSet<string>();
    private float mSpeedBlend;

    public void OnAnimatorReady(Animator animator, IAnimationEventHandler owner)
    {
        this.animator = animator;
        mOwner = owner;
        mParams.Clear();
        foreach (AnimatorControllerParameter p in animator.parameters)
        {
            mParams.Add(p.name);
        }
        mReceiver = animator.GetComponent<KeyEventReceiver>();
        if (mReceiver == null)
        {
            mReceiver = animator.gameObject.AddComponent<KeyEventReceiver>();
        }
        mReceiver.handler = owner;
        mQueue.Clear();
        Play(realReadyState, 1f);
    }

    /// <summary>Sets the ready state and, if a ready state is playing, switches to it at once.</summary>
    public void ForceChangeReadyState(int readyState)
    {
        bool inReady = IsReady(state);
        realReadyState = readyState;
        if (inReady)
        {
            Play(readyState, 1f);
        }
    }

    public bool IsRun()
    {
        return state == ANIM_STATE.RUN;
    }

    public void SetSpeedBlendMixValueNoSmooth()
    {
        mSpeedBlend = IsRun() ? 1f : 0f;
        animator.SetFloat(PARAM_SPEED_BLEND, mSpeedBlend);
    }

    /// <summary>Ends animState now if it is playing: the queue is dropped and the ready state played.</summary>
    public void ForceAnimationEnd(int animState)
    {
        if (state == animState && !IsReady(state))
        {
            CleanAnimStateQueue();
            ToReady();
        }
    }

    public bool IsInState(int animState)
    {
        return state == animState;
    }

    public void ToReady()
    {
        Play(realReadyState, 1f);
    }

    public void CleanAnimStateQueue()
    {
        mQueue.Clear();
    }

    public void SetAnimatorTrigger(int animState, float playSpeed)
    {
        Play(animState, playSpeed);
    }

    /// <summary>Plays the first state and queues the rest, each starting when the one before ends.</summary>
    public void SetAnimatorQueueTrigger(List<AnimatorTriggerInfo> triggerInfos)
    {
        mQueue.Clear();
        foreach (AnimatorTriggerInfo info in triggerInfos)
        {
            mQueue.Enqueue(info);
        }
        PlayNext();
    }

    public void SetAnimatorQueueTrigger(List<int> triggerInfos)
    {
        mQueue.Clear();
        foreach (int s in triggerInfos)
        {
            mQueue.Enqueue(new AnimatorTriggerInfo { animState = s, playSpeed = 1f });
        }
        PlayNext();
    }

    public bool HasParamater(string name)
    {
        return mParams.Contains(name);
    }

    public void ChangePlaySpeed(float speed)
    {
        animator.speed = speed;
    }

    /// <summary>A finished non-ready state reports OnAnimEnd, then the next queued state or the ready state plays.</summary>
    public void Update(float dt)
    {
        float target = IsRun() ? 1f : 0f;
        if (mSpeedBlend != target)
        {
            mSpeedBlend = Mathf.Clamp(target, mSpeedBlend - dt * k_BlendSmooth, mSpeedBlend + dt * k_BlendSmooth);
            animator.SetFloat(PARAM_SPEED_BLEND, mSpeedBlend);
        }
        if (!IsReady(state) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            int ended = state;
            if (!PlayNext())
            {
                ToReady();
            }
            mOwner.OnAnimEnd(ended);
        }
    }

    public void Destroy()
    {
        if (mReceiver != null)
        {
            mReceiver.handler = null;
        }
        mReceiver = null;
        animator = null;
        mOwner = null;
        mQueue.Clear();
        state = realReadyState = ANIM_STATE.READY;
    }

    // Ready and run states loop; every other state ends.
    private bool IsReady(int animState)
    {
        return animState == ANIM_STATE.READY || animState == realReadyState || animState == ANIM_STATE.RUN;
    }

    private bool PlayNext()
    {
        if (mQueue.Count == 0)
        {
            return false;
        }
        AnimatorTriggerInfo info = mQueue.Dequeue();
        Play(info.animState, info.playSpeed);
        return true;
    }

    private void Play(int animState, float playSpeed)
    {
        state = animState;
        animator.speed = playSpeed;
        animator.SetInteger(PARAM_STATE, animState);
        animator.SetTrigger(PARAM_TRIGGER);
    }
}
