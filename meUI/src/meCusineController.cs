/*
 * Serializable data holders filled in the Unity inspector: burnt-colour lerp settings per
 * ingredient, customer patience ranges, customer entries, tip values per cuisine and XP tables,
 * with no logic of their own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class IngredientBurntColData
{
    public string ingName;
    /// <summary>
    /// The two end colours of a colour lerp and its speed, kept per ingredient name.
    /// </summary>
    public Color ingBurntColorLerp1;
    public Color ingBurntColorLerp2;
    public float ingBurntLerpSpeed;
}

[System.Serializable]
public class CustomerPatienceConfig
{
    public enum Patience { High, Medium, Low, NONE };
    public Patience patience;
    /// <summary>
    /// Lower and upper percentage bounds for one patience level.
    /// </summary>
    public int minPercentage;
    public int maxPercentage;
}

[System.Serializable]
public class CustomerConfig
{
    public string Name;
    public int ID;
    public Sprite image;

    public TipBehaviour.Behaviour behaviour;
    public meCustomer customerPrefab;
}

[System.Serializable]
public class TipBehaviour
{
    public enum Behaviour { T_VeryHigh, T_High, T_Medium, T_Low };

    public string cuisineName;
    public Tip[] cuisineTips;

    /// <summary>
    /// Three tip values for one behaviour level of a cuisine.
    /// </summary>
    [System.Serializable]
    public struct Tip
    {
        public Behaviour behaviour;

        public int valHightTip;
        public int valMediumTip;
        public int valLowTip;
    }
}

[System.Serializable]
public class XPData
{
    [Header("XP System")]
    public XPSystem[] xpValues;
    public statsDataConfig statsData;
}
