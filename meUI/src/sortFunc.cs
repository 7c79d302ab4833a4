/*
 * Sorts UIUpgradeCard objects in ascending order of cardDetails.ID, using an explicit IComparer
 * implementation.
 */
using System.Collections.Generic;

public class sortFunc : IComparer<UIUpgradeCard>
{
    int IComparer<UIUpgradeCard>.Compare(UIUpgradeCard _objA, UIUpgradeCard _objB)
    {
        var A = _objA.cardDetails.ID;
        var B = _objB.cardDetails.ID;
        return A.CompareTo(B);
    }
}
