/*
 * Keeps the burnt raw ingredients and products waiting for disposal. At level end it sends them
 * one at a time to meDustbin, then starts the customer controller's coin collection.
 * trashController points to the most recently awakened instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class meTrashController : MonoBehaviour
{

    public static meTrashController trashController;

    public List<meIngredient>   burntRawItem        =   new List<meIngredient>();
    public List<meProduct>      burntProductItem    =   new List<meProduct>();

    public Dictionary<string, int> BurnItemData = new Dictionary<string, int>();

    private void Awake()
    {
        trashController = this;
        burntRawItem.Clear();
        burntProductItem.Clear();
    }

    public void Initialise()
    {
        // Only cuisine 1 rebuilds BurnItemData, giving each ingredient upgrade ID a count of 0.
        // IDs must be unique, because Dictionary.Add throws on a duplicate key.
        if(meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            BurnItemData.Clear();

            for(int i=0; i< meCuisineController.instance.CuisineData.ingredientUpgradeInformation.Count; i++)
            {
                BurnItemData.Add(meCuisineController.instance.CuisineData.ingredientUpgradeInformation[i].ID.ToString(), 0);
            }
        }
    }

    void Update()
    {
    }

    public System.Collections.IEnumerator trashItemsOnLevelEnd()
    {
        // Always trashes the first item, so each loop moves on only when Trash takes that item out
        // of the list. It waits 1 second per raw item and 0.7 seconds per product.
        while(burntRawItem.Count > 0)
        {
            meDustbin.instance.Trash((burntRawItem[0].GetComponent<meIngredient>()).gameObject);
            yield return new WaitForSeconds(1f);
        }

        while(burntProductItem.Count > 0)
        {
            meDustbin.instance.Trash((burntProductItem[0].GetComponent<meProduct>()).gameObject);
            yield return new WaitForSeconds(0.7f);
        }

        burntRawItem.Clear();
        burntProductItem.Clear();

        // The coin collection runs as a coroutine hosted on this object.
        StartCoroutine(meCustomerController.instance.CollectRemainingCoins(0f));

        yield return null;
    }
}
