/*
 * Registers this geometry scene with the cuisine controller on Awake, sets which objects are
 * active depending on whether the market data enables the automatic machine, and unloads the
 * geometry scene for the selected cuisine. Awake makes this instance the loaded setup and copies
 * its inGameController into selectedCuisineController. SceneUnload and the unload coroutine build
 * the scene name from that selected controller's cuisineId, so they rely on Awake having run
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class meGeometrySetup : MonoBehaviour
{
    public GameObject wireFrame;
    public meIngameCuisineController inGameController;
    public meObjectPoolController inGamePoolController;

    [Space]
    [Header("Adjustments for Automatic Machine")]
    public GameObject[] ObjectsToDisableForAutoMachine;
    public GameObject[] ObjectsToEnableForAutoMachine;

    void Awake()
    {
        // This is assigned before setGeometry is called, and the next assignment reads
        // inGameController back from this same instance through LoadedCuisineSetup.
        meCuisineController.instance.LoadedCuisineSetup = this;
        UIRoot.root.preLevelSelect.setGeometry();
        meCuisineController.instance.selectedCuisineController = meCuisineController.instance.LoadedCuisineSetup.inGameController;
    }
    
    /// <summary>
    /// When the flag is off, each list gets the opposite state, so calling this again after the
    /// flag changes reverses an earlier call; null array entries are skipped.
    /// </summary>
    public void AutoMachine_Init()
    {
        if (UIRoot.root.marketData.IsAutoMachineEnabled)
        {
            for (int i = 0; i < ObjectsToDisableForAutoMachine.Length; i++)
            {
                if (ObjectsToDisableForAutoMachine[i] != null)
                    ObjectsToDisableForAutoMachine[i].SetActive(false);
            }

            for (int i = 0; i < ObjectsToEnableForAutoMachine.Length; i++)
            {
                if (ObjectsToEnableForAutoMachine[i] != null)
                    ObjectsToEnableForAutoMachine[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < ObjectsToDisableForAutoMachine.Length; i++)
            {
                if (ObjectsToDisableForAutoMachine[i] != null)
                    ObjectsToDisableForAutoMachine[i].SetActive(true);
            }

            for (int i = 0; i < ObjectsToEnableForAutoMachine.Length; i++)
            {
                if (ObjectsToEnableForAutoMachine[i] != null)
                    ObjectsToEnableForAutoMachine[i].SetActive(false);
            }
        }
    }

    public void SceneUnload()
    {
        if (meFTUEController.getInstance != null)
        {
            meFTUEController.getInstance.ClearNonSeq_FTUE();
        }
        // The scene name is "Geometry" plus cuisineId; for example, cuisineId 3 gives "Geometry3".
        // The coroutine only starts when that scene is loaded.
        if (SceneManager.GetSceneByName("Geometry" + meCuisineController.instance.selectedCuisineController.cuisineId).isLoaded)
        {
            StartCoroutine(unloadScene());
        }
    }

    IEnumerator unloadScene()
    {
        AsyncOperation op = null;
        if (SceneManager.GetSceneByName("Geometry" + meCuisineController.instance.selectedCuisineController.cuisineId).isLoaded)
        {
            op = SceneManager.UnloadSceneAsync("Geometry" + meCuisineController.instance.selectedCuisineController.cuisineId);
        }
        
        // Keeps the coroutine running until the unload operation reports full progress.
        yield return new WaitWhile(() => op.progress < 1);
    }
}
