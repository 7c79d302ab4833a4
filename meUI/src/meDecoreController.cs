/*
 * Sets up a decor group and reports the group's upgrade stats. Init collects the child
 * meDecoreItem components, gets the upgrade table for this decor ID from
 * meCuisineController.instance, and passes each item the table entry at that item's own level.
 * Init has to run first, because every other method reads decoreItems or the upgrade table.
 * initDecoreInstances waits two seconds, records the items on the current cuisine stack with the
 * current time, and then saves. The stat getters take either a sum over levels or a single level,
 * and scale it by the number of items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meDecoreController : MonoBehaviour
{
    public decoreItemProperties decoreProperties;
    public meDecoreItem[]       decoreItems;

    public void Init()
    {
        // GetComponentsInChildren also returns a component on this GameObject itself.
        decoreItems = GetComponentsInChildren<meDecoreItem>();
        decoreProperties.decoreUpgData = meCuisineController.instance.getDecoreData(decoreProperties.ID);
        for (int i=0;i< decoreItems.Length; i++)
        {
            // Each item's upgLvl is used as an index into upgrades, so it must be between 0 and
            // Count-1.
            decoreItems[i].Init(decoreProperties.decoreUpgData.upgrades[decoreItems[i].upgLvl],this);
        }
    }

    public void initDecoreInstances()
    {
        StartCoroutine(startDecoreInit());
    }

    IEnumerator startDecoreInit()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < decoreItems.Length; i++)
        {
            // The guard is checked again on every pass. Suppose there are 3 items and the stack
            // already holds 1 ref, and each add grows the count by one. Then the passes for items
            // 0 and 1 add records, and the count reaches 3, so no more are added.
            if(meGameController.getInstance.CurrentCusineStack.decoreItemRef.Count<decoreItems.Length)
            meGameController.getInstance.CurrentCusineStack.addDecoreInstances(
                decoreItems[i].cardDetails.ID,
                decoreItems[i].cardDetails.instanceID, 0, 0,
                                    System.DateTime.Now.Year,
                                    System.DateTime.Now.Month,
                                    System.DateTime.Now.Day,
                                    System.DateTime.Now.Hour,
                                    System.DateTime.Now.Minute,
                                    System.DateTime.Now.Second, false, false);
        }

        // Save runs even when no record was added.
        meGameController.getInstance.Save();
    }

    public DecoreUpgrade getDecoreUpg_Data(int upgLvl)
    {
        // No bounds check is done, so a level outside the table's range throws.
        return decoreProperties.decoreUpgData.upgrades[upgLvl];
    }


    public int getInstanceLevel()
    {
        // Sums the levels of all items, so item levels 1, 2 and 0 give 3.
        int k = 0;
        for (int i = 0; i < decoreItems.Length; i++)
        {
            k += decoreItems[i].upgLvl;
        }

        return k;
    }

    public int getTotalInstances()
    {
        return decoreItems.Length;
    }


    public List<decoreItemDependancy> DependantDecoreItem;

    /// <summary>
    /// With k == 0, adds up entries 0 to Count-2 and leaves out the last entry. Otherwise it takes
    /// entry k alone. For example, with tips 5, 10 and 20 and 2 items, k=0 gives (5+10)*2=30 and
    /// k=2 gives 40. Entry 0 can't be picked on its own.
    /// </summary>
    public int getTipAmount_Values(int k = 0)
    {
        int tipAmount = 0;
        if (k == 0)
        {
            for (int i = 0; i < decoreProperties.decoreUpgData.upgrades.Count - 1; i++)
            {
                tipAmount += decoreProperties.decoreUpgData.upgrades[i].tipAmount;
            }
        }
        else
        {
            tipAmount = decoreProperties.decoreUpgData.upgrades[k].tipAmount;
        }

        return tipAmount * decoreItems.Length;
    }

    /// <summary>
    /// Works the same way as getTipAmount_Values, but reads tipTime.
    /// </summary>
    public int getTipTime_Values(int k = 0)
    {
        int tipAmount = 0;
        if (k == 0)
        {
            for (int i = 0; i < decoreProperties.decoreUpgData.upgrades.Count - 1; i++)
            {
                tipAmount += decoreProperties.decoreUpgData.upgrades[i].tipTime;
            }
        }
        else
        {
            tipAmount = decoreProperties.decoreUpgData.upgrades[k].tipTime;
        }

        return tipAmount * decoreItems.Length;
    }

    /// <summary>
    /// Works the same way, but reads extraCustomer.
    /// </summary>
    public int getExtraCust_Values(int k = 0)
    {
        int tipAmount = 0;
        if (k == 0)
        {
            for (int i = 0; i < decoreProperties.decoreUpgData.upgrades.Count - 1; i++)
            {
                tipAmount += decoreProperties.decoreUpgData.upgrades[i].extraCustomer;
            }
        }
        else
        {
            tipAmount = decoreProperties.decoreUpgData.upgrades[k].extraCustomer;
        }

        return tipAmount * decoreItems.Length;
    }

    /// <summary>
    /// Works the same way, but reads customerPatience.
    /// </summary>
    public int getcustomerWait_Values(int k = 0)
    {
        int tipAmount = 0;
        if (k == 0)
        {
            for (int i = 0; i < decoreProperties.decoreUpgData.upgrades.Count - 1; i++)
            {
                tipAmount += decoreProperties.decoreUpgData.upgrades[i].customerPatience;
            }
        }
        else
        {
            tipAmount = decoreProperties.decoreUpgData.upgrades[k].customerPatience;
        }

        return tipAmount * decoreItems.Length;
    }
}
