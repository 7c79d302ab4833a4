/*
 * Drives one ingredient's sprite, tint and effects through its cooking, cooked, burnt and dragged
 * looks. Init, or InitForAutomation, picks each look's sprite from the upgrade arrays by the
 * stored food upgrade level. ChangeToCooked, ChangeToBurnt and SetDragging then swap
 * imageRef.sprite and start or stop effects through the helpers on welmeVanOperations. After
 * cooking, two coroutines hand off to each other, pulsing the tint between two burn colours until
 * stopLerp halts them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class meIngredient : welmeVanOperations
{
    [Space(20f)]
    public meAudio thisAudio;
    public Ingredient ingredient;

    public Sprite image;
    /// <summary>
    /// Each *_Upgrades array is indexed by upgradeLevel. An empty array keeps the single sprite
    /// above it, while a non-empty one needs an entry for every level the game controller can
    /// return.
    /// </summary>
    public Sprite[] cookingImage_Upgrades;

    public Sprite cookedImage;
    public Sprite[] cookedImage_Upgrades;

    public Sprite burntImage;
    public Sprite[] burntImage_Upgrades;

    public Sprite dragImage;
    public Sprite[] dragImage_Upgrades;

    public Sprite dragBurnt_Image;
    public SpriteRenderer imageRef;

    /// <summary>
    /// Sprite restored when a drag ends; it is saved on pickup, set to the cooked sprite in Init,
    /// and set to the drag sprite by setWarmingState.
    /// </summary>
    private Sprite lastState;
    public meItemUpgrade currentUpgrade;
    public bool canBeAssembled;
    public bool canBeDraggable;
    public bool isGettingDragged;
    public int upgradeLevel;

    public Vector3 initWarmingRot;
    public Vector3 initWarmingScale;
    public Vector3 warmingRot;
    public Vector3 warmingScale;
    public bool setWarmingData;

    public bool isTopping;
    public bool isSpread;
    /// <summary>
    /// Captured on the first enable while its x is still zero, then restored by Reset; only
    /// toppings and spreads use it.
    /// </summary>
    private Vector3 origScale;

    public Vector3 OrigRot;
    bool PlacedOnWarming;

    public bool IsFromAM;

    /// <summary>
    /// Overwritten by whichever ingredient ran Start last, so with several alive it refers to only
    /// one of them.
    /// </summary>
    public static meIngredient instance;
    /// <summary>
    /// Handles of the two colour coroutines, kept so stopLerp can stop whichever is running.
    /// </summary>
    private Coroutine c1;
    private Coroutine c2;
    [Space(10f)]
    [Header("Color Lerp Properties")]
    public AnimationCurve colorAnimCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f), new Keyframe(0f, 0f));
    public AnimationCurve colorAnimCurve2 = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(0f, 0f));

    /// <summary>
    /// Ends of the burn pulse, loaded per ingredient name in Reset; ingredients that are neither
    /// toppings nor spreads rest at BurnColor1.
    /// </summary>
    private Color BurnColor1;
    private Color BurnColor2;


    private void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Every enable clears the drag flag and restores the base sprite and tint through Reset, so a
    /// reused object starts over; the audio component is looked up only if none was assigned.
    /// </summary>
    private void OnEnable()
    {
        if (isTopping || isSpread)
        {
            if (origScale.x == 0)
                origScale = transform.localScale;
        }


        isGettingDragged = false;

        Reset();

        if (thisAudio == null)
        {
            thisAudio = GetComponent<meAudio>();
        }
    }

    /// <summary>
    /// Called with true on pickup and false on drop. It stops the current effect, plays the pickup
    /// or drop sound, then picks a sprite. Assemblable items swap between dragImage and the sprite
    /// saved in lastState; non-assemblable ones switch between dragBurnt_Image and burntImage. If
    /// the needed sprite is missing, no branch runs and the image stays as it is.
    /// </summary>
    public void SetDragging(bool say)
    {
        isGettingDragged = say;

        if (lastVFX_State != effectStates.NONE) //-------------- Because we don't want two same effects to be played at same time on this same machine
            stopEffect(lastVFX_State);


        if (say)
        {
            // Picking up stops the colour pulse and sets the tint back to white.
            stopLerp();
            meAudioController.instance.PlayAudio(thisAudio.thisSouce.sourcePickUp);
        }

        else
            meAudioController.instance.PlayAudio(thisAudio.thisSouce.sourceDrop);


        if (say && dragImage != null && canBeAssembled)
        {
            // Saved before it is replaced, so dropping brings back the cooked or warming look.
            lastState = imageRef.sprite;

            imageRef.sprite = dragImage;

            stopLerp();

            resetWarmingData();
        }

        else if (!say && dragImage != null && canBeAssembled)
        {
            imageRef.sprite = lastState;

            // Dropping an assemblable item restarts the effect stopped at the top of this method.
            playEffect(lastVFX_State);
        }

        else if (say && (dragBurnt_Image != null) && !canBeAssembled)
        {
            imageRef.sprite = dragBurnt_Image;
        }

        else if (!say && burntImage != null && !canBeAssembled)
        {
            imageRef.sprite = burntImage;
            playEffect(lastVFX_State);

            stopLerp();
        }
    }

    /// <summary>
    /// Sets sprites from the upgrade level as Init does, but marks the item IsFromAM, which later
    /// keeps ChangeToCooked from playing the cooked effect and starting the pulse. Unlike Init, it
    /// starts no cooking effect and does no audio lookup. With IsAutoMachineBhaji the cooked sprite
    /// comes from dragImage_Upgrades, so that array must also reach upgradeLevel.
    /// </summary>
    public void InitForAutomation(bool IsAutoMachineBhaji)
    {
        upgradeLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, this.ingredient.Id);

        IsFromAM = true;

        for (int i = 0; i < effects.Count; i++)
        {
            // Maps each effect state to its list index; the ContainsKey check keeps a repeated
            // call from adding a state twice, so the first index listed for a state wins.
            if (!effectRef.ContainsKey(effects[i].State))
                effectRef.Add(effects[i].State, i);
        }

        if (cookingImage_Upgrades.Length > 0)
        {
            image = cookingImage_Upgrades[upgradeLevel];
        }

        if (cookedImage_Upgrades.Length > 0)
        {
            cookedImage = cookedImage_Upgrades[upgradeLevel];

            if (IsAutoMachineBhaji)
                cookedImage = dragImage_Upgrades[upgradeLevel];
        }

        if (dragImage_Upgrades.Length > 0)
        {
            dragImage = dragImage_Upgrades[upgradeLevel];
        }

        if (burntImage_Upgrades.Length > 0)
        {
            burntImage = burntImage_Upgrades[upgradeLevel];
        }

        gameObject.name = ingredient.Name;
        imageRef.sprite = image;
    }

    /// <summary>
    /// Prepares a newly placed ingredient: it clears effect references, restores the warming
    /// transform, reads the upgrade level, registers effects, starts the cooking effect and shows
    /// the upgraded cooking sprite.
    /// </summary>
    public void Init()
    {
        resetVFX_Ref();


        lastState = cookedImage;


        resetWarmingData();


        if (thisAudio == null)
        {
            thisAudio = GetComponent<meAudio>();
        }

        upgradeLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade,this.ingredient.Id);

        for (int i = 0; i < effects.Count; i++)
        {
            if (!effectRef.ContainsKey(effects[i].State))
                effectRef.Add(effects[i].State, i);
        }

        // lastVFX_State is set first, so a drag during cooking can stop this effect and a drop can
        // restart it.
        lastVFX_State = effectStates.COOKING;
        playEffect(effectStates.COOKING);


        if (cookingImage_Upgrades.Length > 0)
        {
            image = cookingImage_Upgrades[upgradeLevel];
        }

        if (cookedImage_Upgrades.Length > 0)
        {
            cookedImage = cookedImage_Upgrades[upgradeLevel];
        }

        if (dragImage_Upgrades.Length > 0)
        {
            dragImage = dragImage_Upgrades[upgradeLevel];
        }

        if (burntImage_Upgrades.Length > 0)
        {
            burntImage = burntImage_Upgrades[upgradeLevel];
        }

        gameObject.name = ingredient.Name;
        imageRef.sprite = image;
    }

    /// <summary>
    /// Shows the cooked sprite if one exists and ends the cooking effect. For other items than
    /// IsFromAM ones, it then plays the cooked effect and starts the colour pulse one second later
    /// via Invoke; stopLerp's CancelInvoke drops that pending call.
    /// </summary>
    public void ChangeToCooked()
    {
        if (cookedImage != null)
        {
            imageRef.sprite = cookedImage;
        }

        stopEffect(effectStates.COOKING);


        if (!IsFromAM)
        {
            playEffect(effectStates.COOKED);
            Invoke("StartColorlerp", 1.0f);
        }
    }

    private void StartColorlerp()
    {
        c1 = StartCoroutine(startBurntColorByAnim1());
    }


    /// <summary>
    /// The sprite block runs only when the sprite actually changes to burntImage; a second call
    /// skips it but still adds the item to the burnt list and updates the counts again. The rest
    /// switches the effect from cooked to burnt, registers the item with the trash controller,
    /// updates the burn count and burn task, and stops the pulse.
    /// </summary>
    public void ChangeToBurnt(int stationIndex)
    {
        if (burntImage != null && imageRef.sprite != this.burntImage)
        {
            imageRef.sprite = this.burntImage;

            //---------- this is for burnt secnerion ------------//

            if (PlayerPrefs.GetInt("BurntFTUE") == 0 && meFTUEController.getInstance != null)
            {
                // stationIndex picks which per-station event on meFTUEController is pointed at
                // this ingredient; other names than the two listed play no event.
                switch (this.ingredient.Name)
                {
                    case "Vada":
                        meFTUEController.getInstance.vadaBurntEvent[stationIndex].actionSteps.Steps[0].ActionObjName = this.ingredient.Name;
                        meFTUEController.getInstance.vadaBurntEvent[stationIndex].actionSteps.Steps[0].dragObjName = this.ingredient.Name;
                        meFTUEController.getInstance.vadaBurntEvent[stationIndex].actionSteps.Steps[1].dragObjName = this.ingredient.Name;
                        meFTUEController.getInstance.playNonSequentialEvent(meFTUEController.getInstance.vadaBurntEvent[stationIndex]);
                        break;

                    case "Veggies":

                        meFTUEController.getInstance.bhajiBurntEvent[stationIndex].actionSteps.Steps[0].ActionObjName = this.ingredient.Name;
                        meFTUEController.getInstance.bhajiBurntEvent[stationIndex].actionSteps.Steps[0].dragObjName = this.ingredient.Name;
                        meFTUEController.getInstance.bhajiBurntEvent[stationIndex].actionSteps.Steps[1].dragObjName = this.ingredient.Name;
                        meFTUEController.getInstance.playNonSequentialEvent(meFTUEController.getInstance.bhajiBurntEvent[stationIndex]);
                        break;
                }

                // Saved as 1 right after the events are sent, so the first-burn analytics fire at
                // most once per saved profile; currentXpIndex + 1 is what gets reported as the
                // level.
                int first_food_burted_value = PlayerPrefs.GetInt("is_Food_Burnt_For_The_First_Time");

                if(first_food_burted_value == 0)
                {
                    string stayType = meGameController.instance.screenstate.ToString();
                    int playerXPLevel = meGameController.instance.currentXpIndex + 1;
                    int currentLevelPlayed = meGameController.playerData.lastlevelplayed;
                    string userID = meGameController.playerData.userID;



                    meAnalyticsManager.instance.SetFTUE_Food_Burnt_For_The_First_Time_Event();
                    meAnalyticsManager.instance.First_time_food_burnt(playerXPLevel, meCuisineController.instance.selectedCuisineController.cuisineId, currentLevelPlayed, userID);



                    PlayerPrefs.SetInt("is_Food_Burnt_For_The_First_Time", 1);
                  
                }
            }
            //---------- this is for burnt secnerion ------------//
        }

            stopEffect(effectStates.COOKED);

        playEffect(effectStates.BURNT);

        meTrashController.trashController.burntRawItem.Add(this);

        // tempburntingData is indexed by ingredient.Id, so the id must be a valid index or key
        // there.
        meGameController.getInstance.setingburnCount(meGameController.getInstance.tempburntingData[ingredient.Id]);

        TaskConfiguration.getInstance.Task_CheckingBurnCount(ingredient.Id);

        Debug.Log(" bURNT ITEM LIST SIZE IS " + meTrashController.trashController.burntRawItem.Count);

        stopLerp();
    }

    /// <summary>
    /// Restores the base sprite and the saved scale for toppings and spreads, and reloads both burn
    /// colours; only other ingredients have their tint reset, to BurnColor1.
    /// </summary>
    public void Reset()
    {
        imageRef.sprite = image;

        if (isTopping || isSpread)
        {
            transform.localScale = origScale;
        }


        BurnColor1 = meGameController.getInstance.getBurntColor(this.ingredient.Name, 0);
        BurnColor2 = meGameController.getInstance.getBurntColor(this.ingredient.Name, 1);
        if (!isTopping && !isSpread)
            imageRef.color = BurnColor1;

    }

    public void Reset_All()
    {
        Reset();

        resetVFX_Ref();
    }

    /// <summary>
    /// Makes the drag sprite the one restored after the next drag and, when setWarmingData is set,
    /// applies the warming rotation and scale; resetWarmingData returns the transform to the init
    /// values.
    /// </summary>
    public void setWarmingState()
    {
        lastState = dragImage;

        if (setWarmingData)
        {
            transform.eulerAngles = warmingRot;
            transform.localScale = warmingScale;
        }
    }

    public void resetWarmingData()
    {
        if (setWarmingData)
        {
            transform.eulerAngles = initWarmingRot;
            transform.localScale = initWarmingScale;
        }
    }

    /// <summary>
    /// Fades from BurnColor1 toward BurnColor2 along colorAnimCurve, one step per frame, then
    /// starts the reverse fade, which in turn starts this one again, so the pulse loops until
    /// stopped. The step is 1 / ingBurntLerpSpeed, so a speed of 60 takes about 60 frames per half.
    /// </summary>
    private IEnumerator startBurntColorByAnim1()
    {
        yield return new WaitForSeconds(0f);
        for (float i = 0; i <= 1; i += 1 / meGameController.getInstance.ingBurntLerpSpeed)
        {
            float timePercent = Mathf.Clamp(colorAnimCurve.Evaluate(i), 0, 1);

            imageRef.color = Color.Lerp(BurnColor1, BurnColor2, timePercent);

            yield return null;
        }

        // The new handle is stored in c2 here and in c1 in the reverse half, so stopLerp reaches
        // the coroutine that is currently running.
        c2 = StartCoroutine(startBurntColorByAnim2());
        yield return null;
    }
    private IEnumerator startBurntColorByAnim2()
    {
        for (float i = 0; i <= 1; i += 1 / meGameController.getInstance.ingBurntLerpSpeed)
        {
            float timePercent = Mathf.Clamp(colorAnimCurve2.Evaluate(i), 0, 1);

            imageRef.color = Color.Lerp(BurnColor2, BurnColor1, timePercent);

            yield return null;
        }

        c1 = StartCoroutine(startBurntColorByAnim1());
        yield return null;
    }

    /// <summary>
    /// Starts the pulse from its reverse half after one second, only if the item is not being
    /// dragged by then; toppings and spreads never pulse.
    /// </summary>
    public void startBurntLerp()
    {
        if (!isTopping && !isSpread)
            StartCoroutine(startLerpWait(1f));

    }
    private IEnumerator startLerpWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isGettingDragged)
            c2 = StartCoroutine(startBurntColorByAnim2());
    }

    /// <summary>
    /// Sets the tint to white, stops the pulse coroutines through their saved handles, and cancels
    /// pending Invoke calls on this component, such as the delayed StartColorlerp; toppings and
    /// spreads are left unchanged.
    /// </summary>
    public void stopLerp()
    {
        if (!isTopping && !isSpread)
        {
            imageRef.color = Color.white;

            if (c1 != null)
                StopCoroutine(c1);
            else
                StopCoroutine(startBurntColorByAnim1());

            if (c2 != null)
                StopCoroutine(c2);
            else
                StopCoroutine(startBurntColorByAnim2());

            CancelInvoke();

            StopCoroutine(startLerpWait(0f));

        }
    }
}
