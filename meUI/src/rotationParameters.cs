using UnityEngine;

/// <summary>
/// Whether a station turns the product placed on it, and to which Euler angles.
/// </summary>
[System.Serializable]
public class rotationParameters
{
    public bool rotateProduct;
    public Vector3 rotationVector;
}
