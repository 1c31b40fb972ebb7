using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// 插槽与附件 An attachment to show on a slot of the skeleton.
/// </summary>
[Serializable]
public class SkinPair
{
    public string slot;
    public string attachment;
}

/// <summary>
/// Changes the attachments shown on a character's Spine skeleton.
/// </summary>
public class SpineChangeSkin2D : MonoBehaviour
{
    public SkeletonGraphic mSpineSkeleton;
    public List<SkinPair> attachments = new List<SkinPair>();

    public virtual void Init()
    {
        if (attachments == null)
        {
            attachments = new List<SkinPair>();
        }
    }

    public void ChangeSkin(List<SkinPair> pairs)
    {
        attachments = pairs;
        ApplyAll(null);
    }

    //skeleton为空时用自己的骨骼
    public void ApplyAll(Skeleton skeleton)
    {
        if (skeleton == null)
        {
            skeleton = mSpineSkeleton.Skeleton;
        }
        for (int i = 0; i < attachments.Count; i++)
        {
            skeleton.SetAttachment(attachments[i].slot, attachments[i].attachment);
        }
    }
}
