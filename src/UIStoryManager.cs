/*
 * Shows the story entries for a numbered step. Entries whose need equals the step are taken from
 * MissionManager's story data, cached per step and passed to UIStoryPanel. AddOutPut also records
 * each step once in nowContains, and ClearData empties both the record and the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryManager : MSingleton<UIStoryManager>{
	
	private List<int> nowContains=new List<int>();
	private Dictionary<int,List<UIStoryData.Param>> mStorysDic=new Dictionary<int, List<UIStoryData.Param>>();

	public UIStoryManager()
	{

	}

	public override void Init()
	{
		base.Init();		
	}

	public void ClearData()
	{
		nowContains.Clear();
		mStorysDic.Clear();
	}

	public List<UIStoryData.Param> AddOutPut(int put,bool useTween=true)
	{
		// Step 0 means no story.
		if(put==0)
		return null;
		if(!nowContains.Contains(put))
		nowContains.Add(put);
		Debug.Log("UIStory--AddOutPut "+put);
		return CheckShowStory(put,useTween);
	}
	public List<UIStoryData.Param> CheckShowStory(int step,bool useTween=true)
	{
		List<UIStoryData.Param> list = GetStepStorys(step);
		if(list.Count<1)
			return null;

		// The list and useTween reach the panel as the two objs of Open.
		MSingleton<UIManager>.Ins.Open(PanelName.UIStoryPanel,list,useTween);

		return list;
	}

	private List<UIStoryData.Param> GetStepStorys(int step)
	{
		if(!mStorysDic.ContainsKey(step))
		{
			// The result is cached even when empty, so each step is looked up in the data only
			// once until ClearData.
			List<UIStoryData.Param> storys = MSingleton<MissionManager>.Ins.mUIStoryData.param.FindAll(obj=>obj.need==step);
			mStorysDic.Add(step,storys);
			return storys;
		}
		else
		{
			return mStorysDic[step];
		}
		
	}

}
