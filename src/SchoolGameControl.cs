using UnityEngine;

/// <summary>
/// 学校找小孩 Where the kid can be found now, or null.
/// </summary>
public class SchoolGameControl : MonoBehaviour
{
    public string kidCanFind;

    public void SetKidCanFind(string triggerName)
    {
        kidCanFind = triggerName;
    }

    public void ResetKidCanFind()
    {
        kidCanFind = null;
    }
}
