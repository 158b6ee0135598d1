namespace ElraRa.Infrastructure.Panels
{
    public class Panel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
