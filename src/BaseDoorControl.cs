using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 门 A character passing in opens the door; passing out again closes it once nobody is inside.
/// </summary>
public class BaseDoorControl : MonoBehaviour
{
    public bool isOpen;
    private List<int> mInsideList = new List<int>();

    public void UpdateAIDoorInfo(int aiId)
    {
        if (!mInsideList.Remove(aiId))
        {
            mInsideList.Add(aiId);
        }
        isOpen = mInsideList.Count > 0;
    }

    public void StoryOpen()
    {
        isOpen = true;
    }

    public void StoryClose()
    {
        isOpen = false;
    }
}
