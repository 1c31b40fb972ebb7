using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聚会 The waypoint each character last arrived at, and how many characters arrived.
/// </summary>
public class GetTogetherControl : MonoBehaviour
{
    public Dictionary<int, int> arriveDic = new Dictionary<int, int>();
    public int count;

    public void UpdateCount(int aiId, int index)
    {
        arriveDic[aiId] = index;
        count = arriveDic.Count;
    }
}
