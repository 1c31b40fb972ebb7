// Stand-in for the Spine runtime (a renderer, not rebuilt): the skeleton and animation state record
// the skin, the slot attachments and the animation they were told to show.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string skinName;
        public readonly Dictionary<string, string> attachments = new Dictionary<string, string>();
        public void SetSkin(string skinName) => this.skinName = skinName;
        public void SetAttachment(string slotName, string attachmentName) => attachments[slotName] = attachmentName;
    }

    public class TrackEntry
    {
        public string animationName;
        public bool loop;
    }

    public class AnimationState
    {
        public TrackEntry current;
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            current = new TrackEntry { animationName = animationName, loop = loop };
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public string initialSkinName = "default";
        public Skeleton Skeleton { get; } = new Skeleton();
        public AnimationState AnimationState { get; } = new AnimationState();
        public bool IsValid => true;
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName;
        public bool loop;
    }
}
