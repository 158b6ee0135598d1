/*
 * Wraps the nullable enableActiveService flag: HasValue tells whether it was set, and
 * ActiveService returns it unchanged, including null.
 */
namespace ElraRa.Infrastructure.JsonEntities
{
    public class PanelSupportedFeaturesDto
    {
        public bool? enableActiveService { get; set; }
        public bool HasValue => enableActiveService.HasValue;
        public bool? ActiveService => enableActiveService;
    }
}
