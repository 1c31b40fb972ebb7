/*
 * Extends the A* Pathfinding AILerp mover with a character's route, facing and scene reactions.
 * Awake caches the sibling components and builds the target object, then Init snaps the character
 * onto its first waypoint. AILerp then calls OnMove while walking and OnTargetReached on arrival;
 * isMove pairs them so each leg switches animation once, and arrival picks the next waypoint,
 * which may be delayed. Story methods replace the configured route with one scene node, and
 * StoryMoveEnd hands the stored step output to AIStoryControl when that node is reached. Trigger
 * callbacks dispatch on the other collider's object name to door, traffic-light, stall and school
 * controls.
 */
using Pathfinding;
using Pathfinding.RVO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//AI寻路A*
/// <summary>
/// Moves a town character along its AIPathData waypoints by shifting one private target object
/// that the AIDestinationSetter follows, and picks walk, idle and event animations on each
/// arrival.
/// </summary>
public class AIPathControl : AILerp
{
    /// <summary>
    /// Callback type that receives the GameObject of the target just reached.
    /// </summary>
    public delegate void VoidBaseDelegate(GameObject go);

    private AIDestinationSetter aIDestination;
    private AIStoryControl aIStoryControl;

    private AISpineControl aISpineControl;
    private AIPathData aIPathData;

    /// <summary>
    /// Receives aIDestination.target.gameObject, which after SetTarget is this character's own
    /// target object, not the waypoint object.
    /// </summary>
    public VoidBaseDelegate OnTargetReachedAction;

    /// <summary>
    /// False while index climbs through the waypoints and true while it descends, in reciprocating
    /// mode only.
    /// </summary>
    private bool isReciprocat = false;//目标往复运动 下标
    /// <summary>
    /// Position in aIPathData.targetList of the current target; also the key into eventDic and
    /// waitTimeDic and the value reported to GetTogetherControl.
    /// </summary>
    private int index;//目标下标

    /// <summary>
    /// Owned by this component: created in Awake and destroyed in OnDestroy. Moving it retargets
    /// the character without touching the waypoint objects.
    /// </summary>
    private GameObject targetObj;
    /// <summary>
    /// The "Child" object; the sign of its localScale.x sets which way the character faces.
    /// </summary>
    private GameObject childObj;

    private GetTogetherControl getTogetherControl;

    private bool isMove = false;

    private SchoolGameControl schoolGameControl;

    /// <summary>
    /// Step output passed to AIStoryControl.SetNextStep when a story move ends; 0 means nothing is
    /// pending.
    /// </summary>
    private int storyMoveOutPut;
    public bool isStoryMove;


    /// <summary>
    /// Walk animation used by OnMove, SetDefaultSpeed and the story starts; StoryMove may switch it
    /// to walk1 and StoryMoveEnd restores walk.
    /// </summary>
    private string curWalkAnim = AIAnim.ai_anim_walk;

    /// <summary>
    /// Requires a "Child" child and a "TargetRoot" under the grandparent, since the Find results
    /// are used without checks. The lookups must run before Init, which reads aIPathData and
    /// aISpineControl.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        aIDestination = GetComponent<AIDestinationSetter>();
        aISpineControl = GetComponent<AISpineControl>();
        aIStoryControl = GetComponent<AIStoryControl>();
        aIPathData = GetComponent<AIPathData>();

        childObj = transform.Find("Child").gameObject;


        targetObj = new GameObject(gameObject.name + "Target");
        targetObj.transform.SetParent(transform.parent.parent.Find("TargetRoot"));

        Reset();

        curWalkAnim = AIAnim.ai_anim_walk;

