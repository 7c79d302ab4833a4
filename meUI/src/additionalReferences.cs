using UnityEngine;

/// <summary>
/// Extra effect wiring for a welmeVanOperations object: referenceobjName names the effect to
/// spawn at referenceObj, and spawnedObj keeps the spawned effect so it is spawned only once.
/// </summary>
[System.Serializable]
public class additionalReferences
{
    public GameObject spawnedObj;
    public GameObject referenceObj;
    public GameObject referenceobjName;
}
