/*
 * Shows cooking progress on an Image on the same object: a coroutine raises fillAmount from 0 to 1
 * over cookingTime seconds, then empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class meFillMeter : MonoBehaviour {

    public Image fillImage;
    public float cookingTime;
    public float burnTime;

    private float tempCookingTime;
    private float tempBurnTime;

    // Use this for initialization
    void Awake () {

        // Needs an Image on this object; it starts empty and green.
        fillImage = GetComponent<Image>();
        fillImage.fillAmount = 0;
        fillImage.color = Color.green;
	}

    public void Init()
    {
        tempBurnTime = 0;
        tempCookingTime = 0;
        fillImage.fillAmount = 0;

        startCooking_Timer();
    }

    public void Init(float cookingtime, float burntime)
    {
        burnTime = burntime;
        cookingTime = cookingtime;

        tempBurnTime = 0;
        tempCookingTime = 0;
        fillImage.fillAmount = 0;
        // Timings are stored either way, but the fill runs only when the game controller's
        // useFillMeter is on.
        if (meGameController.getInstance.useFillMeter)
        {
            startCooking_Timer();
        }
    }

    public void ResetMeter()
    {
        // Does not stop a running fill coroutine, which sets the amount again on its next frame.
        fillImage.fillAmount = 0;
    }

	// Update is called once per frame
	void Update () {
        
    }

    public void startCooking_Timer()
    {
        // Each call starts a separate coroutine, and running ones all advance the same
        // tempCookingTime.
        StartCoroutine(startCooking_Fill());
    }


    IEnumerator startCooking_Fill()
    {
        fillImage.fillAmount = 0;
        // With cookingTime 4, after 2 seconds the fill reads 0.5; a cookingTime of 0 or less skips
        // the loop and the fill stays 0.
        while (tempCookingTime < cookingTime)
        {
            tempCookingTime += Time.deltaTime;
            fillImage.fillAmount = tempCookingTime / cookingTime;
            yield return null;
        }
        // Once full, the timer and fill return to 0 so the meter is ready for the next call.
        tempCookingTime = 0;
        fillImage.fillAmount = 0;
    }

}
