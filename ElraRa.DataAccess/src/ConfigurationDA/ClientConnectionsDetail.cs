/*
 * Row recording a connection id issued for a token at a given time.
 */
using System;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ClientConnectionsDetail
{
    public int Id { get; set; }

    public int TokenId { get; set; }

    public DateTime IssueTime { get; set; }

    public string ConnectionId { get; set; }
}
