/*
 * Holds one named parameter for an instance: key, description, string value, data type name and an
 * AllowDelete flag, identified by a Guid.
 */
using System;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class SystemParameter
{
    public Guid Id { get; set; }

    public string InstanceName { get; set; }

    public string InstanceIdentifier { get; set; }

    public string ParameterKey { get; set; }

    public string ParameterDesc { get; set; }

    public string Value { get; set; }

    public string DataType { get; set; }

    public bool AllowDelete { get; set; }
}
