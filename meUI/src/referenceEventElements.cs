using UnityEngine;

/// <summary>
/// The target and presentation of a UI tutorial event. When referenceEventObj is not set, the
/// object named eventObjName is looked up.
/// </summary>
[System.Serializable]
public class referenceEventElements
{
    public float waitTime;
    public GameObject referenceEventObj;
    public string eventObjName;
    public int sortingOrder;
    public GameObject ftueHighlighter;

    public bool showArrow;
    public bool showBG;
    public bool TapAnyWhere;
    public bool stopLevelselectScroll;
    public bool isBoosterEquipEvent;

    public bool addRotationOffset;
    /// <summary>
    /// Euler angles.
    /// </summary>
    public Vector3 RotationOffset;
    public bool addPositionOffset;
    public Vector3 PositionOffset;
}
