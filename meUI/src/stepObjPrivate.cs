/// <summary>
/// The kind of object a tutorial step points at.
/// </summary>
[System.Serializable]
public class stepObjPrivate
{
    public bool isRawItem;
    public bool isIngredient;
    public bool isProduct;
    public bool isTopping;
    public bool isStove;
    public bool isWarmer;
    public bool isBin;
    public bool isCustomer;
    public bool isCoinCollection;
    public bool isAutomaticStation;
    public bool isTappable_AutomaticStation;
}
