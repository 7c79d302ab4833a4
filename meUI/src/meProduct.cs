/*
 * Assembles a dish one sprite at a time as ingredient IDs arrive. It maps each assembly ID to the
 * SpriteRenderer that draws it and keeps a sorted list of the IDs added, from which the cuisine
 * controller derives the product ID. Init must run before any sprite setter, because it resets
 * state, builds the ID-to-renderer map once, reads upgrade levels and picks the default sprite and
 * burn colours. Dishes using multiFoodParams go through raw, cooked and burnt stages that repaint
 * layers from layerUpgrades by each ingredient's upgrade level. While cooking, two coroutines hand
 * off to each other and pulse the enabled layers between the burn colours until stopLerp ends
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// produced from combining ingredients as per recepi
/// </summary>
public class meProduct : welmeVanOperations
{

    //ProductType: non-layered burger, layered uttapam, multilayered multiorder selective layer
    public meAudio thisAudio;
    public MProduct product;
    private int productPrice;
    public SpriteRenderer productImageReference;
    public SpriteRenderer[] lerpLayers;

    public ProductType productType;
    public Sprite defaultSprite;
    public Sprite[] topLayerSprite;

    [System.Serializable]
    public class AssemblyLayer
    {
        public SpriteRenderer assemblyObject;        
        public int assemblyId;
    }

    /// <summary>
    /// Order matters: the last entry is treated as the top layer, and layerUpgrades is read with
    /// the same index as this array.
    /// </summary>
    public AssemblyLayer[] assemblyLayers;

    [Header("Upgrade layer images"),Space(10)]
    public bool layered;
    public List<LayerUpgrades> layerUpgrades;
    public Sprite[] topLayerSprite_Closed;
    public Sprite[] topLayerSprite_Open;

    [Space(10)]
    public List<Sprite> NonLayerUpgrades;
    public List<Sprite> DefaultSprite_NonLayer;
    public List<Sprite> draggedImage_NonLayer;

    [Space(10)]    
    public SpriteRenderer[] resetReferences;

    /// <summary>
    /// Built once by SetLayers. Two assemblyLayers with the same assemblyId would make
    /// Dictionary.Add throw.
    /// </summary>
    private Dictionary<int, SpriteRenderer> layers; //Key: id of the product sent by mule; its IngredientID, Value: sprite renderer associated with it

    /// <summary>
    /// ValidateProduct keeps this list sorted, so the same ingredients added in any order resolve
    /// to the same product.
    /// </summary>
    public List<int> assembledIngredientIds; //usd to validate product name, storing Mule assembly ids(riceId, pattyID, etc)

    public bool canBeServed;
    public bool canBeCooked;
    public bool canBeUpgraded;
    public bool supportMultiProd;
    public bool productForCooking;
    public MultiProductSupport multiFoodParams;
    public int validProductIdForSearving;

    /// <summary>
    /// Read in Init. It indexes NonLayerUpgrades, DefaultSprite_NonLayer, draggedImage_NonLayer and
    /// the top-layer sprite arrays.
    /// </summary>
    private int upgradeLevel;
    private int ingredientUpgradeLevel;
    [HideInInspector]
    public bool isGettingDragged;

    public int[] productIds;
    public mePremiumContainer ContainerRef;

    public bool usePickOffset;
    public float pickScaleOffset;

    private void SetLayers()
    {
        layers = new Dictionary<int, SpriteRenderer>();
        for (int i = 0; i < assemblyLayers.Length; i++)
        {
            layers.Add(assemblyLayers[i].assemblyId, assemblyLayers[i].assemblyObject); //IngredientAssembly ID is a registry with the product id list that the mule sends
        }
    }

    /// <summary>
    /// Reset runs before upgradeLevel is read. On the first call it therefore closes the top layer
    /// with the level-0 sprite, and on later calls with the level from the previous Init.
    /// </summary>
    public void Init()
    {
        Reset();
        if (layers == null)
            SetLayers();

        assembledIngredientIds = new List<int>();
        if (thisAudio == null)
            thisAudio = GetComponent<meAudio>();
        
        // The ContainsKey guard keeps the first effect index for each state and ignores later
        // effects with the same state.
        for (int i = 0; i < effects.Count; i++)
        {
            if (!effectRef.ContainsKey(effects[i].State))
                effectRef.Add(effects[i].State, i); //key:effect_state value: index
        }

        if (effects.Count > 0 && supportMultiProd)
        {
            // Multi-product dishes also clear their VFX reference and rotation, and set
            // lastVFX_State to NONE so the first stopEffect has nothing live to stop.
            resetVFX_Ref();
            resetPickRotation();
            lastVFX_State = effectStates.NONE;

        }
        if(product.ingredientIds.Count > 0)                
            assembledIngredientIds.Add(product.ingredientIds[0]); //the first thing you do is add the first bun and wait for the rest
        
        //set upgrades to the products
        if (!product.productName.Contains("Uttapa"))
        {
            upgradeLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, product.ID);//product.ID = the product list registry
        }
        else
        {
            // Names containing Uttapa read the upgrade level stored under the fixed ID 1 instead
            // of their own product ID.
            upgradeLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, 1);
        }

        // Layer art is refreshed before the default sprite is chosen. For layered dishes
        // GetDefaultSprite returns null, so productImage is cleared.
        set_UpgradeAssets();
        defaultSprite = GetDefaultSprite();
        product.productImage = defaultSprite;

        if (productImageReference != null)
            productImageReference.sprite = product.productImage; //productImageReference is the image that serves as the thing that is dragged around. The dish image

        // Index 0 and 1 give the two endpoints the burn pulse blends between.
        BurnColor1 = meGameController.getInstance.getBurntColor(product.productName, 0);
        BurnColor2 = meGameController.getInstance.getBurntColor(product.productName, 1);
        
        for (int i = 0; i < effects.Count; i++)
        {
            if (!effectRef.ContainsKey(effects[i].State))
                effectRef.Add(effects[i].State, i); //key:effect_state value: index
        }

    }

    /// <summary>
    /// Uses the upgradeLevel read in Init, so it must be called after Init.
    /// </summary>
    public void Init_NonLayered()
    {
        if (!layered)
            productImageReference.sprite = NonLayerUpgrades[upgradeLevel]; //add the upgraded sprite to the reference object, used to ge the image when the mouse is over it, sets up a new reference image
    }

    /// <summary>
    /// Unknown IDs return early. Any cuisine other than 2 just reveals the layer, except that an ID
    /// equal to validProductIdForSearving on a single-product dish also opens the top layer and
    /// makes the dish servable. Cuisine 2 repaints layers with upgrade sprites.
    /// </summary>
    public void SetProductSprite(int id) //id is the product ID
    {
        if ((layers.Count == 0) || (!layers.ContainsKey(id)))
            return;

        if (meCuisineController.instance.selectedCuisineController.cuisineId != 2)
        {
            if (layers.ContainsKey(id))
            {
                layers[id].enabled = true;
                assembledIngredientIds.Add(id);
                if (!supportMultiProd)
                {
                    if (id == validProductIdForSearving) // mule id, ingredients and stations IDs are controlled by individual mule , eg: bun mule may have a separate id 15 for product1 and so on whereas the customer can have multiple orders , in this case the product is essentialy served,
                    {
                        ChangeTopLayer();   // it is a reference which is later used to change the top layer of the product, as this is the essential thins it triggers a delegate subscribed to the change top layer event of product
                        canBeServed = true;
                    }
                }

                ValidateProduct(); // validates the product
            }
            else
                layers[id].enabled = false;
        }
        else
        {
            SpriteRenderer tempLayer;
            // When setDefaultCooked is on, the base layer (ID 1) is shown and painted first,
            // whichever ingredient arrived.
            if (layers.TryGetValue(1, out tempLayer) && multiFoodParams.setDefaultCooked)
            {
                tempLayer.enabled = true;
                tempLayer.sprite = getLayerSprite(1,multiFoodParams.setDefaultCooked);
            }
                
            
            if (layers.TryGetValue(id, out tempLayer))
            {
                tempLayer.enabled = true;
                // ID 1 was painted just above, so it is skipped here.
                if(id != 1)
                    tempLayer.sprite = getLayerSprite(id, multiFoodParams.setDefaultCooked);
                assembledIngredientIds.Add(id);
                if (id == validProductIdForSearving)
                    canBeServed = true;

                ValidateProduct();
            }
            else
                layers[id].enabled = false;
        }
    }

    /// <summary>
    /// Adds a raw ingredient and records it as a topping or a spread. Cooking becomes possible when
    /// the spread count reaches maxSpreads exactly; with maxSpreads 2, the second spread sets
    /// canBeCooked.
    /// </summary>
    public void SetProductSprite_Uncooked(int id, bool isTopping, bool isSpread)
    {
        if ((layers.Count == 0) || (!layers.ContainsKey(id)))
            return;
        SpriteRenderer tempLayer;
        if (layers.TryGetValue(id, out tempLayer))
        {
            tempLayer.enabled = true;
            tempLayer.sprite = getLayerSprite(id, false);
            assembledIngredientIds.Add(id);

            if (isTopping)
                multiFoodParams.assembledToppings.Add(id);
            else if (isSpread)
                multiFoodParams.assembledSpreads.Add(id);

            if (multiFoodParams.assembledSpreads.Count == multiFoodParams.maxSpreads)
                canBeCooked = true;

            ValidateProduct();
        }
        else
            layers[id].enabled = false;
    }

    /// <summary>
    /// Repaints the base layer and every recorded spread and topping with its cooked sprite, then
    /// swaps the effect from the last state to COOKED. IDs with no renderer are skipped.
    /// </summary>
    public void SetProductSprite_Cooked()
    {

        SpriteRenderer tempLayer;
        if (layers.TryGetValue(1, out tempLayer))
        {
            tempLayer.enabled = true;
            tempLayer.sprite = getLayerSprite(1, true);
            ValidateProduct();
        }

        for (int i = 0; i < multiFoodParams.assembledSpreads.Count; i++)
        {
            if (layers.TryGetValue(multiFoodParams.assembledSpreads[i], out tempLayer))
            {
                tempLayer.enabled = true;
                tempLayer.sprite = getLayerSprite(multiFoodParams.assembledSpreads[i], true);
                ValidateProduct();
            }
        }

        for (int i = 0; i < multiFoodParams.assembledToppings.Count; i++)
        {
            if (layers.TryGetValue(multiFoodParams.assembledToppings[i], out tempLayer))
            {
                tempLayer.enabled = true;
                tempLayer.sprite = getLayerSprite(multiFoodParams.assembledToppings[i], true);
                ValidateProduct();
            }
        }

        stopEffect(lastVFX_State);
        playEffect(effectStates.COOKED);

    }

    /// <summary>
    /// Shows the burnt base image and hides every spread and topping layer. It then switches the
    /// effect to BURNT, queues the dish on the trash controller and updates the burn counters and
    /// the task check for this product ID.
    /// </summary>
    public void SetProductSprite_Burnt(int stationIndex)
    {

        SpriteRenderer tempLayer;
        if (layers.TryGetValue(1, out tempLayer))
        {
            tempLayer.enabled = true;
            tempLayer.sprite = multiFoodParams.burntImage[0];
        }

        for (int i = 0; i < multiFoodParams.assembledSpreads.Count; i++)
        {
            if (layers.TryGetValue(multiFoodParams.assembledSpreads[i], out tempLayer))
            {
                tempLayer.enabled = false;
            }
        }

        for (int i = 0; i < multiFoodParams.assembledToppings.Count; i++)
        {
            if (layers.TryGetValue(multiFoodParams.assembledToppings[i], out tempLayer))
            {
                tempLayer.enabled = false;
            }
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial can fire until
        // "BurntFTUE" is set to a non-zero value. The first-burn analytics inside are also gated
        // by this check.
        if (PlayerPrefs.GetInt("BurntFTUE") == 0 && meFTUEController.getInstance != null) 
        {

            switch (product.productName)
            {
                // Points the first two tutorial steps for this station at this product's name
                // before playing the event. stationIndex must be valid for uttapaBurntEvent.
                case "Uttapa":  meFTUEController.getInstance.uttapaBurntEvent[stationIndex].actionSteps.Steps[0].ActionObjName = product.productName;
                                meFTUEController.getInstance.uttapaBurntEvent[stationIndex].actionSteps.Steps[0].dragObjName = product.productName;
                                meFTUEController.getInstance.uttapaBurntEvent[stationIndex].actionSteps.Steps[1].dragObjName = product.productName;
                                meFTUEController.getInstance.playNonSequentialEvent(meFTUEController.getInstance.uttapaBurntEvent[stationIndex]); break;
            }
        
            
            int isfirstime = PlayerPrefs.GetInt("is_Food_Burnt_For_The_First_Time");

            if (isfirstime == 0)
            {

                meAnalyticsManager.instance.SetFTUE_Food_Burnt_For_The_First_Time_Event();

                string screenstate = meGameController.instance.screenstate.ToString();
                int LevelOrder = meGameController.instance.currentXpIndex + 1;
                int LevelID = meGameController.playerData.lastlevelplayed;
                string UserID = meGameController.playerData.userID;

                meAnalyticsManager.instance.First_time_food_burnt(LevelOrder, meCuisineController.instance.selectedCuisineController.cuisineId, LevelID, UserID);
                // Writing 1 after sending keeps the first-burn analytics from firing again on this
                // device.
                PlayerPrefs.SetInt("is_Food_Burnt_For_The_First_Time", 1);

            }
        }
        
        stopEffect(lastVFX_State);
        playEffect(effectStates.BURNT);
        meTrashController.trashController.burntProductItem.Add(this);
        meGameController.getInstance.setProductburnCount(meGameController.getInstance.tempburntprodData[product.ID]);
        TaskConfiguration.getInstance.Task_CheckProdBurnCount(product.ID);

    }

    /// <summary>
    /// Looks up the ingredient's name (the base layer uses baseLayerName) and scans every
    /// layerUpgrades entry whose Layername contains it. The last match wins, and the method returns
    /// null when nothing matches. The sprite is taken at the ingredient's own upgrade level, so
    /// that level must be within the matched array.
    /// </summary>
    private Sprite getLayerSprite(int ID,bool cookState)
    {
        Sprite tempSprite=null;
        ingredientUpgradeLevel = meGameController.instance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, ID); //get the upgrade rank for the ingredient

        string ingrName;
        if (ID != multiFoodParams.baseLayerId)
            ingrName = meCuisineController.instance.selectedCuisineController.getIngredientName(ID);
        else
            ingrName = multiFoodParams.baseLayerName;
        //look for the id name for ingredients
        if (!cookState)
        {
            for (int i = 0; i < layerUpgrades.Count; i++)
            {
                if (layerUpgrades[i].Layername.Contains(ingrName))
                {
                    tempSprite = layerUpgrades[i].uncookedUpgrades[ingredientUpgradeLevel];
                }
            }
        }else
        {
            for (int i = 0; i < layerUpgrades.Count; i++)
            {
                if (layerUpgrades[i].Layername.Contains(ingrName))
                {
                    tempSprite = layerUpgrades[i].cookedUpgrades[ingredientUpgradeLevel];
                }
            }
        }

        return tempSprite;
    }

    /// <summary>
    /// Validation of the assembled product
    /// </summary>
    private void ValidateProduct()
    {
        // Sorting makes the lookup order-free: adding 9, 2 and 5 gives [2, 5, 9], the same key as
        // adding 2, 5 and 9.
        assembledIngredientIds.Sort();
        product.ID = meCuisineController.instance.selectedCuisineController.getProductID(assembledIngredientIds);
    }

    /// <summary>
    /// For mouse events at the station and its attach mules
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool hasValidAssembly(int id)
    {
        // True only for IDs that have a renderer on this dish; it does not show whether the layer
        // is visible yet.
        if (layers.ContainsKey(id))
            return true;
        return false;
    }

    public bool isIngredientAlreadyExist(int id)
    {

        // The indexer throws for an ID with no layer, so callers should check hasValidAssembly
        // first.
        if (layers[id].enabled)
            return true;
        return false;
       
    }

    #region Sprite Updation
    /// <summary>
    /// At rest, shows the upgrade sprite for non-layered dishes or productImage for layered ones.
    /// While dragging, non-layered dishes first copy their dragged sprite for the current level
    /// into product.draggedImage when one exists, and productImage serves as the fallback.
    /// </summary>
    public void SetProductSprite()
    {
        if (!isGettingDragged)
        {
            if (productImageReference != null)
            {
                if (!layered)
                    productImageReference.sprite = NonLayerUpgrades[upgradeLevel];
                else
                    productImageReference.sprite = product.productImage;
            }
        }
        else
        {
            if (!layered)
            {
                if (draggedImage_NonLayer.Count != 0 && draggedImage_NonLayer.Count > upgradeLevel)
                    product.draggedImage = draggedImage_NonLayer[upgradeLevel];
            }
            if (product.draggedImage != null)
            {
                if (productImageReference != null)
                    productImageReference.sprite = product.draggedImage;
            }
            else
            {
                //use the existing image for the top most layer and send it
                if (!layered)
                        productImageReference.sprite = NonLayerUpgrades[upgradeLevel];
                else
                {
                    if (productImageReference != null)
                        productImageReference.sprite = product.productImage;
                }
            }
        }
    }

    /// <summary>
    /// For layered dishes defaultSprite is null, so this clears the image.
    /// </summary>
    public void SetDefaultSprite()
    {
        productImageReference.sprite = defaultSprite;
    }
    #endregion

    /// <summary>
    /// Swaps the top renderer (the last assembly layer) to its open sprite for the current upgrade
    /// level when one exists, and otherwise to the second entry of topLayerSprite.
    /// </summary>
    private void ChangeTopLayer() 
    {
        if (layered && topLayerSprite_Open.Length > 0 && topLayerSprite_Open.Length > upgradeLevel)
            assemblyLayers[assemblyLayers.Length - 1].assemblyObject.sprite = topLayerSprite_Open[upgradeLevel];
        else if ( topLayerSprite.Length > 0) //place holder for command line given uttapa, supports non layered upgrade only 
            assemblyLayers[assemblyLayers.Length - 1].assemblyObject.sprite = topLayerSprite[1];
    }


    /// <summary>
    /// Clears assembled IDs and the cook flag, and hides every renderer in resetReferences.
    /// canBeServed clears only when the dish has starting ingredients or supports multi-product,
    /// and multi-product dishes also drop their spreads, toppings, cook and burn flags, colours,
    /// VFX and rotation. The top layer goes back to its closed sprite.
    /// </summary>
    public void Reset()
    {
        if (product.ingredientIds.Count > 0)
        {
            canBeServed = false;
        }
        canBeCooked = false;
        assembledIngredientIds.Clear();

        if (supportMultiProd)
        {
            resetLerpColors();
            multiFoodParams.assembledSpreads.Clear();
            multiFoodParams.assembledToppings.Clear();
            multiFoodParams.cooked = false;
            multiFoodParams.burnt = false;
            canBeServed = false;
            canBeCooked = false;
            resetVFX_Ref();
            resetPickRotation();
            
        }
        for (int i = 0; i < resetReferences.Length; i++)
        {
            resetReferences[i].enabled = false;
        }
        if(layered && topLayerSprite_Closed.Length > 0 && topLayerSprite_Closed.Length > upgradeLevel)
            assemblyLayers[assemblyLayers.Length - 1].assemblyObject.sprite = topLayerSprite_Closed[upgradeLevel];
        else if (topLayerSprite!= null && topLayerSprite.Length != 0)
            assemblyLayers[assemblyLayers.Length - 1].assemblyObject.sprite = topLayerSprite[0]; //set the first image from the array as the top layer sprite
    }


    public void set_UpgradeAssets()
    {

        // Sets each layer's sprite to the upgrade image for that layer's ID, clamped to the last
        // image. With 3 images and a level of 5, index 2 is used.
        for (int i = 0; i < assemblyLayers.Length; i++)
        {
            if (layerUpgrades[i].UpgradeImages.Count > 0)
            {
                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, assemblyLayers[i].assemblyId) < layerUpgrades[i].UpgradeImages.Count)
                {
                    assemblyLayers[i].assemblyObject.sprite = layerUpgrades[i].UpgradeImages[meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, assemblyLayers[i].assemblyId)];
                }
                else
                {
                    assemblyLayers[i].assemblyObject.sprite = layerUpgrades[i].UpgradeImages[layerUpgrades[i].UpgradeImages.Count - 1];
                }
            }
        }
    }

    private Sprite GetDefaultSprite()
    {
        if (!layered)
            return DefaultSprite_NonLayer[upgradeLevel];
        return null;
    }

    #region Color lerp
    [Header("Color Lerp Properties"),Space(10)]
    public AnimationCurve colorAnimCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f), new Keyframe(0f, 0f));
    public AnimationCurve colorAnimCurve2 = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(0f, 0f));
    /// <summary>
    /// c1 and c2 keep the latest handle of each pulse phase, and c3 keeps the delayed start, so
    /// stopLerp can stop them.
    /// </summary>
    Coroutine c1, c2, c3;
    private Color BurnColor1, BurnColor2;

    /// <summary>
    /// Starts with the BurnColor1→BurnColor2 phase right away, unlike startBurntLerp.
    /// </summary>
    public void StartColorlerp()
    {
        if(productForCooking)
            c1 = StartCoroutine(startBurntColorByAnim1());
    }
    private IEnumerator startBurntColorByAnim1()
    {
        yield return new WaitForSeconds(0f);
        // t grows by 1/ingBurntLerpSpeed each frame, so a speed of 60 takes about 60 frames to
        // reach 1. The curve value is clamped to 0..1, and only enabled layers are tinted.
        for (float t = 0f; t <= 1; t += (1 / meGameController.getInstance.ingBurntLerpSpeed))
        {
            float value = Mathf.Clamp(colorAnimCurve.Evaluate(t), 0f, 1f);
            for (int i = 0; i < lerpLayers.Length; i++)
            {
                if (lerpLayers[i].enabled)
                {
                    lerpLayers[i].color = Color.Lerp(BurnColor1, BurnColor2, value);
                }
            }
            
            yield return null;
        }
        // Hands off to the reverse phase, which in turn restarts this one, so the pulse loops
        // until it is stopped.
        c2 = StartCoroutine(startBurntColorByAnim2());
        yield return null;
    }

    /// <summary>
    /// Same stepping as phase one, but blends from BurnColor2 back toward BurnColor1.
    /// </summary>
    private IEnumerator startBurntColorByAnim2()
    {
        for (float t = 0f; t <= 1; t += (1 / meGameController.getInstance.ingBurntLerpSpeed))
        {
            float value = Mathf.Clamp(colorAnimCurve2.Evaluate(t), 0f, 1f);
            for (int i = 0; i < lerpLayers.Length; i++)
            {
                if (lerpLayers[i].enabled)
                {
                    lerpLayers[i].color = Color.Lerp(BurnColor2, BurnColor1, value);
                }
            }
            yield return null;
        }
        c1 = StartCoroutine(startBurntColorByAnim1());
        yield return null;
    }

    /// <summary>
    /// After a one-second wait, starts the pulse with the reverse phase, unless the dish is being
    /// dragged by then.
    /// </summary>
    public void startBurntLerp()
    {
        if(productForCooking)
            c3 = StartCoroutine(startLerpWait(1f));
    }

    private IEnumerator startLerpWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (!isGettingDragged)
            c2 = StartCoroutine(startBurntColorByAnim2());
    }

    /// <summary>
    /// Resets every lerp layer to white first, so the colour is cleared even if no coroutine was
    /// running. Stopping both stored phase handles halts whichever half is active, so the pulse
    /// cannot restart itself.
    /// </summary>
    public void stopLerp()
    {
        for (int i = 0; i < lerpLayers.Length; i++)
        {
            lerpLayers[i].color = Color.white;
        }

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
        if (c3 != null)
            StopCoroutine(c3);
    }

    /// <summary>
    /// Only multi-product dishes reset their rotation.
    /// </summary>
    public void resetPickRotation()
    {
        if (supportMultiProd)
        {
            transform.eulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Only multi-product dishes stop the pulse and restore white here; other dishes have to call
    /// stopLerp directly.
    /// </summary>
    public void resetLerpColors()
    {
        if (supportMultiProd)
        {
            stopLerp(); 
        }
    }

    #endregion
}
