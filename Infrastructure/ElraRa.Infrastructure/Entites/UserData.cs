namespace ElraRa.Infrastructure.Entites
{
    public class UserData
    {
        public int PanelId { get; set; }
    }
}
