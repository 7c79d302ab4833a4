/*
 * Holds the fill meters of four groups, registers itself as the scene-wide instance in Awake, and
 * empties every meter in Start.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class meFillController : MonoBehaviour {

    public List<meFillMeter> kadaiFills;
    public List<meFillMeter> tawaFills;
    public List<meFillMeter> teaFills;
    public List<meFillMeter> sandwichFills;

    #region "Singleton"
    /// <summary>
    /// Filled by Initialize through FindObjectOfType, so it points at the first controller found,
    /// not necessarily this one.
    /// </summary>
    public static meFillController instance;
    public static meFillController getInstance
    {
        get
        {
            return instance;
        }
    }

    #endregion
    // Use this for initialization
    public void Start()
    {
        // Awake has already run by now, so the instance is set before meters are reset.
        ResetMeter();
    }

    public void Awake () {
        Initialize();
    }

    /// <summary>
    /// Finds the meFillController instance in the scene
    /// </summary>
    /// <returns>returns the meFillController instance</returns>
    public static meFillController Initialize()
    {
        instance = FindObjectOfType<meFillController>();
        return instance;
    }


    /// <summary>
    /// Visits every meter in all four lists and sets its fill to zero; empty lists are skipped.
    /// </summary>
    private void ResetMeter()
    {
        for (int i = 0; i < kadaiFills.Count; i++)
        {
            kadaiFills[i].ResetMeter();
         }

        for (int i = 0; i < tawaFills.Count; i++)
        {
            tawaFills[i].ResetMeter();
        }

        for (int i = 0; i < teaFills.Count; i++)
        {
            teaFills[i].ResetMeter();
        }

        for (int i = 0; i < sandwichFills.Count; i++)
        {
            sandwichFills[i].ResetMeter();
        }


    }
    

}
