namespace ElraRa.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// Alert sub types, one enum per alert type.
    /// </summary>
    public static class SUB_TYPE
    {
        public enum TECHNICAL_SUB_TYPE
        {
            TC_PUSH_CONFIG_FAILED
        }
    }
}
