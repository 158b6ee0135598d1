using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Caching
{
    public class PanelEndpointCollection : List<PanelEndpoint>
    {
        /// <summary>The first endpoint of the panel, or null when it has none.</summary>
        public PanelEndpoint GetDefault() => this.FirstOrDefault();
    }
}
