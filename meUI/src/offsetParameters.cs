using UnityEngine;

/// <summary>
/// Offsets added to a tutorial arrow's position and rotation (Euler angles).
/// </summary>
[System.Serializable]
public class offsetParameters
{
    public Vector3 PositionOffset;
    public Vector3 RotationOffset;
}
