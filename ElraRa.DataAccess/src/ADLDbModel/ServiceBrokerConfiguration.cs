/*
 * Stores one configuration key and its string value, identified by a Guid.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ServiceBrokerConfiguration
    {
        public System.Guid Id { get; set; }
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }
}
