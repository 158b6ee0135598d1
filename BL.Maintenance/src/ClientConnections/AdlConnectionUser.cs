/*
 * Holds one user's connection state: a list of string connection entries, the linked session user
 * and a numeric user id, as settable auto-properties whose accessors each carry LogMethodCall.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.ClientConnections;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.ServiceBroker.Infrastructure.Orchestration.Aspects.Logging;

namespace BL.Maintenance.ClientConnections;

public class AdlConnectionUser: IAdlConnectionUser
{
    /// <summary>
    /// No initializer creates this list, so it starts as null until a caller assigns one.
    /// </summary>
    public List<string> Connections
    {
        [LogMethodCall]
        get;
        [LogMethodCall]
        set;
    }
    public IAdlSessionUser AdlSessionConnectionUser
    {
        [LogMethodCall]
        get;
        [LogMethodCall]
        set;
    }
    public int UserId
    {
        [LogMethodCall]
        get;
        [LogMethodCall]
        set;
    }
}
