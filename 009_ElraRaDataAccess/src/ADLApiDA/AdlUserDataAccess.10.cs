using ElraRa.Infrastructure.Interfaces.Api;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
    }
}
