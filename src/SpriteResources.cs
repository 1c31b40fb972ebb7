/*
 * Maps a 1-based id to phizList, so id 1 returns element 0 and ids beyond the list return null;
 * ids must be at least 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteResources : MonoBehaviour
{
    public List<Sprite> phizList;
    public Sprite GetPhizSprite(int id)
    {
        int index = id - 1;
        if (index < phizList.Count)
        {
            return phizList[index];
        }
        return null;
    }
}
