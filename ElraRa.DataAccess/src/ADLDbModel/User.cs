/*
 * Holds a user's first and last name within a vendor group, with nullable creation and update
 * dates.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class User
    {
        public int Id { get; set; }
        public int VendorGroupId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
    }
}
