using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 遮阳伞 Called on enter and on exit alike, so each call moves the character in or out.
/// </summary>
public class BaseUmbrellaControl : MonoBehaviour
{
    public List<int> underList = new List<int>();

    public void UpdateAIEnterTigger(int aiId)
    {
        if (!underList.Remove(aiId))
        {
            underList.Add(aiId);
        }
    }
}
