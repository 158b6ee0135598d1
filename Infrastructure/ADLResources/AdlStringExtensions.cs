namespace ADLResources;

public static class AdlStringExtensions
{
    /// <summary>The stored ADL text of a resource key and its parameters: "#{c}KEY|p1|p2".</summary>
    public static string ToADLStr(this string key, params string[] parameters)
    {
        return "#{c}" + key + (parameters.Length == 0 ? string.Empty : "|" + string.Join("|", parameters));
    }
}
