using System.Collections.Generic;

/// <summary>
/// The steps of an in-level tutorial event. ID is the food item whose unlock level (unlocksAt)
/// decides the level the event joins.
/// </summary>
[System.Serializable]
public class InGameSteps
{
    public int ID;
    public int unlocksAt;
    public List<Actions> Steps;
}
