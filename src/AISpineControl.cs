/*
 * Drives the Spine SkeletonGraphic on the "Child" object. Init resolves the skeleton once, then at
 * most once per component either puts on a random skin for the character's role or applies
 * attachments. SetAnim plays animations on track 0, looping only a fixed set and chaining
 * cry_start into cry_loop.
 */
using Spine.Unity;
using Spine;
using UnityEngine;

public class AISpineControl : SpineChangeSkin2D
{
    /// <summary>
    /// Key for the character data lookup; AIPathControl also checks it for per-character behaviour.
    /// </summary>
    public int id;
    /// <summary>
    /// Set before the data lookup, so a missing record is not retried on a later Init.
    /// </summary>
    public bool randomed = false;
    private TrackEntry curTrackEntry;

    private void Awake()
    {

    }
    void Start()
    {
        Init();
    }
    GameObject child;
    public string nowSkinName = string.Empty;

    public override void Init()
    {
        // Base initialisation runs only while no skeleton is known, so a repeated Init skips it.
        if (mSpineSkeleton == null)
        {
            Transform t = transform.Find("Child");
            if (t != null)
            {
                child = t.gameObject;
                mSpineSkeleton = child.GetComponent<SkeletonGraphic>();
            }
            base.Init();

            if (mSpineSkeleton != null)
            {
                nowSkinName = mSpineSkeleton.initialSkinName;
            }
        }

        if (randomed)
        {
            return;
        }
        randomed = true;

        CharactData.Param p = MSingleton<MissionManager>.Ins.FindCharacterDataByID(id);
        if (p == null)
        {
            Debug.LogWarning("未找到服装数据" + id);
            return;
        }
        if (p.changeSkin)
        {
            // Applies the random skin's attachment pairs, then switches the skeleton to that skin
            // and records its name.
            ChangeSkinInfo cs = MSingleton<SkinManage>.Ins.GetRandomSkinInfoByRoleType(p.roleTypeID);
            ChangeSkin(cs.pairs);
            mSpineSkeleton.Skeleton.SetSkin(cs.skinName);
            nowSkinName = cs.skinName;
        }
        else
        {
            // Without a skin change, stored attachments are applied only when there are any and
            // the skeleton is valid.
            if (attachments.Count > 0 && mSpineSkeleton.IsValid)
            {
                ApplyAll(null);
            }
        }
        return;
    }
    public void SetAnim(string anim)
    {
        if (string.IsNullOrEmpty(anim))
        {
            return;
        }
        // Loop flag: the listed idle, walk, sit and smile animations loop; all others play once.
        bool b = false;
        if (anim.Equals(AIAnim.ai_anim_walk)
            || anim.Equals(AIAnim.ai_anim_walk1)
            || anim.Equals(AIAnim.ai_anim_idle)
            || anim.Equals(AIAnim.ai_anim_sitdown_idle)
            || anim.Equals(AIAnim.ai_anim_smail)
        )
        {
            b = true;
        }
        // A new animation cancels a pending switch to cry_loop.
        CancelInvoke("SetAnimCry");
        if (anim.Equals(AIAnim.ai_anim_cry_start))
        {
            curTrackEntry = mSpineSkeleton.AnimationState.SetAnimation(0, anim, false);
            // cry_start plays once and cry_loop takes over 0.667 s later.
            Invoke("SetAnimCry", 0.667f);
        }
        else
        {
            curTrackEntry = mSpineSkeleton.AnimationState.SetAnimation(0, anim, b);
        }
    }

    private void ResetAnimIdle()
    {
        curTrackEntry = mSpineSkeleton.AnimationState.SetAnimation(0, AIAnim.ai_anim_idle, true);
    }

    private void SetAnimCry()
    {
        curTrackEntry = mSpineSkeleton.AnimationState.SetAnimation(0, AIAnim.ai_anim_cry_loop, true);
    }
}
/// <summary>
/// AI动作类型
/// </summary>
public class AIAnim
{
    public const string ai_anim_idle = "idle";
    public const string ai_anim_walk = "walk";
    public const string ai_anim_walk1 = "walk1";
    public const string ai_anim_smail = "smail";
    public const string ai_anim_surpris = "surpris";
    public const string ai_anim_surpris2 = "surpris2";
    public const string ai_anim_cry_start = "cry_start";
    public const string ai_anim_cry_loop = "cry_loop";
    public const string ai_anim_sitdown_idle = "sitdown_idle";
    public const string ai_anim_sitdown = "sitdown";
    public const string ai_anim_standup = "standup";
}
