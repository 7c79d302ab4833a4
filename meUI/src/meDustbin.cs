/*
 * Takes any ingredient or product the player drops into the bin. It charges the item's cost
 * against the level's bonus, tips and coins, removes it from the trash controller's burnt lists,
 * resets it and returns it to the object pool. Trash first advances the FTUE when the current step
 * asks for this bin. It then calls DeductAmountOnTrash, pools the object, adds it to the result
 * screen's burnt count, closes the lid and plays the trash sound. setBinState swaps the lid sprite
 * between closed (0) and open (1).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monobehaviour class located at the end of the product track path
/// </summary>
public class meDustbin : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the last bin that woke up.
    /// </summary>
    public static meDustbin instance;


    /// <summary>
    /// The dust bin sprite and the 2 states
    /// ON taking in a wrong object
    /// On default
    /// </summary>
    public SpriteRenderer DustBin;
    public Sprite BinOpen;
    public Sprite BinCloses;
    public AudioClip attachedClip;

    /// <summary>
    /// The meIngredient of the last trashed object, or null when it had none.
    /// </summary>
    public meIngredient trashedItem;

    public float amountDeductFactor = 0.5f;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Desgin Choice
    /// 2 states One is default one is wrong object
    /// </summary>
    /// <param name="state">set what state to enter into.</param>
    public void setBinState(int state)
    {
        // Values other than 0 and 1 are ignored. The sprite is reassigned only when it differs, so
        // repeated calls log just once.
        switch (state)
        {
            case 0:
                if (DustBin.sprite != BinCloses)
                {
                    DustBin.sprite = BinCloses;
                    Debug.Log("Bin Closed");
                }

                break;
            case 1:
                if (DustBin.sprite != BinOpen)
                {
                    DustBin.sprite = BinOpen;
                    Debug.Log("Bin Open");
                }
                break;
        }
    }

    /// <summary>
    /// Trash the specified gobject into the bin and return it back to pool of objects
    /// </summary>
    /// <param name="gObj">G object.</param>
    public void Trash(GameObject gObj)
    {
        //Update FTUE in game object are located in the  dustbin

        if (meFTUEController.getInstance != null)
            if (!meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent != null)
            {
                // The FTUE moves on only when all of these hold: the step index is in range, the
                // step is a bin step, the event is not a UI event, and the step's object name
                // matches this bin's GameObject name.
                if (meFTUEController.getInstance.currentEvent.currentActionStep < meFTUEController.getInstance.currentEvent.actionSteps.Steps.Count)
                {
                    if (meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].stepType.isBin)
                    {
                        if (!meFTUEController.getInstance.currentEvent.isUIEvent)
                        {
                            if (meFTUEController.getInstance.currentEvent.actionSteps.Steps[meFTUEController.getInstance.currentEvent.currentActionStep].ActionObjName == this.gameObject.name)
                            {
                                // One-time analytics flag, using the same pattern as the boosters.
                                int isFT = PlayerPrefs.GetInt("is_FT_Trashing");

                                if (isFT == 0)
                                {
                                    meAnalyticsManager.instance.SetFTUE_FT_Trashing_Event();
                                    PlayerPrefs.SetInt("is_FT_Trashing", 1);
                                }

                                // Set on every FTUE trash, not only the first one.
                                PlayerPrefs.SetInt("BurntFTUE", 1);

                                meFTUEController.getInstance.currentEvent.playNextStep();
                            }
                        }
                    }
                }

            }


        trashedItem = gObj.GetComponent<meIngredient>();

        // The cost is charged before Reset or Reset_All runs, so it is read from the object's
        // current state.
        DeductAmountOnTrash(gObj);

        meProduct m_prod = gObj.GetComponent<meProduct>();

        if (m_prod != null)
        {
            // Products named Chai or Coffee skip the burnt-list cleanup, the reset and the
            // pooling.
            if (m_prod.product.productName != "Chai" && m_prod.product.productName != "Coffee")
            {
                // A burnt product is removed from burntProductItem, so it stops being tracked as
                // burnt.
                if (m_prod.lastVFX_State == effectStates.BURNT)
                {
                    Debug.LogError("@@@ burnt list sizze is Trash(1) ");
                    if (meTrashController.trashController.burntProductItem.Count > 0 && m_prod != null)
                    {
                        if (meTrashController.trashController.burntProductItem.Contains(m_prod))
                        {
                            meTrashController.trashController.burntProductItem.Remove(m_prod);
                        }
                        
                    }

                }

                m_prod.Reset();
                meObjectPoolController.objectPool.PoolObject(gObj);
            }

        }
        else if (gObj.GetComponent<meIngredient>())
        {
            // Raw ingredients use burntRawItem in the same way. This branch is reached only when
            // the object has no meProduct.
            if (gObj.GetComponent<meIngredient>().lastVFX_State == effectStates.BURNT)
            {
                if (meTrashController.trashController.burntRawItem.Count > 0 && trashedItem != null)
                {
                    if (meTrashController.trashController.burntRawItem.Contains(trashedItem))
                    {
                        meTrashController.trashController.burntRawItem.Remove(trashedItem);
                    }
                }
            }

            gObj.GetComponent<meIngredient>().Reset_All();
            meObjectPoolController.objectPool.PoolObject(gObj);
        }

        // Incremented for every trashed object, burnt or not.
        UIRoot.root.result.food_Burnt_Count++;

        setBinState(0);

        meAudioController.instance.PlayAudio(meAudioController.instance.aData.trashClip);
    }


    /// <summary>
    /// Works out the trashed object's cost and takes it from the bonus first, then tips, then
    /// coins. An ingredient costs its direct ingredient cost plus its upgrade level. The
    /// meIngredient branch is checked first, so an object carrying both components is priced as an
    /// ingredient. An object with neither component costs nothing and changes nothing.
    /// </summary>
    void DeductAmountOnTrash(GameObject obj)
    {
        

        meProduct m_prod = obj.GetComponent<meProduct>();

        meIngredient m_ingre = obj.GetComponent<meIngredient>();

        int cost = 0;
        int deductfromCoins = 0;

        if (m_ingre)
        {
            cost = meCuisineController.instance.selectedCuisineController.getDirectIngredientCost(m_ingre.ingredient.Id) + m_ingre.upgradeLevel;

            StartCoroutine(UIRoot.root.hud.fade(0));


            // Worked example with cost 10, bonus 4, tips 3 and coins 20. The bonus falls short,
            // leaving 6. The tips fall short, leaving 3. The coins cover the rest, giving
            // DeduceUpdateStars(-3, -3, -4). The first argument carries the coin change, the
            // second the tips change and the third the bonus change.
            if (UIRoot.root.hud.collectedBonus >= cost)
            {

                UIRoot.root.hud.DeduceUpdateStars(0, 0, -cost);
                UIRoot.root.result.food_BUrnt_amount += cost;
            }


            else
            {
                deductfromCoins = (int)(cost - UIRoot.root.hud.collectedBonus);
                if (UIRoot.root.hud.collectedTips >= deductfromCoins)
                {

                    UIRoot.root.hud.DeduceUpdateStars(0, -deductfromCoins, -(int)UIRoot.root.hud.collectedBonus);
                    UIRoot.root.result.food_BUrnt_amount += cost;
                }

                else
                {
                    deductfromCoins -= UIRoot.root.hud.collectedTips;

                    if (UIRoot.root.hud.collectedCoins >= deductfromCoins)
                    {
                        UIRoot.root.hud.DeduceUpdateStars(-deductfromCoins, -(int)UIRoot.root.hud.collectedTips, -(int)UIRoot.root.hud.collectedBonus);
                        UIRoot.root.result.food_BUrnt_amount += cost;
                    }

                    else
                    {
                        // When all three balances together fall short, each one is emptied, and
                        // only their sum, not the full cost, is added to the burnt amount.
                        UIRoot.root.hud.DeduceUpdateStars(-(int)UIRoot.root.hud.collectedCoins, -(int)UIRoot.root.hud.collectedTips, -(int)UIRoot.root.hud.collectedBonus);
                        int temp = UIRoot.root.hud.collectedCoins + UIRoot.root.hud.collectedTips + UIRoot.root.hud.collectedBonus;
                        UIRoot.root.result.food_BUrnt_amount += temp;
                    }
                }
            }

            // The popup shows the full cost even when the balances covered only part of it.
            UIRoot.root.hud.CoinDeduct_Text.text = "-" + cost;
            UIRoot.root.UpdateCoinsNGems();
        }

        else if (m_prod)
        {
            // An assembled product costs the sum for its assembled ingredient ids. If the product
            // supports multiple products, the default product's cost is added. A product with no
            // assembled ingredients costs the default product (when it supports multiple products)
            // or its own product ID.
            if (m_prod.assembledIngredientIds.Count > 0)
            {
                if (m_prod.supportMultiProd)
                {
                    cost = meCuisineController.instance.selectedCuisineController.getDirect_ProdCost(m_prod.multiFoodParams.defaultprodId);
                }
                cost += meCuisineController.instance.selectedCuisineController.getProductCost(m_prod.assembledIngredientIds) ;
            }
            else
            {
                if (m_prod.supportMultiProd)
                {
                    cost = meCuisineController.instance.selectedCuisineController.getDirect_ProdCost(m_prod.multiFoodParams.defaultprodId);
                }
                else
                cost = meCuisineController.instance.selectedCuisineController.getDirect_ProdCost(m_prod.product.ID) ;
            }
            //fade happy face
            StartCoroutine(UIRoot.root.hud.fade(0));

            // Charged in the same order as ingredients: bonus first, then tips, then coins.
            if (UIRoot.root.hud.collectedBonus >= cost)
            {
                UIRoot.root.hud.DeduceUpdateStars(0, 0, -cost);
                UIRoot.root.result.food_BUrnt_amount += cost;

			}
			else
            {
                deductfromCoins = (int)(cost - UIRoot.root.hud.collectedBonus);
                if (UIRoot.root.hud.collectedTips >= deductfromCoins)
                {
                    UIRoot.root.hud.DeduceUpdateStars(0, -deductfromCoins, -(int)UIRoot.root.hud.collectedBonus);
                    UIRoot.root.result.food_BUrnt_amount += cost;
                }
                else
                {
                    deductfromCoins -= UIRoot.root.hud.collectedTips;

                    if (UIRoot.root.hud.collectedCoins >= deductfromCoins)
                    {
                        UIRoot.root.hud.DeduceUpdateStars(-deductfromCoins, -(int)UIRoot.root.hud.collectedTips, -(int)UIRoot.root.hud.collectedBonus);
                        UIRoot.root.result.food_BUrnt_amount += cost;
                    }
                    else
                    {
                        UIRoot.root.hud.DeduceUpdateStars(-(int)UIRoot.root.hud.collectedCoins, -(int)UIRoot.root.hud.collectedTips, -(int)UIRoot.root.hud.collectedBonus);
                        int temp = UIRoot.root.hud.collectedCoins + UIRoot.root.hud.collectedTips + UIRoot.root.hud.collectedBonus;
                        UIRoot.root.result.food_BUrnt_amount += temp;
                    }
                }
            }
            UIRoot.root.hud.CoinDeduct_Text.text = "-" + cost;
				UIRoot.root.UpdateCoinsNGems();
			


		}
	}

}
