/*
 * Holds one parameter value as a string alongside a DataType string, scoped by instance name and
 * identifier and carrying an AllowDelete flag.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class SystemParameters
    {
        public System.Guid Id { get; set; }
        public string InstanceName { get; set; }
        public string InstanceIdentifier { get; set; }
        public string ParameterKey { get; set; }
        public string ParameterDesc { get; set; }
        public string Value { get; set; }
        public string DataType { get; set; }
        public bool AllowDelete { get; set; }
    }
}
