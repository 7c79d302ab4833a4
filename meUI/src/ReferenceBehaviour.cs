/*
 * After a random short delay, finds a child named ref as the reference point and pulls upgrade
 * parameters and audio clips from the meStaionController on itself or a parent.
 */
using UnityEngine;

public class ReferenceBehaviour : MonoBehaviour
{
    public AcceptInput inputType;
    public ProcessingType processingType;
    GameObject objectHolder;
    public GameObject ObjectHolder
    {
        get
        {
            return objectHolder;
        }
        set
        {
            objectHolder = value;
        }
    }

    public Transform referencePos;

    Audios audioReference;
    meStaionController baseStationReference;
    meStationUpgradeParam upgradeparams;
    meIngredient ingredientOnStation;

    public meIngredient IngredientOnStation
    {
        get
        {
            return this.ingredientOnStation;
        }
    }
    bool stationsIsProcessing;

    //called just before Initializeing the script
    public virtual void Start()
    {
        // Waits a random 0 to 0.5 seconds. The fields stay null until AssignRandom runs, and
        // Invoke finds that method by name, so renaming it breaks this call.
        Invoke("AssignRandom", Random.Range(0.0f, 0.5f));
    }
    void AssignRandom()
    {
        Transform t = transform.Find("ref");
        // Without a child named ref, referencePos keeps its serialized value.
        if (t != null)
        {
            referencePos = t.transform;
        }
        baseStationReference = transform.GetComponentInParent<meStaionController>();
        if (baseStationReference != null)
        {
            upgradeparams = baseStationReference.defaultParam;
            audioReference = baseStationReference.clips;
        }
    }
}
