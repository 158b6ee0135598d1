namespace TcpListenerService.HttpListener
{
    public enum HttpListenerServerTypesEnum
    {
        /// <summary>
        /// Member names are container keys; the service handler resolves only Https.
        /// </summary>
        Http,
        Https
    }

    /// <summary>
    /// Defines the HTTP listener server dependencies
    /// </summary>
    public interface IHttpListenerServer
    {
        /// <summary>
        /// Receives the whole HTTP parameter object, so one server can open both endpoints.
        /// </summary>
        void Init<TParameters>(TParameters initParameters) where TParameters : HttpListenerServerInitParameters;
        bool Start();
        bool Stop();
    }
}
