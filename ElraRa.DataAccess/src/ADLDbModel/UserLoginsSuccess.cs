/*
 * Entity row recording a successful login: user name, time, response code and IP address, with
 * optional request, device metadata and additional data text.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserLoginsSuccess
{
    public Guid Id { get; set; }

    public string UserName { get; set; } = null!;

    public DateTime LoginTime { get; set; }

    public string ResponseCode { get; set; } = null!;

    public string? Request { get; set; }

    public string IpAddress { get; set; } = null!;

    public string? DeviceMetaData { get; set; }

    public string? AdditionalData { get; set; }
}
