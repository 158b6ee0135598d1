/*
 * Contract for a reason an alert can be closed with: a code, text, name and whether a description
 * must be given.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAlertCloseReason
    {
        int Code { get; set; }
        string Text { get; set; }
        string Name { get; set; }
        bool DescriptionMandatory { get; set; }
    }
}
