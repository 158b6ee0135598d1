namespace ElraRa.Infrastructure.Entites.User
{
    /// <summary>
    /// Names of user parameters as logs carry them, plain and censored.
    /// </summary>
    public static class UserConstants
    {
        public const string UserId = "UserId";
        public const string UserIdCensored = "UserIdCensored";
    }
}
