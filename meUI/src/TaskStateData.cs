/// <summary>
/// Saved state of one task, by task ID: 0 open, 1 done, 2 check mark shown, 3 claimed. A struct:
/// callers copy an entry out of its list, change it and write it back.
/// </summary>
[System.Serializable]
public struct TaskStateData
{
    public string ID;
    public int TaskState;
}
