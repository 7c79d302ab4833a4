/*
 * Inspector-editable record naming a RectTransform anchor and its angle range.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnchorData
{
    public string anchorName;
    public RectTransform anchor;
    public float minAngle;
    public float maxAngle;
}
