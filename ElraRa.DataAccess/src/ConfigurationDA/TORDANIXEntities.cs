namespace ElraRa.DataAccess.ConfigurationDA;
public partial class TORDANIXEntities
{
}
