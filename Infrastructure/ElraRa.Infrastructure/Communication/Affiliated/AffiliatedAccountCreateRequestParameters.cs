/*
 * Request body for creating an account; it holds the account as a string.
 */
namespace ElraRa.Infrastructure.Communication.Affiliated
{
    public class AffiliatedAccountCreateRequestParameters
    {
        public string Account { get; set; }
    }
}
