/*
 * Response shape pairing a user's panel details with the account information.
 */
using ElraRa.Infrastructure.Interfaces.Api;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IGetUserResponse
    {
        IUserPanelDetails PanelDetails { get; set; }
        IAccount AccountInfo { get; set; }
    }
}
