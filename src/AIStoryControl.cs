using UnityEngine;

/// <summary>
/// Hands a character's story step on to the story panel.
/// </summary>
public class AIStoryControl : MonoBehaviour
{
    public void SetNextStep(int outPut, bool useTween)
    {
        MSingleton<UIStoryManager>.Ins.AddOutPut(outPut, useTween);
    }
}
