using System.Collections.Generic;

/// <summary>
/// One decor stat and the decor controllers whose upgrades add to it.
/// </summary>
[System.Serializable]
public class affectedData
{
    public statsParam affctedParam;
    public List<meDecoreController> associatedDecoreControllers;
}
