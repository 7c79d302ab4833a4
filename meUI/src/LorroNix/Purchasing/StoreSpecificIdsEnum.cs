namespace LorroNix.Purchasing
{
    /// <summary>
    /// Store whose own product ID is given in a StoreSpecifiIds entry.
    /// </summary>
    public enum StoreSpecificIdsEnum
    {
        AppleAppStore,
        GooglePlay
    }
}
