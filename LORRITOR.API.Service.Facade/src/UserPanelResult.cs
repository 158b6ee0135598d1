using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.JsonEntities;

namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// A credentials check mapped to the user's and the panel's data.
    /// </summary>
    public class UserPanelResult
    {
        public ResponseCode Response { get; set; }

        public UserData UserData { get; set; }

        public PanelInfo PanelData { get; set; }
    }
}
