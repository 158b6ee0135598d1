/*
 * Lookup row for an alert close reason, with display texts, a sort Order and a flag saying whether
 * a description is required.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertCloseReason
    {
        public int Code { get; set; }
        public string Text { get; set; } = null!;
        public int Order { get; set; }
        public bool IsDescriptionMandatory { get; set; }
        public string? Name { get; set; }
        public string? HebrewText { get; set; }
    }
}
