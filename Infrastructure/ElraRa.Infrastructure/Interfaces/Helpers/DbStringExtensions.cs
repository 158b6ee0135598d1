namespace ElraRa.Infrastructure.Interfaces.Helpers
{
    public static class DbStringExtensions
    {
        /// <summary>The value an enum member is stored under in the database: its name.</summary>
        public static string ToDbString(this Enum value) => value.ToString();
    }
}
