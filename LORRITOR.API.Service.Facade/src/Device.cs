namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// A device of a panel as the facade lists it.
    /// </summary>
    public class Device
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }
    }
}
