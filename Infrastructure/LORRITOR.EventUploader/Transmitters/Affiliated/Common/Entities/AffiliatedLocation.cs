/*
 * A position as floats for accuracy, latitude and longitude, with its timestamp kept as text.
 */
namespace LORRITOR.EventUploader.Transmitters.Affiliated.Common.Entities
{
    public class AffiliatedLocation
    {
        public float HorizontalAccuracy { get; set; }

        public float Latitude { get; set; }

        public float Longitude { get; set; }

        public string GPSTimeStamp { get; set; }
    }
}
