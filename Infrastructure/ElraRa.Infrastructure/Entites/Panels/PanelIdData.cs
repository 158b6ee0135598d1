/*
 * A panel's id paired with its account string.
 */
namespace ElraRa.Infrastructure.Entites.Panels
{
    public class PanelIdData
    {
        public int PanelId { get; set; }
        public string Account { get; set; }
    }
}
