namespace ElraRa.Infrastructure.Communication.Affiliated
{
    /// <summary>
    /// The body of a set-account request: the account's mobile phones, comma separated.
    /// </summary>
    public class SetAccountRequestParameters
    {
        public string MobilePhone { get; set; }
    }
}
