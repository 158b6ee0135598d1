/*
 * Groups one Accounts record with dictionaries of CpTbl, AccountUsers and MobileApplicationDevices
 * entries, the first two keyed by int and the devices keyed by DeviceIndexObjectNumber.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess
{
    public class CreateAccountAndChildrenResponse
    {
        public ElraRa.DataAccess.ADLDbModel.Accounts Account { get; set; }
        public Dictionary<int, ElraRa.DataAccess.ADLDbModel.CpTbl> PanelList { get;set; }
        public Dictionary<int, ElraRa.DataAccess.ADLDbModel.AccountUsers> UserList { get; set; }
        public Dictionary<DeviceIndexObjectNumber, ElraRa.DataAccess.ADLDbModel.MobileApplicationDevices> DeviceList { get; set; }

        /// <summary>
        /// The dictionaries start empty so callers can add entries without a null check, though the
        /// public setters can still replace them with null.
        /// </summary>
        public CreateAccountAndChildrenResponse()
        {
            PanelList = new Dictionary<int, ElraRa.DataAccess.ADLDbModel.CpTbl>();
            UserList = new Dictionary<int, ElraRa.DataAccess.ADLDbModel.AccountUsers>();
            DeviceList = new Dictionary<DeviceIndexObjectNumber, ElraRa.DataAccess.ADLDbModel.MobileApplicationDevices>();
        }
    }
}
