/*
 * Manages one slot of an automation station. It tracks the item placed in the slot, snaps that
 * item back to a child "ref" transform, and passes slot counts and trash events to the parent
 * meAutomation. Start finds the station among the parents and, after a random 0–0.5 s delay, finds
 * the child named "ref". SetAutomationReference can replace the station later.
 */
using UnityEngine;

public class meAutomationContainer : MonoBehaviour
{

    private meAutomation automationStationReference;

    /// <summary>
    /// holds the transform properties over here
    /// </summary>
    public Transform referencePos;

    public AcceptInput input;
    /// <summary>
    /// Reads the station's CanBeserved each time it is called, so the station reference must
    /// already be set.
    /// </summary>
    public bool CanBeDragged { get { return automationStationReference.CanBeserved; } }

    GameObject itemHolding;

    // Use this for initialization
    void Start()
    { //add random delay on startup to offset the slots in attractive manner
        Invoke("AssignRandom", Random.Range(0, 0.5f));
        automationStationReference = GetComponentInParent<meAutomation>();
    }

    public void SetAutomationReference(meAutomation auto)
    {
        automationStationReference = auto;
    }

    private void AssignRandom()
    {
        Transform t = transform.Find("ref");
        if (t != null)
            referencePos = t;
    }

    public GameObject ItemHolding
    {
        get
        {
            return itemHolding;
        }
        set
        {
            itemHolding = value;
        }
    }

    /// <summary>
    /// Needs both ItemHolding and referencePos to be non-null. It copies the reference's world
    /// position and local scale onto the held item.
    /// </summary>
    void ResetItemHolding()
    {
        ItemHolding.transform.position = referencePos.transform.position;
        ItemHolding.transform.localScale = referencePos.transform.localScale;
    }

    /// <summary>
    /// On AutoStart stations with a non-automatic machine, the product stays in the slot with its
    /// default sprite restored. On automatic machines the slot is emptied. Either way the station's
    /// trash handler runs afterwards. Assembly stations only clear the slot, and other types do
    /// nothing.
    /// </summary>
    public void ResetObjectReference()
    {
        if (automationStationReference.automationType == AutomationType.AutoStart)
        {
            if (!automationStationReference.stationController.isAutomaticMachine)
            {
                ItemHolding.GetComponent<meProduct>().SetDefaultSprite();
                ResetItemHolding();
            }

            else
            {
                ItemHolding = null;

            }

            automationStationReference.OnTrashAutomation();
        }

        else if (automationStationReference.automationType == AutomationType.Assembly)
        {
            ItemHolding = null;
        }
    }

    /// <summary>
    /// Dec_Slot and Inc_Slot change the station's filled-slot count by exactly one.
    /// </summary>
    public void Dec_Slot()
    { automationStationReference.setNumberofSlotsFilled(-1); }

    public void Inc_Slot()
    { automationStationReference.setNumberofSlotsFilled(1); }

}
