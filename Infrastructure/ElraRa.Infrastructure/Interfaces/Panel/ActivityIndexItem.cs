/*
 * One activity index row for a date: first and last activity strings, and one integer for each
 * room type plus OutOfHome.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class ActivityIndexItem : IActivityIndexItem
    {
        public DateTime Date { get; set; }
        public string FirstActivity { get; set; }
        public string LastActivity { get; set; }
        public int Restroom { get; set; }
        public int Bathroom { get; set; }
        public int DiningRoom { get; set; }
        public int Bedroom { get; set; }
        public int LivingRoom { get; set; }
        public int OtherRoom { get; set; }
        public int OutOfHome { get; set; }
    }
}
