/*
 * Clicking this object starts the thief task through StoryManager's thief game.
 */
using DG.Tweening;
using UnityEngine;

public class ThiefControl : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        UIEventListener.Get(this.gameObject).onClick += OnClick;
	}

    private void OnClick(GameObject obj)
    {
        MSingleton<StoryManager>.Ins.thiefGame.StartThiefTask();
        
    }
}
