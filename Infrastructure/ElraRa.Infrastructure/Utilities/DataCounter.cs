namespace ElraRa.Infrastructure.Utilities
{
    /// <summary>
    /// A named counter with its upper limit (e.g. the number of messages processed at once).
    /// </summary>
    public class DataCounter
    {
        public int MaxValue { get; private set; }

        public string Name { get; private set; }

        public void Init(int maxValue, string name)
        {
            MaxValue = maxValue;
            Name = name;
        }
    }
}
