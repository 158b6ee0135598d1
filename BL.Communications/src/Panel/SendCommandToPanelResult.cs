/*
 * Holds whether sending a command to a panel succeeded.
 */
using PostSharp.Patterns.Diagnostics;

namespace BL.Communications.Panel;

internal class SendCommandToPanelResult
{
    #region Properties

    [Log]
    public bool Status { get; set; }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Status defaults to false, so only results built here read as success.
    /// </summary>
    public static SendCommandToPanelResult CreateOk()
    {
        return new SendCommandToPanelResult { Status = true };
    }

    #endregion
}
