namespace ElraRa.Infrastructure.Enums
{
    public enum LogicalActivityTypesEnum
    {
        /// <summary>The activity id the step-count devices carry.</summary>
        StepCount = 13
    }
}
