/*
 * Holds the inspector route for AIPathControl: loop or reciprocate mode, start delay, speed and
 * waypoints. Awake parses "index_value" strings into wait and event dictionaries keyed by waypoint
 * index. It then holds the controller at speed 0 and releases the configured speed after
 * startTime, or at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPathData : MonoBehaviour
{
    [SerializeField] [Tooltip("是否循环运动，与往复互斥")] public bool loop;//目标是否循环运动
    [SerializeField] [Tooltip("是否往复运动，与循环互斥")] public bool reciprocat = false;//目标是否往复运动
    public float startTime;//出生后多少秒开始
    public float speed;//移动速度
    /// <summary>
    /// Each entry is "index_seconds" with whole seconds, such as "1_3".
    /// </summary>
    public List<string> targetWaitTimeList = new List<string>();//目标节点与等待时间配置[0_1,1_3,2_2]
    public List<string> targetEventList = new List<string>();//目标节点与动作状态 1_walk1
    public List<GameObject> targetList = new List<GameObject>();//目标节点

    public Dictionary<int, int> waitTimeDic;
    public Dictionary<int, string> eventDic;

    AIPathControl aIPathControl;

    void Awake()
    {
        waitTimeDic = new Dictionary<int, int>();
        eventDic = new Dictionary<int, string>();
        if (targetWaitTimeList != null && targetWaitTimeList.Count > 0)
        {
            for (int i = 0; i < targetWaitTimeList.Count; i++)
            {
                string pp = targetWaitTimeList[i];
                if (string.IsNullOrEmpty(pp))
                {
                    continue;
                }
                string[] ps = pp.Split('_');
                if (ps != null && ps.Length > 1)
                {
                    // Entries without '_' are skipped; a non-numeric part makes int.Parse throw,
                    // and a repeated index makes Add throw.
                    waitTimeDic.Add(int.Parse(ps[0]), int.Parse(ps[1]));
                }
            }
        }
        if (targetEventList != null && targetEventList.Count > 0)
        {
            for (int i = 0; i < targetEventList.Count; i++)
            {
                string pp = targetEventList[i];
                if (string.IsNullOrEmpty(pp))
                {
                    continue;
                }
                // Only the first '_' separates the index, so "1_cry_start" stores "cry_start".
                string[] ps = pp.Split('_', 2);
                if (ps != null && ps.Length > 1)
                {
                    eventDic.Add(int.Parse(ps[0]), ps[1]);
                }
            }
        }
        aIPathControl = GetComponent<AIPathControl>();
        // Holds the character still until StartMove; needs AIPathControl on the same object.
        aIPathControl.speed = 0;
        if (startTime > 0)
        {
            Invoke("StartMove", startTime);
        }
        else
        {
            StartMove();
        }
    }

    private void StartMove()
    {
        AISpineControl asc = GetComponent<AISpineControl>();
        if (asc != null)
        {
            // Id 40 keeps speed 0 here.
            if (asc.id == 40)
            {
                return;
            }
        }
        aIPathControl.speed = speed;

    }
}
