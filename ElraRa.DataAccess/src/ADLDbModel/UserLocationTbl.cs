/*
 * Records a nullable latitude and longitude for a user id at a nullable dDateTime.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class UserLocationTbl
    {
        public int iLocationId { get; set; }
        public Nullable<int> iUserId { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public Nullable<System.DateTime> dDateTime { get; set; }
    }
}
