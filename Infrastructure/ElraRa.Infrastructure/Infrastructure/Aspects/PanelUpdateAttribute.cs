namespace ElraRa.Infrastructure.Infrastructure.Aspects
{
    /// <summary>
    /// The [PanelUpdate] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class PanelUpdateAttribute : Attribute
    {
    }
}
