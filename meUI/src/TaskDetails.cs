/// <summary>
/// A task card's index in the cuisine's task list.
/// </summary>
[System.Serializable]
public class TaskDetails
{
    public int cardIndex;
}
