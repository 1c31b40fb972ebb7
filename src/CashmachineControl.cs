using UnityEngine;

/// <summary>
/// 取款机 canPick while its owner stands at it; counts the other users.
/// </summary>
public class CashmachineControl : MonoBehaviour
{
    public bool canPick;
    public int useCount;

    public void UpdateCount()
    {
        useCount++;
    }
}
