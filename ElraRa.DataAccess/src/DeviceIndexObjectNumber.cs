/*
 * Bundles a panel, a user and a device object number, all set together by the constructor and used
 * as the device dictionary key in CreateAccountAndChildrenResponse.
 */
namespace ElraRa.DataAccess
{
    public class DeviceIndexObjectNumber
    {
        public int PanelObjectNumber { get; set; }
        public int UserObjectNumber { get; set; }
        public int DeviceObjectNumber { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="panelid"></param>
        /// <param name="userid"></param>
        /// <param name="deviceid"></param>
        public DeviceIndexObjectNumber (int panelid, int userid, int deviceid)
        {
            this.PanelObjectNumber = panelid;
            this.UserObjectNumber = userid;
            this.DeviceObjectNumber = deviceid;
        }
    }
}
