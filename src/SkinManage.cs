/*
 * Reads the skin list from the SkinData JSON file once on Awake and hands out a random entry for a
 * role type; each entry names a skin and the slot attachments that go with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChangeSkinInfo
{
    public int roleTypeID;
    public string skinName;
    public List<SkinPair> pairs = new List<SkinPair>();
}

public class SkinManage : MSingleton<SkinManage>
{
    [Serializable]
    private class SkinData
    {
        public List<ChangeSkinInfo> param = new List<ChangeSkinInfo>();
    }

    private List<ChangeSkinInfo> skins;

    void Awake()
    {
        TextAsset ta = MSingleton<ResourceManager>.Ins.Load<TextAsset>(ResType.Data, "SkinData");
        skins = JsonUtility.FromJson<SkinData>(ta.text).param;
    }

    public ChangeSkinInfo GetRandomSkinInfoByRoleType(int roleTypeID)
    {
        List<ChangeSkinInfo> list = skins.FindAll(s => s.roleTypeID == roleTypeID);
        if (list.Count == 0)
        {
            return null;
        }
        // The int Range excludes its max, so any index from 0 to Count - 1 can come.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
