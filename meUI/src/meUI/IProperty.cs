namespace meUI
{
    /// <summary>
    /// A piece of UI that can be shown and hidden (UIProperty, UIMonoProperty).
    /// </summary>
    public interface IProperty
    {
    }
}
