/*
 * Positions the tutorial pointer arrow and its dialogue box on a canvas, and keeps a static
 * instance for other code to reach. SetAnchorData copies a target's rotation and position onto the
 * arrow and sets the message and sort order. It then moves the dialogue box to the anchorData
 * entry whose angle range holds the arrow's z rotation, and Update repeats that choice every
 * frame. The six-argument overload and UpdateOffsetValues read offsets from meFTUEController's
 * current event, so that event must exist when they run.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class UIAnchoring : MonoBehaviour
{
    public GameObject arrowParent;
    public RectTransform arrowObj;
    public RectTransform dialogueBoxObj;
    public Text dialogueText;
    public Text dialogueResizeText;
    public Button blackBG;
    public GameObject Panel;
    public int defSortOrder;
    public bool setDefaultSortOrder;

    Canvas ftueCanvas;
    /// <summary>
    /// Holds the target of the last SetAnchorData call. UpdateOffsetValues reads it for UI events,
    /// so a SetAnchorData call with a non-null target has to come first.
    /// </summary>
    Transform currentTempObj;
    static UIAnchoring instance;

    public static UIAnchoring getInstance { get { return instance; } }

    /// <summary>
    /// FindObjectOfType skips inactive objects, so this returns null once Awake has deactivated the
    /// object.
    /// </summary>
    public static UIAnchoring Initialize()
    {
        instance = FindObjectOfType<UIAnchoring>();
        return instance;
    }

    [Space(10)]
    public List<AnchorData> anchorData;

    void Awake()
    {
        instance = this;
        instance = this;
        ftueCanvas = GetComponent<Canvas>();

        // PlayerPrefs.GetInt returns 0 for a missing key, so the canvas stays active on a first
        // run and only a stored 1 hides it.
        if(PlayerPrefs.GetInt("doneWithFTUE") == 1)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // The loop has no break, so when ranges overlap the last match wins. For example, with z
        // at 90 and entries [0,100] then [80,180], the box lands on the second anchor.
        // eulerAngles.z is reported in 0 to 360, so a range that sits entirely below zero never
        // matches.
        for(int i = 0; i < anchorData.Count; i++)
        {
            if (arrowObj.rotation.eulerAngles.z >= anchorData[i].minAngle)
            {
                if (arrowObj.rotation.eulerAngles.z <= anchorData[i].maxAngle)
                {
                    dialogueBoxObj.position = anchorData[i].anchor.position;
                }
            }
        }
    }

    FieldInfo[] fields;
    PropertyInfo[] properties;
    MethodInfo[] methods;
    BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;

    public List<string> methodNames;

    /// <summary>
    /// A null target changes nothing. When setDefaultSortOrder is true, defSortOrder replaces the
    /// passed sortOrder.
    /// </summary>
    public void SetAnchorData(Transform temparrowObj, string textData, int sortOrder, bool uiEvent = false)
    {
        if(temparrowObj != null)
        {
            currentTempObj = temparrowObj;
            arrowObj.rotation = temparrowObj.transform.rotation;
            arrowParent.transform.position = temparrowObj.position;
            for (int i = 0; i < anchorData.Count; i++)
            {
                if (arrowObj.rotation.eulerAngles.z >= anchorData[i].minAngle)
                {
                    if (arrowObj.rotation.eulerAngles.z <= anchorData[i].maxAngle)
                    {
                        dialogueBoxObj.position = anchorData[i].anchor.position;
                    }
                }
            }
            // Concatenating with "" turns a null textData into an empty string.
            dialogueResizeText.text = "" + textData;
            dialogueText.text = "" + textData;
            if (!setDefaultSortOrder)
            {
                ftueCanvas.sortingOrder = sortOrder;
            }
            else
            {
                ftueCanvas.sortingOrder = defSortOrder;
            }
        }
    }


    /// <summary>
    /// For customer and coin references, the target's transform is not copied. Instead the arrow
    /// gets a fixed rotation and sits 2 units right and 1 up from the target, so a target at
    /// (5,3,0) puts the arrow parent at (7,4,0). That override runs after the inspector offsets, so
    /// it replaces both of them. This overload also shows Panel and plays the pop-up clip when Sfx
    /// is on.
    /// </summary>
    public void SetAnchorData(Transform temparrowObj, string textData, int sortOrder, bool uiEvent, bool isCustomerRef, bool isCoinRef)
    {
        if (temparrowObj != null)
        {
            currentTempObj = temparrowObj;
            if(!isCustomerRef && !isCoinRef)
                arrowObj.rotation = temparrowObj.transform.rotation;

            if(!isCustomerRef && !isCoinRef)
                arrowParent.transform.position = temparrowObj.position;

            //Additional Inspector Controls
            if (meFTUEController.getInstance.currentEvent.referenceEventObjs.addRotationOffset)
            {
                arrowObj.localRotation = Quaternion.Euler(meFTUEController.getInstance.currentEvent.referenceEventObjs.RotationOffset);
            }

            if (meFTUEController.getInstance.currentEvent.referenceEventObjs.addPositionOffset)
            {
                arrowParent.transform.position += meFTUEController.getInstance.currentEvent.referenceEventObjs.PositionOffset;
            }

            if (isCustomerRef || isCoinRef)
            {
                // Fixed 90 degree turn about z, built from Euler angles.
                arrowObj.rotation = Quaternion.Euler(0, 0, 90);
            }

            if (isCustomerRef || isCoinRef)
            {
                arrowParent.transform.position = new Vector3(temparrowObj.transform.position.x + 2, temparrowObj.transform.position.y + 1, temparrowObj.transform.position.z);
            }

            for (int i = 0; i < anchorData.Count; i++)
            {
                if (arrowObj.rotation.eulerAngles.z >= anchorData[i].minAngle)
                {
                    if (arrowObj.rotation.eulerAngles.z <= anchorData[i].maxAngle)
                    {
                        dialogueBoxObj.position = anchorData[i].anchor.position;
                    }
                }
            }
            dialogueResizeText.text = "" + textData;
            dialogueText.text = "" + textData;
            if (!setDefaultSortOrder)
            {
                ftueCanvas.sortingOrder = sortOrder;
            }
            else
            {
                ftueCanvas.sortingOrder = defSortOrder;
            }
            getInstance.Panel.SetActive(true);

            if(meGameController.playerData.audioSettings.Sfx)
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.PriyaPopUp);
        }
    }

    /// <summary>
    /// For UI events, the arrow is rebuilt from currentTempObj and both offsets are applied
    /// whatever the add flags say. Otherwise it copies the referenceArrowPosition transform of the
    /// step at currentActionStep.
    /// </summary>
    public void UpdateOffsetValues()
    {
        if (meFTUEController.getInstance.currentEvent.isUIEvent)
        {
            arrowObj.rotation = currentTempObj.transform.rotation;
            arrowParent.transform.position = currentTempObj.position;
            arrowObj.localRotation = Quaternion.Euler(meFTUEController.getInstance.currentEvent.referenceEventObjs.RotationOffset);
            arrowParent.transform.position += meFTUEController.getInstance.currentEvent.referenceEventObjs.PositionOffset;
        }
        else
        {
            arrowParent.transform.position = meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].referenceArrowPosition.transform.position;
            arrowObj.localRotation = meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].referenceArrowPosition.transform.rotation;
        }
    }
}
