/*
 * Serializable task definitions. A Tasks object carries a task count and a list of TaskData
 * entries. Each entry holds a task's text, type and id, its coin, XP, gem and booster rewards, and
 * a set of numeric goal fields.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


#region xmldataformat

[System.Serializable]
public class Tasks
{
    public int NumberOfTasks;
    public List<TaskData> taskdata;
}

[System.Serializable]
public class TaskData
{
    public string description;
    public string InfoforPlayers;
    public string TaskID;
    public string TaskType;
    public int TaskTypeID;
    public int FoodSubtype;
    public int T_CoinsReward;
    public int T_XpReward;
    public int T_GemReward;
    public int T_BoosterReward;
    public bool Combination;
    public int SuviniourID;
    public List<int> T_ItemID = new List<int>();
    public int QuantityTypeID;
    public int T_serve;
    public int T_Upgrades;
    public int T_time;
    public int T_Burn;
    public int T_busy;
    public int T_count;
    public int T_lose;
    public int T_tips;
    public int T_Customertype;
    public int T_start;
    public int T_end;
    public int T_stars;

    /// <summary>
    /// Starts both text fields empty rather than null, and T_ItemID is also created as an empty
    /// list, so a new entry has no null text or item list.
    /// </summary>
    public TaskData()
    {
        description = String.Empty;
        InfoforPlayers = String.Empty;
    }
}

#endregion
