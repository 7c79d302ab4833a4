/*
 * Marks a warming slot. Lock(true) enables its collider, shows the lock object and sets IsActive,
 * and Lock(false) undoes all three. Start caches the meAudio component after the base setup runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class meWarming : ReferenceBehaviour
{

    public GameObject lockObject;
    public List<int> acceptIngredient;

    [HideInInspector]
    public meAudio thisSource;

    private bool isActive;
    public bool IsActive {
        get {
            return isActive;
        }
    }

    public void ResetObjectReference()
    {
        // Clears the held object so the slot can accept another.
        ObjectHolder = null;
    }

    public override void Start()
    {
        base.Start();
        thisSource = GetComponent<meAudio>();
    }

    public void Lock(bool say)
    {
        GetComponent<PolygonCollider2D>().enabled = say;
        lockObject.SetActive(say);
        isActive = say;
    }
}
