/*
 * A contract for one activity index row: a date, first and last activity strings, and an integer
 * for each room type plus OutOfHome.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IActivityIndexItem
    {
        DateTime Date { get; set; }
        string FirstActivity { get; set; }
        string LastActivity { get; set; }
        int Restroom { get; set; }
        int Bathroom { get; set; }
        int DiningRoom { get; set; }
        int Bedroom { get; set; }
        int LivingRoom { get; set; }
        int OtherRoom { get; set; }
        int OutOfHome { get; set; }
    }
}
