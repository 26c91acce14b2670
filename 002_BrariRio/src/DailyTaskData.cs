/*
 * Loads the daily task definitions from a tab-separated text asset on the first lookup. It also
 * rolls a new set of three daily tasks into the shared task list. A lookup by id returns a
 * DailyTaskUnit, whose type, target and reward fields drive the task window.
 */
using System.Collections.Generic;
using UnityEngine;
using com.lantevan.logon;

public class DailyTaskData
{//与任务相关的事情
    private static Dictionary<int, DailyTaskUnit> _taskData;

    public static DailyTaskUnit GetDailyTaskData(int id)
    {
        if (_taskData == null)
        {
            // The table is built once, on the first lookup; an unknown id is logged and answered
            // with task 1.
            InitialTaskData();
        }
        if (_taskData.ContainsKey(id))
        {
            return _taskData[id];
        }
        UnityEngine.Debug.LogError("no task find:" + id);
        return _taskData[1];
    }

    private static void InitialTaskData()
    {
        _taskData = new Dictionary<int, DailyTaskUnit>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/DailyTask", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var content = t.ToString();
            var dataArray = content.Split('\n');
            for (var i = 1; i < dataArray.Length; i++) //取数据并命名
            {
                // Unlike the other tables, this one ends at a row containing "&end"; row 0 is a
                // header.
                if (dataArray[i].Contains("&end")) break;
                var data = dataArray[i].Split('\t');
                var unit = new DailyTaskUnit(); ;
                unit.TaskID =   short.Parse(data[0]);
                unit.Type = (TaskType)(int.Parse(data[1]));
                unit.Target = byte.Parse(data[2]);
                unit.TargetValue = int.Parse(data[3]);
                unit.NeedLevel = byte.Parse(data[4]);
                unit.GunType = byte.Parse(data[5]);
                unit.RewardId = int.Parse(data[6]);
                unit.RewardAmount = int.Parse(data[7]);
                
                _taskData.Add(int.Parse(data[0]), unit);
            }
        }
    }

    public static void GetNewTask()
    {
        List<int> ids = new List<int>();
        //最后是任务种类数（type=1：杀敌、2：花费、3：完成关卡）
        ids.Add(UnityEngine.Random.Range(1, 15));
        ids.Add(UnityEngine.Random.Range(15, 26));
        ids.Add(UnityEngine.Random.Range(26, 30));
        // The previous list is replaced outright, so every task starts unclaimed at zero progress.
        NoticeAndActivityData.dailyTaskList = new List<DailyTask>();
        for (var i = 0; i < 3; i++)
        {
            var d = new DailyTask();
            d.HasClaimed = false;
            d.CurrentValue = 0;
            d.TaskID = (short)ids[i];
            NoticeAndActivityData.dailyTaskList.Add(d); //NoticeAndActivityData为公共数据，记录任务数据
        }
    }
}
