namespace ElraRa.Infrastructure.ExternalParties
{
    public static class BralatraConstants
    {
        /// <summary>The external id of the vendor whose users sign in through Bralatra SFDC.</summary>
        public const string BralatraSFDCKey = "BralatraSFDC";
    }
}
