using UnityEngine;

/// <summary>
/// 热狗摊 Counts what is picked at the stall.
/// </summary>
public class HotDogStallControl : MonoBehaviour
{
    public int coconutCount;
    public int bossHotDogCount;
    public int beggerHotDogCount;

    public void PickCoconut()
    {
        coconutCount++;
    }

    public void BossPickHotDog()
    {
        bossHotDogCount++;
    }

    public void BeggerPickHotDog()
    {
        beggerHotDogCount++;
    }
}
