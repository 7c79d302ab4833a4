/*
 * Holds one cuisine's saved progress: premium counts, levels, upgrade records for food, stations
 * and decor, served and burnt tallies, task states and stats, all in public fields of a class
 * marked Serializable. Init must run first because it creates every list that SetDefault and the
 * decor methods append to or search. SetDefault then adds one record per ingredient, product,
 * booster, station and decor, built from meCuisineController data. Decor instances live in
 * decoreItemRef, keyed by decor ID plus instance ID; every setter and getter scans for the first
 * entry matching both. Lookups that miss return a fallback instead of failing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CuisineStack
{
    public int cuisineID;                           //  cuisine ID , 

    /// <summary>
    /// Init sets this back to 8 along with premiumUsed = 0, so calling Init on an existing object
    /// restores both.
    /// </summary>
    public int TotalPremiumCount = 8;               //inapp cost

    public int premiumUsed;                         //premium used

    public int lastPlayedLevel;                     //last played level to be shown

    /// <summary>
    /// Init and SetDefault both set this to 40; nothing else in this class changes it.
    /// </summary>
    public int TotalLevels;                         //Total Levels of the Game

    public List<UpgradeStore> foodUpgrade;          //  upgradation food data

    public List<UpgradeStore> stationsUpgrade;      //  upgradation stations data

    public List<UpgradeStore> decoreUpgrade;        //  upgradation decore data

    /// <summary>
    /// Holds one entry per decor instance, added by addDecoreInstances. Unlike decoreUpgrade, its
    /// entries carry instanceId values chosen by the caller, and every lookup below matches on both
    /// ID and instanceId.
    /// </summary>
    public List<UpgradeStore> decoreItemRef;        //  upgrade decores instances

    /// <summary>
    /// SetDefault fills this according to the cuisine: 3 entries for cuisine 1, 4 for cuisine 2,
    /// and none for any other ID.
    /// </summary>
    public List<TableTop> Pavtable;

    /// <summary>
    /// Gets 3 entries only for cuisine 1 and stays empty for every other cuisine.
    /// </summary>
    public List<TableTop> MasalaPav;

    /// <summary>
    /// Init seeds this with one UserLevel, so the list is not empty right after Init.
    /// </summary>
    public List<UserLevel> levelInfo;               //  games Levels Data

    public decoreStatsData cuisineDecorStatsData;   // decore stats data

    public MarketStatsData cuisineMarketStatsData;  // market stats data

    public bool MarketNewUnlock;

    public bool DecoreNewUnlock;

    public bool IsAutoMachinePurchased;             //Is Auto machine purchased

    /// <summary>
    /// Init resets this to 0; UserLevel keeps its own separate LevelsWonInRaw field.
    /// </summary>
    public int LevelWonInRaw;

    public List<TimesProductServed> timesproductserved; // times a product has been served

    public List<TimesBurnt> timesproductBurnt; // times a product has been Burnt

    public List<TimesBurnt> timesIngrediantBurnt; // times a ingredient has been burnt

    public List<TimesBoosterServed> timeservedusingbooster; // times a product has generated using booster

    public List<int> TaskState;

    /// <summary>
    /// Init creates this empty. SetTaskState replaces entries by index, so entries must exist
    /// before it is called.
    /// </summary>
    public List<TaskStateData> TaskStatedata;

    public int CurrentNumberofTasks;

    /// <summary>
    /// Init creates this with a count of 0.
    /// </summary>
    public TotalStars total_stars_Earned;

    public ClaimButton claimbutton;

    /// <summary>
    /// Resets the counters and replaces every list and stats object with a new empty one,
    /// discarding earlier contents. SetDefault and all the decor methods rely on these lists being
    /// non-null, so this must be called before them.
    /// </summary>
    public void Init(int cuisine)                   // initialiser, to be called at the start
    {
        cuisineID = cuisine;
        TotalPremiumCount = 8;
        premiumUsed = 0;
        LevelWonInRaw = 0;
        TotalLevels = 40;

        foodUpgrade = new List<UpgradeStore>();

        stationsUpgrade = new List<UpgradeStore>();

        decoreUpgrade = new List<UpgradeStore>();

        decoreItemRef = new List<UpgradeStore>();

        TaskState = new List<int>();

        TaskStatedata = new List<TaskStateData>();

        Debug.Log(".............................................init of player data is called.... ");

        timesproductserved = new List<TimesProductServed>();

        timeservedusingbooster = new List<TimesBoosterServed>();

        timesproductBurnt = new List<TimesBurnt>();

        timesIngrediantBurnt = new List<TimesBurnt>();

        levelInfo = new List<UserLevel>();

        levelInfo.Add(new UserLevel());
        // UserLevel defaults isNewLevel to true; this seed level is marked as not new.
        levelInfo[0].isNewLevel = false;

        Pavtable = new List<TableTop>();
        total_stars_Earned = new TotalStars();
        total_stars_Earned.totalStar_count = 0;
        MasalaPav = new List<TableTop>();

        claimbutton = new ClaimButton();
        claimbutton.ClaimButton_state = true;

        cuisineDecorStatsData = new decoreStatsData();

        cuisineMarketStatsData = new MarketStatsData();
    }

    /// <summary>
    /// Appends default records without clearing the lists first, so calling it twice without Init
    /// in between doubles every record. The parameter shadows the cuisineID field, so the field
    /// keeps whatever Init stored.
    /// </summary>
    public void SetDefault(int cuisineID)           // set default values
    {

        // The loops below read meCuisineController.instance.CuisineData after this call.
        meCuisineController.instance.setCuisineData(cuisineID);                                                             // set cuiseine data
        // Each ingredient gets two records: an upgrade record at level 0, locked and untagged, and
        // a burnt counter with the same ID. This keeps foodUpgrade and timesIngrediantBurnt
        // growing in step.
        for (int i = 0; i < meCuisineController.instance.CuisineData.ingredientUpgradeInformation.Count; i++)              // ingredient upgradation defaulting
        {
            UpgradeStore fupgrade;
            fupgrade = new UpgradeStore();
            fupgrade.ID = meCuisineController.instance.CuisineData.ingredientUpgradeInformation[i].ID;
            fupgrade.upgradeLevel = 0;
            TotalLevels = 40;
            fupgrade.selfUnlocked = false;
            fupgrade.NewTag = false;
            foodUpgrade.Add(fupgrade);

            TimesBurnt burntIngredient;
            burntIngredient = new TimesBurnt();
            burntIngredient.ID = meCuisineController.instance.CuisineData.ingredientUpgradeInformation[i].ID;
            timesIngrediantBurnt.Add(burntIngredient);
        }

        // AllCuisineProductData is indexed from 0 while cuisine IDs start at 1, so cuisine 1 reads
        // entry 0 and cuisine 2 reads entry 1. Each product gets a served counter and a burnt
        // counter with matching IDs.
        for (int i = 0; i < meCuisineController.instance.AllCuisineProductData[cuisineID - 1].PData.Count; i++)
        {
            TimesProductServed timeservedID;
            timeservedID = new TimesProductServed();
            timeservedID.ID = meCuisineController.instance.AllCuisineProductData[cuisineID - 1].PData[i].ID;
            timesproductserved.Add(timeservedID);

            TimesBurnt burntProduct;
            burntProduct = new TimesBurnt();
            burntProduct.ID = meCuisineController.instance.AllCuisineProductData[cuisineID - 1].PData[i].ID;
            timesproductBurnt.Add(burntProduct);
        }

        // task stuff

            for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks; i++)
        {
        }
        

        // task stuff end

        for (int i = 0; i < meCuisineController.instance.BoosterData.Count; i++)
        {
            // Adds one served-with-booster counter per booster definition, keyed by booster ID.
            TimesBoosterServed timeServed;
            timeServed = new TimesBoosterServed();
            timeServed.ID = meCuisineController.instance.BoosterData[i].ID;
            timeservedusingbooster.Add(timeServed);
        }

        // The number of table-top slots depends on the cuisine. Cuisine 1 gets 3 Pavtable and 3
        // MasalaPav entries, cuisine 2 gets 4 Pavtable entries, and any other ID gets none.
        if (cuisineID == 1)
        {
            for (int k = 0; k < 3; k++)
            {
                Pavtable.Add(new TableTop());
            }
            for (int k = 0; k < 3; k++)
            {

                MasalaPav.Add(new TableTop());
            }
        }
        else if (cuisineID == 2)
        {
            for (int k = 0; k < 4; k++)
            {
                Pavtable.Add(new TableTop());
            }
        }
        // Stations start at level 0, not self-unlocked and without the new tag.
        for (int i = 0; i < meCuisineController.instance.CuisineData.stations.Count; i++)
        {
            UpgradeStore stationUpgrade;
            stationUpgrade = new UpgradeStore();
            stationUpgrade.ID = meCuisineController.instance.CuisineData.stations[i].ID;
            stationUpgrade.upgradeLevel = 0;
            stationUpgrade.selfUnlocked = false;
            stationUpgrade.NewTag = false;
            stationsUpgrade.Add(stationUpgrade);
        }
        for (int i = 0; i < meCuisineController.instance.CuisineData.decores.Count; i++)                        // daecore upgradation defaulting
        {
            UpgradeStore decoreUpg;
            decoreUpg = new UpgradeStore();
            decoreUpg.ID = meCuisineController.instance.CuisineData.decores[i].ID;
            decoreUpg.upgradeLevel = 0;
            // Base decor records use instanceId 0; per-instance records are kept separately in
            // decoreItemRef.
            decoreUpg.instanceId = 0;

            // The halftime parts start as the current local date and time, each read from
            // DateTime.Now. HalfTimeCalled and isupdatedwhileinactive start as false.
            decoreUpg.HalftimeYear = System.DateTime.Now.Year;
            decoreUpg.HalftimeMonth = System.DateTime.Now.Month;
            decoreUpg.HalftimeDay = System.DateTime.Now.Day;
            decoreUpg.HalftimeHours = System.DateTime.Now.Hour;
            decoreUpg.HalftimeMinutes = System.DateTime.Now.Minute;
            decoreUpg.HalftimeSecs = System.DateTime.Now.Second;
            decoreUpg.HalfTimeCalled = false;
            decoreUpg.isupdatedwhileinactive = false;
            decoreUpgrade.Add(decoreUpg);
        }

    }

    /// <summary>
    /// Appends a new record without checking for an existing ID and instanceId pair. Every lookup
    /// stops at the first match, so a duplicate added later is never read or updated. timediff is
    /// stored as RemUpgTime, halfCalled as HalfTimeCalled and whenUpdateState as
    /// isupdatedwhileinactive.
    /// </summary>
    public void addDecoreInstances(int id, int instanceId, int upgLevel, int timediff, int halftimeyear, int halftimemonths, int halftimedays, int halftimehours, int halftimeminutes, int halftimesecs, bool halfCalled, bool whenUpdateState)                                       // adding a decore with instances, id- decore id, ins id- its instance id, upglevel- its level
    {
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        decoreUpg.ID = id;
        decoreUpg.instanceId = instanceId;
        decoreUpg.upgradeLevel = upgLevel;
        decoreUpg.RemUpgTime = timediff;

        decoreUpg.HalftimeYear = halftimeyear;
        decoreUpg.HalftimeMonth = halftimemonths;
        decoreUpg.HalftimeDay = halftimedays;
        decoreUpg.HalftimeHours = halftimehours;
        decoreUpg.HalftimeMinutes = halftimeminutes;
        decoreUpg.HalftimeSecs = halftimesecs;
        decoreUpg.HalfTimeCalled = halfCalled;

        decoreUpg.isupdatedwhileinactive = whenUpdateState;
        decoreItemRef.Add(decoreUpg);
    }
    /// <summary>
    /// Changes only the first entry matching both ID and instanceId. If no entry matches, nothing
    /// happens and no record is created.
    /// </summary>
    public void updateDecoreInstance(int id, int instanceId, int upgLevel)                                 // update decore instacnce
    {
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == instanceId)
                {
                    decoreUpg = decoreItemRef[i];
                    decoreUpg.upgradeLevel = upgLevel;
                    // Storing the changed element back at index i keeps the list correct whether
                    // UpgradeStore is copied by value or shared by reference.
                    decoreItemRef[i] = decoreUpg;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Returns 0 when no entry matches, so a missing instance looks the same as one at level 0.
    /// </summary>
    public int getDecoreCurrentLevel(int id, int insID)                                                     // get Decore current level
    {
        int lvl = 0;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    lvl = decoreUpg.upgradeLevel;
                    break;
                }
            }
        }
        return lvl;
    }
    /// <summary>
    /// index must be within TaskStatedata, which Init creates empty. An index outside it makes the
    /// List indexer throw ArgumentOutOfRangeException before anything is saved. Every successful
    /// call ends with meGameController.getInstance.Save().
    /// </summary>
    public void SetTaskState(int index, int state)
    {
        int lvl = 0;
        TaskStateData taskstate;
        taskstate = new TaskStateData();

        // The entry is read, changed and written back, following the same pattern as the decor
        // methods.
        taskstate = TaskStatedata[index];
        taskstate.TaskState = state;
        TaskStatedata[index] = taskstate;
        meGameController.getInstance.Save();
    }
    /// <summary>
    /// Overwrites the remaining time, all six halftime parts and HalfTimeCalled on the first
    /// matching instance; pairs with no match are ignored silently. For example, setdecoreTimer(3,
    /// 1, 120, ...) on the entry with ID 3 and instanceId 1 sets its RemUpgTime to 120.
    /// </summary>
    public void setdecoreTimer(int id, int insID, int timediff, int dateyear, int datemonth, int dateday, int datehour, int datemin, int datesec, bool state)                                               // set decore remaining time
    {
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    decoreUpg.RemUpgTime = timediff;

                    decoreUpg.HalftimeYear = dateyear;
                    decoreUpg.HalftimeMonth = datemonth;
                    decoreUpg.HalftimeDay = dateday;
                    decoreUpg.HalftimeHours = datehour;
                    decoreUpg.HalftimeMinutes = datemin;
                    decoreUpg.HalftimeSecs = datesec;
                    decoreUpg.HalfTimeCalled = state;
                    // Written back at index i for the same reason as in updateDecoreInstance.
                    decoreItemRef[i] = decoreUpg;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Changes only isupdatedwhileinactive on the first matching instance; pairs with no match are
    /// ignored.
    /// </summary>
    public void setDecoreWhenUpdatedState(int id, int insID, bool state)                                    // to set the decore when upgraded while complete at the same time
    {
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    decoreUpg.isupdatedwhileinactive = state;
                    decoreItemRef[i] = decoreUpg;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Returns 0 when no instance matches, which cannot be told apart from a stored remaining time
    /// of 0.
    /// </summary>
    public int getDecoreTimeDiff(int id, int insID)                                                                 // to get the remaining time of the decore upgradation
    {
        int timediff = 0;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    timediff = decoreUpg.RemUpgTime;
                    break;
                }
            }
        }
        return timediff;
    }
    /// <summary>
    /// Returns false when no instance matches.
    /// </summary>
    public bool getDecoreHalftimeBool(int id, int insID)                                                            // to get yes or No the decore upgradation halftime should be called
    {
        bool IsHalfTimeCalled = false;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    IsHalfTimeCalled = decoreUpg.HalfTimeCalled;
                    break;
                }
            }
        }
        return IsHalfTimeCalled;
    }
    /// <summary>
    /// Also returns false when no instance matches.
    /// </summary>
    public bool getDecoreWhenUpdatedState(int id, int insID)                                                        // update time if the decore is completed when port closed
    {
        bool IsUpdateWhenComplete = false;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    IsUpdateWhenComplete = decoreUpg.isupdatedwhileinactive;
                    break;
                }
            }
        }
        return IsUpdateWhenComplete;
    }
    /// <summary>
    /// When no instance matches, the current year is returned, so the caller gets a value near the
    /// present instead of an error.
    /// </summary>
    public int getDecoreHalfTimeYear(int id, int insID)                                                             //get halftime year
    {
        int halftimeYear = System.DateTime.Now.Year;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    halftimeYear = decoreUpg.HalftimeYear;
                    break;
                }
            }
        }
        return halftimeYear;
    }
    /// <summary>
    /// Uses the same fallback as the year getter, here the current month. Each getter reads
    /// DateTime.Now separately, so a date rebuilt from these getters for a missing instance is made
    /// of present-time parts.
    /// </summary>
    public int getDecoreHalfTimeMonth(int id, int insID)                                                            //get halftime month
    {
        int HalftimeMonth = System.DateTime.Now.Month;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    HalftimeMonth = decoreUpg.HalftimeMonth;
                    break;
                }
            }
        }
        return HalftimeMonth;
    }
    /// <summary>
    /// Falls back to the current day of the month.
    /// </summary>
    public int getDecoreHalfTimeDay(int id, int insID)                                                              //get half time day
    {
        int HalftimeDay = System.DateTime.Now.Day;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    HalftimeDay = decoreUpg.HalftimeDay;
                    break;
                }
            }
        }
        return HalftimeDay;
    }
    /// <summary>
    /// Falls back to the current hour, from 0 to 23.
    /// </summary>
    public int getDecoreHalfTimeHours(int id, int insID)                                                            //get halftime hours
    {
        int HalftimeHour = System.DateTime.Now.Hour;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    HalftimeHour = decoreUpg.HalftimeHours;
                    break;
                }
            }
        }
        return HalftimeHour;
    }
    /// <summary>
    /// Falls back to the current minute.
    /// </summary>
    public int getDecoreHalfTimeMinutes(int id, int insID)                                                          //halftime minute
    {
        int HalftimeMin = System.DateTime.Now.Minute;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    HalftimeMin = decoreUpg.HalftimeMinutes;
                    break;
                }
            }
        }
        return HalftimeMin;
    }
    /// <summary>
    /// Falls back to the current second.
    /// </summary>
    public int getDecoreHalfTimeSecs(int id, int insID)                                                             //halftime second
    {
        int HalftimeSec = System.DateTime.Now.Second;
        UpgradeStore decoreUpg;
        decoreUpg = new UpgradeStore();
        for (int i = 0; i < decoreItemRef.Count; i++)
        {
            if (decoreItemRef[i].ID == id)
            {
                if (decoreItemRef[i].instanceId == insID)
                {
                    decoreUpg = decoreItemRef[i];
                    HalftimeSec = decoreUpg.HalftimeSecs;
                    break;
                }
            }
        }
        return HalftimeSec;
    }
}

/// <summary>
/// Represents one slot in Pavtable or MasalaPav, holding a single flag.
/// </summary>
[System.Serializable]
public class TableTop
{
    public bool tabletop;
}

[System.Serializable]
public class UserLevel
{
    public int levelNumber;                 // level number

    public int timesLevelPlayed;            //times level played

    public int completedLevel;              //completion status

    public int LevelsWonInRaw;

    public int levelStars;                  //earned star

    public int levelXP;                     //earned xp

    public float levelScore;                //earned score

    public bool preLevelOpened;             //pre level unlocked;

    public bool isUnlocked;                 // status that the level is unlocked if it is, then enable the self.gameobject

    public bool isChestUlocked;             //Chest Status

    public bool currentLevel;               // to disable/enable the current level indicator

    /// <summary>
    /// Defaults to true for any newly created level; Init clears it only for the first seeded
    /// level.
    /// </summary>
    public bool isNewLevel = true;
}

[System.Serializable]
public class TotalStars
{
    public int totalStar_count;
    public TotalStars()
    {
        totalStar_count = 0;
    }
}

[System.Serializable]
public class ClaimButton
{
    public bool ClaimButton_state;
    public ClaimButton()
    {
        ClaimButton_state = true;
    }
}


[System.Serializable]
public class decoreStatsData                //statistics data for decore upgradation
{
    public int custWaitTimePercent; // customer waiting time percent
    public int custWaitTime; // customer waiting time
    public int TipAmountPercent; // tip amount percentage
    public int TipAmount;// tip amount 
    public int TipTimePercent;// Tip alloted time percentage
    public int TipTime; // Tip alloted time
    public int ExtraCustPercent;//Percentage of extra cutomers
    public int ExtraCust;//Extra Customers

    public decoreStatsData()
    {
        custWaitTimePercent = 0;
        TipAmountPercent = 0;
        TipTimePercent = 0;
        ExtraCustPercent = 0;
        custWaitTime = 0;
        TipAmount = 0;
        TipTime = 0;
        ExtraCust = 0;
    }
}

[System.Serializable]
public class MarketStatsData                // statistics data for upgrade upgradation
{
    public int cookingTimePercent;          //cooking time percent
    public float _cookTimeDec;              //cooking time decreased
    public int dishPricePercent;            //dish price percent
    public float _gainOnUpgrade;            //gain on upgrade
    /// <summary>
    /// Set by its field initializer; the constructor does not touch it.
    /// </summary>
    public int wholekitchenUpgrade = 0;     // this is to be used when there is a universal upgrade

    public MarketStatsData()
    {
        cookingTimePercent = 0;
        dishPricePercent = 0;
        _cookTimeDec = 0;
        _gainOnUpgrade = 0;
    }

}

[System.Serializable]
public class BoostersUnlocked
{
    /// <summary>
    /// Fixed at three slots, each set to false by the constructor.
    /// </summary>
    public bool[] Booster = new bool[3];

    public BoostersUnlocked()
    {
        Booster[0] = false;
        Booster[1] = false;
        Booster[2] = false;
    }
}

[System.Serializable]
public class BoostersCount
{
    /// <summary>
    /// Each of the three booster counts starts at 1, unlike the other counters in this file, which
    /// start at 0.
    /// </summary>
    public int[] Boostercnt = new int[3];

    public BoostersCount()
    {
        Boostercnt[0] = 1;
        Boostercnt[1] = 1;
        Boostercnt[2] = 1;
    }
}

[System.Serializable]
public class CompletedLevel
{
    public int completedLevel;

    public CompletedLevel()
    {
        completedLevel = 0;
    }
}

[System.Serializable]
public class CurrentLevel
{
    public int currentLevel;

    public CurrentLevel()
    {
        currentLevel = 0;
    }
}
