/*
 * Names a settings group, identified by both an int Id and a Guid RowId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ServicePackageSettingsGroupTypes
    {
        public int Id { get; set; }
        public System.Guid RowId { get; set; }
        public string Name { get; set; }
    }
}
