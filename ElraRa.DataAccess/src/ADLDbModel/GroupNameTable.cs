namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents a Group name.
    /// Main functionality, used as a constant for a device association group operations
    /// </summary>
    public class GroupNameTable
    {
        /// <summary>
        /// The Id of the group name
        /// </summary>
        public int GroupNameID { get; set; }
        /// <summary>
        /// The name of the group
        /// </summary>
        public string Name { get; set; }
    }
}
