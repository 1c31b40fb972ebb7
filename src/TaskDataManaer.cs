using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务进度 Finished and triggered tasks, as the scene's progress sets them.
/// </summary>
public class TaskDataManaer : MSingleton<TaskDataManaer>
{
    public List<int> taskFinishedList = new List<int>();
    public List<int> taskTriggedList = new List<int>();

    public bool CheckIsTaskTrigged(int id)
    {
        return taskTriggedList.Contains(id);
    }
}
