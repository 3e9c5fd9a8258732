// Stand-in for the Spine runtime: animations are named and timed frame by frame; nothing is drawn.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public bool loop;
    string animationName;
    int completeFrame = -1;
    Spine.AnimationState animationState;

    public Spine.AnimationState state => animationState ?? (animationState = new Spine.AnimationState());

    /// <summary>Starts the animation; one that does not loop completes on a later frame.</summary>
    public string AnimationName
    {
        get => animationName;
        set
        {
            animationName = value;
            Host.busy -= completeFrame >= 0 ? 1 : 0;
            completeFrame = loop ? -1 : Time.frameCount + 1;
            Host.busy += completeFrame >= 0 ? 1 : 0;
        }
    }

    void Update()
    {
        if (completeFrame < 0 || Time.frameCount < completeFrame) return;
        completeFrame = -1;
        Host.busy--;
        state.OnComplete();
    }
}

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(AnimationState state, int trackIndex, int loopCount);
        public event TrackEntryDelegate Complete;

        internal void OnComplete() => Complete?.Invoke(this, 0, 1);
    }
}
