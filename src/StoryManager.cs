/*
 * Starts or pauses the thief game when one is linked, and records a finished task id at most once
 * in TaskDataManaer's list.
 */
using UnityEngine;

public class StoryManager : MSingleton<StoryManager>
{
    public ThiefGameControl thiefGame;

    public void StartOrPauseThief(bool start)
    {
        if (thiefGame == null)
        {
            return;
        }
        if (start)
        {
            thiefGame.StartGame();
        }
        else
        {
            thiefGame.PauseGame();
        }
    }

    public void TaskFinish(int id)
    {
        if (!MSingleton<TaskDataManaer>.Ins.taskFinishedList.Contains(id))
        {
            MSingleton<TaskDataManaer>.Ins.taskFinishedList.Add(id);
        }
    }
}
