namespace LORRITOR.Bumblebee.Common.Types.StringEnum
{
    /// <summary>
    /// The string value of an enum member: its name (its number when no member has that value).
    /// </summary>
    public static class StringEnumExtensions
    {
        public static string GetStringValue(this Enum value)
        {
            return value.ToString();
        }
    }
}
