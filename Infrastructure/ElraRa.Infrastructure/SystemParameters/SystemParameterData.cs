/*
 * One system parameter row: its key, description, string value, data type name and a delete flag.
 */
namespace ElraRa.Infrastructure.SystemParameters
{
    public class SystemParameterData
    {
        public SystemParameterKey SystemParameterKey { get; set; }
        /// <summary>
        /// Null when SystemParameterKey is null, rather than throwing.
        /// </summary>
        public string Key => SystemParameterKey?.ParameterKey;
        public string ParameterDesc { get; set; }
        public string Value { get; set; }
        public string DataType { get; set; }
        public bool AllowDelete { get; set; }
    }
}
