/*
 * One selectable value of a command argument, with an id and a description.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelCommandArgumentListValueItem
    {
        int Id { get; set; }
        string Description { get; set; }
        string Value { get; set; }
    }
}
