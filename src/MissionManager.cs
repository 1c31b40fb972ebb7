/*
 * Reads the story lines and the character settings on Awake from the UIStoryData and CharactData
 * JSON files in the Data resource folder, each holding a top-level param list.
 * FindCharacterDataByID returns the first entry with that id, or null if none matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UIStoryData
{
    public List<Param> param = new List<Param>();

    [Serializable]
    public class Param
    {
        public int id;
        public int need;//出现在哪一步
        public string content;//显示的台词
    }
}

[Serializable]
public class CharactData
{
    public List<Param> param = new List<Param>();

    [Serializable]
    public class Param
    {
        public int id;
        public bool changeSkin;
        public int roleTypeID;
    }
}

public class MissionManager : MSingleton<MissionManager>
{
    public UIStoryData mUIStoryData;
    public CharactData mCharactData;

    void Awake()
    {
        mUIStoryData = LoadData<UIStoryData>("UIStoryData");
        mCharactData = LoadData<CharactData>("CharactData");
    }

    private T LoadData<T>(string name)
    {
        TextAsset ta = MSingleton<ResourceManager>.Ins.Load<TextAsset>(ResType.Data, name);
        // JsonUtility fills public fields by name, so the JSON keys must match param, id, need and
        // the rest.
        return JsonUtility.FromJson<T>(ta.text);
    }

    public CharactData.Param FindCharacterDataByID(int id)
    {
        return mCharactData.param.Find(p => p.id == id);
    }
}
