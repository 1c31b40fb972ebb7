/*
 * Holds the mission root and its people and building layer objects for other scripts, and finds
 * story nodes by name under missionRoot/StoryNode, giving null when none matches.
 */
using UnityEngine;

public class ScenesManager : MSingleton<ScenesManager>
{
    public GameObject missionRoot;
    //人物层级
    public GameObject pMostBottom;
    public GameObject pBottom;
    public GameObject pCenter;
    public GameObject pTop;
    public GameObject pMostTop;
    //建筑层级
    public GameObject bBottom;
    public GameObject bCenter;
    public GameObject bTop;

    //剧情节点 放在missionRoot/StoryNode下
    public Transform FindNode(string name)
    {
        return missionRoot.transform.Find("StoryNode/" + name);
    }
}
