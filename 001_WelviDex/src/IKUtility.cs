/*
 * Blends Final IK weights over time inside coroutines hosted by a caller's MonoBehaviour. The
 * plain Blend methods start unguarded lerps of a chain's bend constraint weight or an effector's
 * position or rotation weight, and FadeIKWeight does the same for a solver's IKPositionWeight. The
 * Locked variants also record the effector or chain in static lists, with a frame stamp that their
 * coroutine refreshes each step. While the stamp is fresh, further locked requests for the same
 * target are ignored, and the entries are removed when the blend finishes.
 */
using RootMotion.FinalIK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

static public class IKUtility {

    #region Variables
    /// <summary>
    /// Effectors and chains with a locked blend in flight. An entry is removed when its blend
    /// finishes; one whose blend has stopped stepping is taken over by the next request.
    /// </summary>
    private static List<IKEffector> locks = new List<IKEffector>();
    /// <summary>
    /// Frame of each effector's latest locked blend step; IsEffectorLockHeld compares it with
    /// Time.frameCount.
    /// </summary>
    private static Dictionary<IKEffector, int> lockFrames = new Dictionary<IKEffector, int>();
    /// <summary>
    /// Chain counterparts of locks and lockFrames, used by BlendChainWeightLocked.
    /// </summary>
    private static List<FBIKChain> chainLocks = new List<FBIKChain>();
    private static Dictionary<FBIKChain, int> chainLockFrames = new Dictionary<FBIKChain, int>();
    #endregion

    #region Public Coroutines
    /// <summary>
    /// Returns the Coroutine so the caller can stop it. Nothing stops a second blend on the same
    /// chain from running at the same time, and both then write the weight each frame.
    /// </summary>
    public static Coroutine BlendChainWeight(MonoBehaviour caller, FBIKChain ikChain, float startWeight, float endWeight, float blendTime) {
        return caller.StartCoroutine(DoBlendChainWeight(ikChain, startWeight, endWeight, blendTime));
    }

    public static Coroutine BlendEffectorRotationWeight(MonoBehaviour caller, IKEffector ikEffector, float startWeight, float endWeight, float blendTime) {
        return caller.StartCoroutine(DoBlendEffectRotationWeight(ikEffector, startWeight, endWeight, blendTime));
    }

    public static Coroutine BlendEffectorPositionWeight(MonoBehaviour caller, IKEffector ikEffector, float startWeight, float endWeight, float blendTime) {
        return caller.StartCoroutine(DoBlendEffectPositionWeight(ikEffector, startWeight, endWeight, blendTime));
    }

    #endregion

    #region Public Functions
    /// <summary>
    /// The coroutine runs on a MonoBehaviour found on caller; if there is none, the method returns
    /// without taking the lock. This overload always passes a delay of zero.
    /// </summary>
    public static void BlendEffectorWeightLocked(GameObject caller, IKEffector ikEffector, float startWeight, float endWeight, float blendTime, bool rotationBlend = false, float rotationPercent = 0.0f) {
        MonoBehaviour mono = caller.GetComponent<MonoBehaviour>();
        if (mono == null) {
            return;
        }
        // A lock stamped this frame or the previous one is still held, so the request is dropped,
        // not queued.
        if (IsEffectorLockHeld(ikEffector)) {
            return;
        }
        // A stale entry can still be listed; the Contains check keeps it from being added twice
        // while the stamp below takes it over.
        if (!locks.Contains(ikEffector)) {
            locks.Add(ikEffector);
        }
        lockFrames[ikEffector] = Time.frameCount;
        mono.StartCoroutine(DoBlendEffectorWeightLocked(ikEffector, startWeight, endWeight, blendTime, 0, rotationBlend, rotationPercent));
    }

    /// <summary>
    /// Same steps as the overload above, with delayTime forwarded so the coroutine waits that many
    /// seconds before blending while keeping the lock held.
    /// </summary>
    public static void BlendEffectorWeightLocked(GameObject caller, IKEffector ikEffector, float startWeight, float endWeight, float blendTime, float delayTime = 0.0f, bool rotationBlend = false, float rotationPercent = 0.0f) {
        MonoBehaviour mono = caller.GetComponent<MonoBehaviour>();
        if (mono == null) {
            return;
        }
        if (IsEffectorLockHeld(ikEffector)) {
            return;
        }
        if (!locks.Contains(ikEffector)) {
            locks.Add(ikEffector);
        }
        lockFrames[ikEffector] = Time.frameCount;
        mono.StartCoroutine(DoBlendEffectorWeightLocked(ikEffector, startWeight, endWeight, blendTime, delayTime, rotationBlend, rotationPercent));
    }

    /// <summary>
    /// Chain counterpart of the locked effector blend; it uses chainLocks and chainLockFrames and
    /// blends the bend constraint weight.
    /// </summary>
    public static void BlendChainWeightLocked(GameObject caller, FBIKChain ikChain, float startWeight, float endWeight, float blendTime, float delayTime = 0.0f) {
        MonoBehaviour mono = caller.GetComponent<MonoBehaviour>();
        if (mono == null) {
            return;
        }
        if (IsChainLockHeld(ikChain)) {
            return;
        }
        if (!chainLocks.Contains(ikChain)) {
            chainLocks.Add(ikChain);
        }
        chainLockFrames[ikChain] = Time.frameCount;
        mono.StartCoroutine(DoBlendChainWeightLocked(ikChain, startWeight, endWeight, blendTime, delayTime));
    }
    #endregion

