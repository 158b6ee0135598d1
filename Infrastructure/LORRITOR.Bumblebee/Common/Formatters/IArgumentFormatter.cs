namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// What Parseable needs of both formatter kinds.
    /// </summary>
    internal interface IArgumentFormatter
    {
        int Order { get; }
        string Convert(object value);
        object Parse(string text, ref int index, Type type);
    }
}
