/*
 * Holds a panel command message's three identifiers (a Guid, a string and an int) and renders them
 * as one semicolon-separated line of text.
 */
using System;
using System.Text;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace LORRITOR.API.Service.Facade
{
    public class CommandMessageId : IPanelCommandMessageId
    {
        public override string ToString() 
        {
            var builder = new StringBuilder();
            // Each part ends with "; ", so the result has a trailing separator, and a null
            // PanelMessageId shows as an empty value.
            builder.Append($"GuidMessageId: {GuidMessageId}; ");
            builder.Append($"PanelMessageId: {PanelMessageId}; ");
            builder.Append($"PanelDecMessageId: {PanelDecMessageId}; ");
            return builder.ToString();
        }
        public Guid GuidMessageId { get; set; }
        public string PanelMessageId { get; set; }
        public int PanelDecMessageId { get; set; }
    }
}