        Init();
    }
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// The target object lives under TargetRoot rather than under this character, so it is not
    /// removed with it unless destroyed here.
    /// </summary>
    void OnDestroy()
    {
        if (targetObj != null)
        {
            Destroy(targetObj);
        }
    }

    private void Reset()
    {

    }

    //角色开始移动
    public override void OnMove()
    {
        base.OnMove();

        // Speed is truncated to int, so any speed below 1, such as 0.5, counts as stopped and
        // starts no walk animation.
        if ((int)speed == 0)
        {
            return;
        }

        // Only the first call of a leg starts the walk animation; OnTargetReached and StoryMove
        // clear the flag again.
        if (isMove)
        {
            return;
        }
        isMove = true;

        aISpineControl.SetAnim(curWalkAnim);
    }
    //角色接近目标节点
    public override void OnTargetReached()
    {
        base.OnTargetReached();

        // Only the first arrival after a move is handled; repeated callbacks while standing at the
        // target are ignored.
        if (!isMove)
        {
            return;
        }
        isMove = false;

        if (OnTargetReachedAction != null)
        {
            OnTargetReachedAction(aIDestination.target.gameObject);
        }
        //切换待机动作
        aISpineControl.SetAnim(AIAnim.ai_anim_idle);

        // Runs on every arrival; it acts on the story only when an output is pending, but it
        // always restores the default walk animation.
        StoryMoveEnd();

        UpdateGetTogether();

        // A configured event animation for this waypoint index replaces the idle just set.
        if (aIPathData.eventDic.ContainsKey(index))
        {
            aISpineControl.SetAnim(aIPathData.eventDic[index]);
        }

        if (aIPathData.waitTimeDic.ContainsKey(index))
        {

            // Example: entry "2_3" makes the character wait 3 seconds at waypoint 2 before heading
            // to waypoint 3.
            Invoke("SetNextTarget", aIPathData.waitTimeDic[index]);
        }
        else
        {
            SetNextTarget();
        }

        // Per-character handling after the next target is set: id 83 deactivates itself, and the
        // other listed ids turn to a fixed facing.
        if (aISpineControl.id == 83)
        {
            gameObject.SetActive(false);
            return;
        }
        //涂斯多舍粉老头
        if (aISpineControl.id == 40)
        {
            // Id 40 turns to the negative facing only when its route is not reciprocating.
            if (!aIPathData.reciprocat)
            {
                SetStoryDirection(-1);
            }
            return;
        }
        if (aISpineControl.id == 99)
        {
            SetStoryDirection(1);
            return;
        }
        if (aISpineControl.id == 100)
        {
            SetStoryDirection(1);
            return;
        }
        if (aISpineControl.id == 103)
        {
            SetStoryDirection(-1);
            return;
        }
    }

    /// <summary>
    /// Looks up GetTogetherControl on the mission root lazily; while none is found, the lookup
    /// repeats on each arrival.
    /// </summary>
    private void UpdateGetTogether()
    {
        if (getTogetherControl == null)
        {
            getTogetherControl = MSingleton<ScenesManager>.Ins.missionRoot.GetComponent<GetTogetherControl>();

        }
        if (getTogetherControl != null)
        {
            getTogetherControl.UpdateCount(aISpineControl.id, index);
        }
    }


    /// <summary>
    /// Flips Child only when one update moves more than 0.5 units horizontally, so small drifts
    /// keep the facing. Example: start x 10, end x 9.2 gives 0.8, so scale.x becomes positive;
    /// moving right gives negative. The magnitude of scale.x is kept.
    /// </summary>
    public override void FinalizeMovementUpdate(Vector3 startPos, Vector3 endPos)
    {
        base.FinalizeMovementUpdate(startPos, endPos);

        Vector3 scal = childObj.transform.localScale;

        if (startPos.x - endPos.x > 0.5f)
        {
            float xx = scal.x;
            if (scal.x < 0)
            {
                xx *= -1;
            }
            childObj.transform.localScale = new Vector3(xx, scal.y, scal.z);
        }
        else if (startPos.x - endPos.x < -0.5f)
        {
            float xx = scal.x;
            if (scal.x > 0)
            {
                xx *= -1;
            }
            childObj.transform.localScale = new Vector3(xx, scal.y, scal.z);
        }

    }

    /// <summary>
    /// Normally places the character on waypoint 0 and aims at waypoint 1, so a route needs two
    /// waypoints; id 40 stays where it is and aims at waypoint 0.
    /// </summary>
    public void Init()
    {
        index = 0;
        if (aIPathData != null && aIPathData.targetList.Count > 0)
        {
            if (aISpineControl.id != 40)
            {
                index = 1;
                transform.position = aIPathData.targetList[0].transform.position;
            }
            SetTarget(aIPathData.targetList[index].transform);
        }
    }


    /// <summary>
    /// Always aims at waypoint 1; b true keeps the current position, false first snaps to waypoint
    /// 0. The walk animation starts at once.
    /// </summary>
    public void StoryInit(bool b)
    {
        index = 1;
        if (aIPathData != null && aIPathData.targetList.Count > 0)
        {
            if (!b)
            {
                transform.position = aIPathData.targetList[0].transform.position;
            }
            SetTarget(aIPathData.targetList[index].transform);
            aISpineControl.SetAnim(curWalkAnim);
        }
    }
    /// <summary>
    /// Aims at waypoint 0 from wherever the character stands.
    /// </summary>
    public void StoryInitMove()
    {
        index = 0;
        if (aIPathData != null && aIPathData.targetList.Count > 0)
        {
            SetTarget(aIPathData.targetList[index].transform);
            aISpineControl.SetAnim(curWalkAnim);
        }
    }

    //设置目标点
    private void SetNextTarget()
    {
        if (aIPathData == null || aIPathData.targetList.Count == 0)
        {
            return;
        }
        if (aIPathData.loop && !aIPathData.reciprocat)
        {
            index++;
            if (aIPathData.targetList.Count <= index)
            {
                index = 0;
            }
            // Moves the existing target object instead of assigning a new target.
            aIDestination.target.position = aIPathData.targetList[index].transform.position;
            return;
        }
        if (!aIPathData.loop && aIPathData.reciprocat)
        {
            if (aISpineControl.id == 40)
            {
                Debug.Log("----------------SetNextTarget 1index:" + index);
            }
            // Trace with 3 waypoints from index 1: 2, then 3 overflows to 1 descending, then 0,
            // then -1 underflows to 1 ascending, giving 1, 2, 1, 0, 1, 2.
            if (!isReciprocat)
            {
                index++;
            }
            else
            {
                index--;
            }

            //是否已经往复走到最远
            if (aIPathData.targetList.Count <= index)
            {
                isReciprocat = true;
                index = aIPathData.targetList.Count - 2;
            }
            //是否已经往复回到起点
            if (index < 0)
            {
                isReciprocat = false;
                index = 1;
            }
            if (aISpineControl.id == 40)
            {
                Debug.Log("----------------SetNextTarget 2index:" + index);
            }
            aIDestination.target.position = aIPathData.targetList[index].transform.position;
            return;
        }
        //即不往复也不循环
        if (!aIPathData.loop && !aIPathData.reciprocat)
        {
            // Past the last waypoint index keeps growing while the target stays, so the character
            // rests at the final waypoint.
            index++;
            if (aIPathData.targetList.Count <= index)
            {
                return;
            }
            aIDestination.target.position = aIPathData.targetList[index].transform.position;
            return;
        }
    }

    /// <summary>
    /// Dispatches on the exact name of the other collider's GameObject; most branches expect the
    /// named component on that object or a fixed scene path.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {


        if (collision.gameObject.name.Equals("PeopleTigger"))
        {
            // The trigger's parent carries the TrafficLightControl. This branch only stops the
            // character, when the light accepts it and pedestrians may not move.
            TrafficLightControl tl = collision.transform.parent.gameObject.GetComponent<TrafficLightControl>();
            if (tl == null)
            {
                return;
            }
            if (tl.AddPeopleCtlObj(gameObject))
            {
                if (!tl.pCanMove)
                {
                    speed = 0;
                    aISpineControl.SetAnim(AIAnim.ai_anim_idle);
                }
            }

        }
        else if (collision.gameObject.name.Equals("BoxTigger"))
        {
            // Reparents the character under the scene layer root named by the trigger's
            // ColliderOrderData; any other value leaves the parent unchanged.
            OrderLayerType olt = collision.gameObject.GetComponent<ColliderOrderData>().orderLayerType;
            if (olt == OrderLayerType.bottom)
            {
                transform.SetParent(MSingleton<ScenesManager>.Ins.pBottom.transform);
            }
            else if (olt == OrderLayerType.center)
            {
                transform.SetParent(MSingleton<ScenesManager>.Ins.pCenter.transform);
            }
            else if (olt == OrderLayerType.top)
            {
                transform.SetParent(MSingleton<ScenesManager>.Ins.pTop.transform);
            }else if (olt == OrderLayerType.mosttop)
            {
                transform.SetParent(MSingleton<ScenesManager>.Ins.pMostTop.transform);
            }else if (olt == OrderLayerType.mostbottom)
            {
                transform.SetParent(MSingleton<ScenesManager>.Ins.pMostBottom.transform);
            }
        }
        else if (collision.gameObject.name.Equals("Door"))
        {
            collision.gameObject.GetComponent<BaseDoorControl>().UpdateAIDoorInfo(aISpineControl.id);
        }
        else if (collision.gameObject.name.Equals("Red2Door1"))
        {
            collision.gameObject.GetComponent<BaseDoorControl>().UpdateAIDoorInfo(aISpineControl.id);
        }
        else if (collision.gameObject.name.Equals("Cashmachine"))
        {
            // Id 23 may pick only while inside, and the exit handler clears the flag; ids 43, 62
            // and 94 call UpdateCount on each entry.
            if (aISpineControl.id == 23)
            {
                collision.gameObject.GetComponent<CashmachineControl>().canPick = true;
            }
            else if (aISpineControl.id == 43 || aISpineControl.id == 62 || aISpineControl.id == 94)
            {
                collision.gameObject.GetComponent<CashmachineControl>().UpdateCount();
            }
        }
        else if (collision.gameObject.name.Equals("CoconutTigger"))
        {
            if (aISpineControl.id == 82)
            {
                MSingleton<ScenesManager>.Ins.bTop.transform.Find("StreetStallHotDog").GetComponent<HotDogStallControl>().PickCoconut();
            }
        }
        else if (collision.gameObject.name.Equals("HotDogTigger"))
        {
            if (aISpineControl.id == 82)
            {
                MSingleton<ScenesManager>.Ins.bTop.transform.Find("StreetStallHotDog").GetComponent<HotDogStallControl>().BossPickHotDog();
            }
            else if (aISpineControl.id == 80)
            {
                MSingleton<ScenesManager>.Ins.bTop.transform.Find("StreetStallHotDog").GetComponent<HotDogStallControl>().BeggerPickHotDog();
            }
        }
        else if (collision.gameObject.name.Equals("SanA"))
        {
            // The umbrella receives the same call on entry and on exit.
            collision.gameObject.GetComponent<BaseUmbrellaControl>().UpdateAIEnterTigger(aISpineControl.id);
        }
        else if (collision.gameObject.name.Equals("SchoolTiggerA"))
        {
            // Only id 40 reports the school triggers, passing the trigger name; the exit handler
            // resets the state. The SchoolGameControl lookup is cached after first use.
            if (aISpineControl.id == 40)
            {
                if (schoolGameControl == null)
                {
                    schoolGameControl = MSingleton<ScenesManager>.Ins.bBottom.transform.Find("School").GetComponent<SchoolGameControl>();
                }
                schoolGameControl.SetKidCanFind(collision.gameObject.name);
            }
        }
        else if (collision.gameObject.name.Equals("SchoolTiggerB"))
        {
            if (aISpineControl.id == 40)
            {
                if (schoolGameControl == null)
                {
                    schoolGameControl = MSingleton<ScenesManager>.Ins.bBottom.transform.Find("School").GetComponent<SchoolGameControl>();
                }
                schoolGameControl.SetKidCanFind(collision.gameObject.name);
            }
        }
        else if (collision.gameObject.name.Equals("SchoolTiggerC"))
        {
            if (aISpineControl.id == 40)
            {
                if (schoolGameControl == null)
                {
                    schoolGameControl = MSingleton<ScenesManager>.Ins.bBottom.transform.Find("School").GetComponent<SchoolGameControl>();
                }
                schoolGameControl.SetKidCanFind(collision.gameObject.name);
            }
        }
        else if (collision.gameObject.name.Equals("Head"))
        {
            if (aISpineControl.id == 89)
            {
                return;
            }
            // Moving to first sibling draws this character before, and so behind, the other UI
            // siblings; id 89 is exempt.
            transform.SetAsFirstSibling();
        }
        else if (collision.gameObject.name.Equals("BetrayDoorTigger"))
        {
            // Id 16 opens the story door on entering this trigger and closes it again on leaving.
            if (aISpineControl.id == 16)
            {
                MSingleton<ScenesManager>.Ins.bCenter.transform.Find("Chaoshi/BetrayDoor").GetComponent<BaseDoorControl>().StoryOpen();
            }
        }
    }


    /// <summary>
    /// Mirrors OnTriggerEnter2D for the triggers whose state must end when the character leaves.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("Cashmachine"))
        {
            if (aISpineControl.id == 23)
            {
                collision.gameObject.GetComponent<CashmachineControl>().canPick = false;
            }
        }
        else if (collision.gameObject.name.Equals("SanA"))
        {
            collision.gameObject.GetComponent<BaseUmbrellaControl>().UpdateAIEnterTigger(aISpineControl.id);
        }
        else if (collision.gameObject.name.Equals("SchoolTiggerA"))
        {
            if (aISpineControl.id == 40)
            {
                if (schoolGameControl == null)
                {
                    schoolGameControl = MSingleton<ScenesManager>.Ins.bBottom.transform.Find("School").GetComponent<SchoolGameControl>();
                }
                schoolGameControl.ResetKidCanFind();
            }
        }
        else if (collision.gameObject.name.Equals("SchoolTiggerB"))
        {
            if (aISpineControl.id == 40)
            {
                if (schoolGameControl == null)
                {
                    schoolGameControl = MSingleton<ScenesManager>.Ins.bBottom.transform.Find("School").GetComponent<SchoolGameControl>();
                }
                schoolGameControl.ResetKidCanFind();
            }
        }
        else if (collision.gameObject.name.Equals("SchoolTiggerC"))
        {
            if (aISpineControl.id == 40)
            {
                if (schoolGameControl == null)
                {
                    schoolGameControl = MSingleton<ScenesManager>.Ins.bBottom.transform.Find("School").GetComponent<SchoolGameControl>();
                }
                schoolGameControl.ResetKidCanFind();
            }
        }
        else if (collision.gameObject.name.Equals("PeopleTigger"))
        {
            TrafficLightControl tl = collision.transform.parent.gameObject.GetComponent<TrafficLightControl>();
            if (tl == null)
            {
                return;
            }
            tl.UpdatePeopleCtlObj(gameObject);

        }

        else if (collision.gameObject.name.Equals("BetrayDoorTigger"))
        {
            if (aISpineControl.id == 16)
            {
                MSingleton<ScenesManager>.Ins.bCenter.transform.Find("Chaoshi/BetrayDoor").GetComponent<BaseDoorControl>().StoryClose();
            }
        }
    }
    /// <summary>
    /// Replaces the configured route in the shared AIPathData with one scene node. Once the list is
    /// cleared, SetNextTarget finds no waypoints and the character stays at the node. When the node
    /// is reached, StoryMoveEnd reports outPut.
    /// </summary>
    public void StoryMove(string node, int outPut)
    {
        isStoryMove = true;
        storyMoveOutPut = outPut;
        Debug.Log("-----------------StoryMove node:" + node + "    outPut:" + outPut);

        // Stop sets speed 0 and idle before the route is replaced; the move is a new leg, so its
        // first step starts the walk animation again.
        Stop();
        isMove = false;

        aIPathData.targetList.Clear();
        aIPathData.loop = false;
        aIPathData.reciprocat = false;
        SetTarget(MSingleton<ScenesManager>.Ins.FindNode(node));
        if (aIPathData.speed != 0)
        {
            // Uses the configured speed or 60 when none is set. Because isMove was cleared, the
            // next OnMove replays curWalkAnim, so walk1 chosen below for Cemetery still shows.
            SetDefaultSpeed();
        }
        else
        {
            speed = 60f;
        }
        //为了实现一个效果 专用代码
        if (node.Equals("Cemetery"))
        {
            curWalkAnim = AIAnim.ai_anim_walk1;
        }
    }

    /// <summary>
    /// Restarts from waypoint 0 without resetting isReciprocat, so a descending route keeps
    /// descending.
    /// </summary>
    public void StoryReciprocat()
    {
        index = 0;
        if (aIPathData != null && aIPathData.targetList.Count > 0)
        {
            SetTarget(aIPathData.targetList[index].transform);
        }
    }


    //剧情移动结束
    private void StoryMoveEnd()
    {
        isStoryMove = false;
        //获取下一步 OutPut
        if (storyMoveOutPut > 0)
        {

            Debug.Log("-------------------------StoryMoveEnd storyMoveOutPut:" + storyMoveOutPut);
            //Tods独立代码
            if (aISpineControl.id == 4)
            {
                //打开阿姨家的门
                if (storyMoveOutPut == 1014)
                {
                    MSingleton<ScenesManager>.Ins.bTop.transform.Find("OldBuild/fangzi/Door").GetComponent<BaseDoorControl>().UpdateAIDoorInfo(aISpineControl.id);
                }
                //十字架后面留一个姥姥的画像
                else if (storyMoveOutPut == 1017)
                {
                    MSingleton<ScenesManager>.Ins.bBottom.transform.Find("Cemetery/oldhuashu").gameObject.SetActive(true);
                }
            }

            aIStoryControl.SetNextStep(storyMoveOutPut, false);
            // Cleared so later arrivals do not report the same step again.
            storyMoveOutPut = 0;
        }
        //改回默认
        curWalkAnim = AIAnim.ai_anim_walk;
    }

    //移除剧情移动后的出差
    public void ResetStoryMove()
    {
        isStoryMove = false;
        storyMoveOutPut = 0;
    }

    /// <summary>
    /// Teleports to the node and aims at it too, so no movement is pending; the route is cleared
    /// and speed stays 0.
    /// </summary>
    public void StorySetPos(string node, int outPut)
    {
        speed = 0;
        aIPathData.targetList.Clear();
        aIPathData.loop = false;
        aIPathData.reciprocat = false;

        Transform t = MSingleton<ScenesManager>.Ins.FindNode(node);
        transform.position = t.position;
        SetTarget(t);

        aISpineControl.SetAnim(AIAnim.ai_anim_idle);
    }
    /// <summary>
    /// Copies the node's position, so later motion of the node does not move the target.
    /// </summary>
    private void SetTarget(Transform node)
    {
        targetObj.transform.position = node.position;
        aIDestination.target = targetObj.transform;
    }

    //direction >0 只往右转 
    public void SetStoryDirection(int direction)
    {
        float value = childObj.transform.localScale.x;
        if (direction > 0)
        {
            if (value < 0)
            {
                value *= -1;
            }
        }
        else if (direction < 0)
        {
            if (value > 0)
            {
                value *= -1;
            }
        }
        childObj.transform.localScale = new Vector3(value, childObj.transform.localScale.y, childObj.transform.localScale.z);
    }
    public float GetDefaultSpeed()
    {
        return aIPathData.speed;
    }
    public void SetDefaultSpeed()
    {
        speed = aIPathData.speed;
        aISpineControl.SetAnim(curWalkAnim);
    }

    /// <summary>
    /// isMove is left as is; SetDefaultSpeed plays the walk animation itself when movement resumes.
    /// </summary>
    public void Stop()
    {
        speed = 0;
        aISpineControl.SetAnim(AIAnim.ai_anim_idle);
    }

}
