/*
 * Runs a recurring hide-the-thief game. After 180 seconds of play, a thief object is placed at a
 * random ThiefNodeInfo node; if nobody clicks it within 20 seconds it is hidden and the cycle
 * starts again. Clicking it calls StartThiefTask, which switches to task mode. Task mode stops the
 * cycle and lets UpdateCatCount count distinct cats until nine of them finish task 18. Update does
 * nothing for newbies, in task mode or while paused, and Reset restores the starting state.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry per spawn node, recording whether the thief currently sits there.
/// </summary>
internal class ThiefItem
{
    public bool use;
    public GameObject node;
}
public class ThiefGameControl : MonoBehaviour {
    private int maxTime=180;
    private int maxFindTime = 20;
    private float thiefTime;
    private float findTime;
    private List<ThiefItem> nodeList;
    private bool startFind;
    private GameObject thiefObj;
    /// <summary>
    /// Distinct cats counted during the task; only the keys matter, and the count is the key count.
    /// </summary>
    private Dictionary<GameObject, int> catDic;
    public bool isTask;
    private bool isPause;
    /// <summary>
    /// Seconds left before the cat voice may play again.
    /// </summary>
    private float catSoundTime;


    void Awake()
    {

        // With task 18 finished, catDic and nodeList stay null. The methods that use them either
        // check for null or, like GetCatCount, return before touching them.
        if (MSingleton<TaskDataManaer>.Ins.taskFinishedList.Contains(18))
        {
            isTask = true;
            return;
        }

        // The task was triggered but not finished, so the game resumes directly in task mode and
        // still builds its lists below.
        if (MSingleton<TaskDataManaer>.Ins.CheckIsTaskTrigged(18))
        {
            RecoverThiefTriiger();
        }

        catDic = new Dictionary<GameObject, int>();

        nodeList = new List<ThiefItem>();
        // Spawn nodes come from four fixed children, inactive ones included; a missing child would
        // throw inside InitNodeList.
        InitNodeList(this.transform.Find("BuildingBottom"));
        InitNodeList(this.transform.Find("BuildingCenter"));
        InitNodeList(this.transform.Find("BuildingTop"));
        InitNodeList(this.transform.Find("BuildingMostTop"));

    }

    private void InitNodeList(Transform t)
    {
        ThiefNodeInfo[] list = t.GetComponentsInChildren<ThiefNodeInfo>(true);
        for (int i = 0; i < list.Length; i++)
        {
            ThiefItem data = new ThiefItem();
            data.use = false;
            data.node = list[i].gameObject;
            nodeList.Add(data);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // The cooldown runs before the early returns, so it keeps counting down during pause and
        // task mode.
        if(catSoundTime>0)
        {
            catSoundTime -= Time.deltaTime;
            if(catSoundTime<=0)
            {
                catSoundTime = 0;
            }
        }

        if (MSingleton<PlayerDataManager>.Ins.isNewbie)
        {
            return;
        }

        if(isTask)
        {
            return;
        }

        if(isPause)
        {
            return;
        }


        // Two phases. While waiting, thiefTime grows to maxTime and then the thief appears. While
        // searching, findTime grows to maxFindTime and then ResetThief hides the thief and waiting
        // begins again.
        if (!startFind)
        {
            thiefTime += Time.deltaTime;
            if (thiefTime >= maxTime)
            {
                thiefTime = 0;
                //开始执行找小偷
                StartFindThief();            
            }
        }
        else
        {
            findTime += Time.deltaTime;
            if(findTime>=maxFindTime)
            {
                findTime = 0;
                startFind = false;
                ResetThief();
            }
        }
    }

    private void StartFindThief()
    {
        if (nodeList == null)
            return;
        EventDispatcher.Trigger<int>(Events.UIEvent.ShowThiefTip,0);
        startFind = true;
        //生成小偷
        if(thiefObj==null)
        {
            // The thief object is created once and reused, being reparented to each chosen node.
            thiefObj = MSingleton<ResourceManager>.Ins.LoadAndCreatGameObj(ResType.AI, "Thief",false,null);
        }

        // The int Range excludes its upper bound, so any node may be picked.
        int id = UnityEngine.Random.Range(0, nodeList.Count);
        // Marks the occupied node; ResetThief clears every mark.
        nodeList[id].use = true;
        thiefObj.transform.SetParent(nodeList[id].node.transform);
        thiefObj.transform.localPosition = Vector3.zero;
        thiefObj.SetActive(true);
    }

    public void ResetThief()
    {
        if (nodeList == null)
            return;
        EventDispatcher.Trigger<int>(Events.UIEvent.ShowThiefTip, 1);
        for (int i = 0,max=nodeList.Count; i < max; i++)
        {
            if(nodeList[i].use)
            {
                nodeList[i].use = false;
            }
        }

        if(thiefObj!=null)
        {
            thiefObj.SetActive(false);
            // Detaching means the hidden thief no longer moves with its last node.
            thiefObj.transform.SetParent(null);
        }
    }

    /// <summary>
    /// Runs when the thief is clicked. It enters task mode, shows story step 1801 and hides the
    /// thief.
    /// </summary>
    public void StartThiefTask()
    {
        MSingleton<AudioManager>.Ins.PlaySound(AudioName.clickThief);
        findTime = 0;
        startFind = false;
        isTask = true;
        MSingleton<UIStoryManager>.Ins.AddOutPut(1801,true);
        ResetThief();

        
    }

    private void RecoverThiefTriiger()
    {
        findTime = 0;
        startFind = false;
        isTask = true;
    }

    public void StartGame()
    {
        isPause = false;
    }

    public void PauseGame()
    {
        isPause = true;
    }

    public void UpdateCatCount(GameObject cat)
    {
        if (catDic == null)
            return;
        if (catDic.Count == 9)
            return;
        if (!MSingleton<StoryManager>.Ins.thiefGame.isTask)
            return;
        // The cast truncates, so the voice may play again once less than a second is left. For
        // example, 0.8 casts to 0.
        if((int)catSoundTime==0)
        {
            MSingleton<AudioManager>.Ins.PlaySound(AudioName.catVoice);
            catSoundTime = 2f;
        }
        // The chat bubble shows on every call, even for cats already counted; only new cats get
        // past the next check to the count update.
        MSingleton<AIChatManager>.Ins.ShowAnimalChat(cat,4);
        if (catDic.ContainsKey(cat))
            return;
        catDic.Add(cat, 0);

        EventDispatcher.Trigger<int>(Events.UIEvent.UpdateThieftask, catDic.Count);

        // The ninth distinct cat finishes task 18, and after that the Count == 9 check at the top
        // blocks further counting.
        if (catDic.Count == 9)
        {
            MSingleton<StoryManager>.Ins.TaskFinish(18);
            EventDispatcher.Trigger(Events.UIEvent.ThiefTaskFinish);
        }

    }

    public int GetCatCount()
    {
        if (MSingleton<TaskDataManaer>.Ins.taskFinishedList.Contains(18))
            return 9;

        return catDic.Count;
    }

    public void Reset()
    {
        if(catDic!=null)
        catDic.Clear();
        ResetThief();
        isTask = false;
        isPause = false;
        startFind = false;
        thiefTime = 0;
        findTime = 0;
        // A destroyed object compares equal to null in Unity, so the next StartFindThief creates a
        // new thief.
        if (thiefObj != null)
            Destroy(thiefObj);

    }
}
