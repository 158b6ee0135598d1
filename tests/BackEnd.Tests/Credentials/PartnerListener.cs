/*
 * Runs an HTTP listener on a loopback port. It records every request's path, query, content type,
 * Authorization header and body, and answers with the status and body the given function returns.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// A partner's HTTP service on 127.0.0.1: records each request and answers it with the given status and body.
    /// </summary>
    public sealed class PartnerListener : IDisposable
    {
        private readonly HttpListener _listener = new();

        public PartnerListener(Func<Request, (int Status, string Body)> answer)
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the HTTP listener to take.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // Requests are handled one at a time, on a background task, until the listener is
            // closed.
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    using var reader = new StreamReader(context.Request.InputStream);
                    var request = new Request(context.Request.Url.AbsolutePath, context.Request.Url.Query, context.Request.ContentType,
                        context.Request.Headers["Authorization"], reader.ReadToEnd());
                    // Recorded before the answer is sent, so once a caller has its response the
                    // request is already in Requests.
                    Requests.Add(request);
                    var (status, body) = answer(request);
                    context.Response.StatusCode = status;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes);
                    context.Response.Close();
                }
            });
        }

        public string Url { get; }

        public List<Request> Requests { get; } = new();

        public void Dispose() => _listener.Close();

        public record Request(string Path, string Query, string ContentType, string Authorization, string Body);
    }
}
