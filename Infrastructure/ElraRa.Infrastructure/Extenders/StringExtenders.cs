namespace ElraRa.Infrastructure.Extenders
{
    public static class StringExtenders
    {
        /// <summary>True when both strings hold the same text, a null and an empty string counting as equal.</summary>
        public static bool CompareWithOtherString(this string value, string other) => string.Equals(value ?? string.Empty, other ?? string.Empty);

        /// <summary>The UTF-8 bytes of the text in Base64.</summary>
        public static string ToBase64(this string value) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));
    }
}
