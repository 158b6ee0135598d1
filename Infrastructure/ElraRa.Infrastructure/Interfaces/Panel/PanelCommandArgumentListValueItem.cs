/*
 * Plain implementation of IPanelCommandArgumentListValueItem holding an id, a description and a
 * value.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelCommandArgumentListValueItem : IPanelCommandArgumentListValueItem
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
    }
}