    private static bool IsEffectorLockHeld(IKEffector ikEffector) {
        int frame;
        // Held means listed and stamped at frameCount - 1 or later. Example: stamped on frame 100,
        // it is held on frames 100 and 101 and stale from frame 102, which is how a blend whose
        // host stopped running gives up its lock.
        return locks.Contains(ikEffector) && lockFrames.TryGetValue(ikEffector, out frame) && frame >= Time.frameCount - 1;
    }

    private static bool IsChainLockHeld(FBIKChain ikChain) {
        int frame;
        return chainLocks.Contains(ikChain) && chainLockFrames.TryGetValue(ikChain, out frame) && frame >= Time.frameCount - 1;
    }

    #region Private Coroutines
    /// <summary>
    /// Percentage is elapsed Time.time over blendTime; Mathf.Lerp clamps it, so the last step,
    /// taken once percentage reaches 1, writes exactly endWeight. Example: blendTime 0.5 with 0.25
    /// s elapsed gives the halfway weight. With blendTime zero, 0/0 is NaN, the loop condition is
    /// false and no weight is written.
    /// </summary>
    static IEnumerator DoBlendChainWeight(FBIKChain ikChain, float startWeight, float endWeight, float blendTime) {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / blendTime;
        while (percentage < 1.0f) {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / blendTime;
            float currentWeight = Mathf.Lerp(startWeight, endWeight, percentage);
            ikChain.bendConstraint.weight = currentWeight;
            // Resumes at the end of each frame, so the weight changes once per frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Same timing as DoBlendChainWeight, applied to the effector's rotationWeight.
    /// </summary>
    static IEnumerator DoBlendEffectRotationWeight(IKEffector ikEffector, float startWeight, float endWeight, float blendTime) {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / blendTime;
        while (percentage < 1.0f) {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / blendTime;
            float currentWeight = Mathf.Lerp(startWeight, endWeight, percentage);
            ikEffector.rotationWeight = currentWeight;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Same timing as DoBlendChainWeight, applied to the effector's positionWeight.
    /// </summary>
    static IEnumerator DoBlendEffectPositionWeight(IKEffector ikEffector, float startWeight, float endWeight, float blendTime) {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / blendTime;
        while (percentage < 1.0f) {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / blendTime;
            float currentWeight = Mathf.Lerp(startWeight, endWeight, percentage);
            ikEffector.positionWeight = currentWeight;
            yield return new WaitForEndOfFrame();
        }
    }

    static IEnumerator DoBlendChainWeightLocked(FBIKChain ikChain, float startWeight, float endWeight, float blendTime, float delayTime) {
        // During the delay, the stamp is refreshed every frame so the lock stays held although no
        // weight changes yet.
        if (delayTime != 0) {
            float delayEnd = Time.time + delayTime;
            while (Time.time < delayEnd) {
                chainLockFrames[ikChain] = Time.frameCount;
                yield return null;
            }
        }
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / blendTime;
        while (percentage < 1.0f) {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / blendTime;
            float currentWeight = Mathf.Lerp(startWeight, endWeight, percentage);
            chainLockFrames[ikChain] = Time.frameCount;
            ikChain.bendConstraint.weight = currentWeight;
            yield return new WaitForEndOfFrame();
        }
        // Removing both entries releases the lock. If the hosting component stops the coroutine
        // earlier, these lines never run, and the entry stays until its stamp goes stale and a new
        // request takes it over.
        chainLocks.Remove(ikChain);
        chainLockFrames.Remove(ikChain);
    }

    static IEnumerator DoBlendEffectorWeightLocked(IKEffector ikEffector, float startWeight, float endWeight, float blendTime, float delayTime, bool rotationBlend, float rotationPercent) {
        if (delayTime != 0) {
            float delayEnd = Time.time + delayTime;
            while (Time.time < delayEnd) {
                lockFrames[ikEffector] = Time.frameCount;
                yield return null;
            }
        }
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / blendTime;
        while (percentage < 1.0f) {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / blendTime;
            float currentWeight = Mathf.Lerp(startWeight, endWeight, percentage);
            lockFrames[ikEffector] = Time.frameCount;
            ikEffector.positionWeight = currentWeight;
            if (rotationBlend) {
                // Rotation follows the same curve scaled by rotationPercent: weight 0.8 with
                // rotationPercent 0.5 gives 0.4. When rotationBlend is false, the rotation weight
                // is left unchanged.
                ikEffector.rotationWeight = currentWeight * rotationPercent;
            }
            yield return new WaitForEndOfFrame();
        }
        locks.Remove(ikEffector);
        lockFrames.Remove(ikEffector);
    }

    /// <summary>
    /// Extension method, so it can be started as StartCoroutine(solver.FadeIKWeight(...)).
    /// </summary>
    public static IEnumerator FadeIKWeight(this IKSolver solver, float start, float end, float transitionTime) {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;
        solver.IKPositionWeight = start;
        while (percentage < 1.0f) {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;
            solver.IKPositionWeight = Mathf.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }
        // Writing end after the loop makes it the final value even when transitionTime is zero and
        // the loop is skipped.
        solver.IKPositionWeight = end;
    }
    #endregion
}
