using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 红绿灯 Pedestrians may move or not, switching every switchTime seconds; characters held at its
/// PeopleTigger walk on when they may move again.
/// </summary>
public class TrafficLightControl : MonoBehaviour
{
    public bool pCanMove = true;
    public float switchTime = 10;
    private float mTime;
    private List<GameObject> mPeopleList = new List<GameObject>();

    void Update()
    {
        mTime += Time.deltaTime;
        if (mTime < switchTime)
        {
            return;
        }
        mTime = 0;
        pCanMove = !pCanMove;
        if (pCanMove)
        {
            for (int i = 0; i < mPeopleList.Count; i++)
            {
                mPeopleList[i].GetComponent<AIPathControl>().SetDefaultSpeed();
            }
        }
    }

    public bool AddPeopleCtlObj(GameObject go)
    {
        if (mPeopleList.Contains(go))
        {
            return false;
        }
        mPeopleList.Add(go);
        return true;
    }

    public void UpdatePeopleCtlObj(GameObject go)
    {
        mPeopleList.Remove(go);
    }
}
