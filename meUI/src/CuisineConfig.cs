/*
 * Serializable data classes for a cuisine's configuration and unlock costs. meCuisineController
 * fills CuisineConfig from a cuisine's Config.json text with JsonUtility, and it looks up decor
 * entries in the decores list by ID. The status classes pair an ID and Name with lists of upgrade
 * records. Offers and CuisineValuesConfig set fixed default values in their constructors.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class statsDataConfig
{
    public int baseEarning;
    public int starValueMultiplier;
    public int timeInSeconds;
}

[System.Serializable]
public class ItemUpgradeStatus
{
    public int ID;
    public List<meItemUpgrade> upgrades;
    public bool show;
    public string Name;
}

[System.Serializable]
public class IngameProductsData
{
    public string Name;
    public int ID;
}

[System.Serializable]
public class boosterservedata
{
    public string Name;
    public int ID;
}


[System.Serializable]
public class StationUpgradeStatus
{
    public int ID;
    public List<meStationUpgradeParam> upgrades;
    public string Name;
}

[System.Serializable]
public class Offers
{
    public int ID;
    public string Name = "Automatic Machine";
    public meCurrency purchaseCost = new meCurrency();
    public int processTime;
    public int unlocksAt;
    public int offerTime;
    /// <summary>
    /// A new Offers starts as ID 8 costing 20 gems, with unlocksAt 16, offerTime 1800 and
    /// processTime 3.
    /// </summary>
    public Offers()
    {
        Name = "Automatic Machine";
        ID = 8;
        purchaseCost._gems = 20;
        unlocksAt = 16;
        offerTime = 1800;
        processTime = 3;
    }
}

[System.Serializable]
public class DecoreUpgradeStatus
{
    public string Name;
    public int ID;
    public List<DecoreUpgrade> upgrades;
}


[System.Serializable]
public class CuisineConfig
{
    public int cuisineId;
    public List<ItemUpgradeStatus> ingredientUpgradeInformation;
    public List<DecoreUpgradeStatus> decores;
    /// <summary>
    /// stations and GameOffers start as empty lists. ingredientUpgradeInformation and decores have
    /// no initializer, so they stay null until something assigns them.
    /// </summary>
    public List<StationUpgradeStatus> stations = new List<StationUpgradeStatus>();
    public List<Offers> GameOffers = new List<Offers>();
}

[System.Serializable]
public class CuisineConfig2
{
    public int cuisineId;
    public List<IngameProductsData> Ingameproductsdata = new List<IngameProductsData>();
}

[System.Serializable]
public class CuisineValuesConfig
{
    public int cuisineId;
    public int requiredXPLevel;
    public meCurrency purchaseCost = new meCurrency();

    /// <summary>
    /// These defaults describe cuisine 2, unlocking at XP level 22 for 20 gems plus 2000 coins.
    /// </summary>
    public CuisineValuesConfig()
    {
        cuisineId = 2;
        requiredXPLevel = 22;
        purchaseCost._gems = 20;
        purchaseCost._coins = 2000;
    }
}

[System.Serializable]
public class CuisineUnlockConfig
{
    public List<CuisineValuesConfig> CuisineUnlockData = new List<CuisineValuesConfig>();
}
