/*
 * Serializable data holders that Unity can edit in the inspector. One holds a cuisine's UI
 * references, unlock requirements and popup text. The other holds sprites for two cap colours and
 * the status icons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CuisineInfos
{
    public Image CapImage;
    public Image StatusIcon;


    public GameObject LockIcon;

    [Space(10)]
    public string Name;
    public int XpRequired;
    public int LevelRequired;
    public int CoinsRequired;
    public int GemsRequired;
    public Image PopupImage;
    public string Description;
}

[Serializable]
public class NavigationImages
{
    public Sprite BlueCapImage;
    public Sprite BlackCapImage;
    public Sprite LockIcon;
    public Sprite ComingSoonIcon;
    public Sprite PlayingIcon;
    public Sprite CompletedIcon;
    public Sprite ForSaleIcon;
    public Sprite DownloadingIcon;
}
