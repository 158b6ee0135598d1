/*
 * Represents a customer row with a name, optional created and updated dates, and collections of
 * related vendor groups and vendor rows. The constructor creates both collections empty.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "Customers" Represents all the vendor customers.
    /// </summary>
    public class Customers
    {
        public Customers()
        {
            this.VendorGroups = new HashSet<VendorGroups>();
            this.VendorTbl = new HashSet<VendorTbl>();
        }

        public int Id { get; set; }
        public string CustomerName { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
    
        public virtual ICollection<VendorGroups> VendorGroups { get; set; }
        public virtual ICollection<VendorTbl> VendorTbl { get; set; }
    }
}
