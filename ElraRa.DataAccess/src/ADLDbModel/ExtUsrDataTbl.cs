using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "ExtUsrDataTbl" represents all the extended user data. For example applicable data such as emergency contacts.
    /// </summary>
    public class ExtUsrDataTbl
    {
        /// <summary>
        /// "ExtUsrDataId" Primary key.
        /// </summary>
        public int ExtUsrDataId { get; set; }
        /// <summary>
        /// "UserId" The user ID (the organization ID).
        /// </summary>
        public Nullable<int> UserId { get; set; }

        /// <summary>
        /// "UserExtendedId" The user ID (the organization ID).
        /// </summary>
        public Nullable<int> UserExtendedId { get; set; }
        /// <summary>
        /// "DataVal" The contact phone number.
        /// </summary>
        public string DataVal { get; set; }
        /// <summary>
        /// "RecordDateTime" Date and time of the record creation.
        /// </summary>
        public Nullable<System.DateTime> RecordDateTime { get; set; }
        /// <summary>
        /// "Param1" Contact email address.
        /// </summary>
        public string Param1 { get; set; }
        /// <summary>
        /// "Param2" Bumblebee user ID.
        /// </summary>
        public string Param2 { get; set; }
    }
}
