// Stand-in for the RIS services web API, which can't be had here: takes
// POST /RisPerformanceLog/UpdateRisPerformanceLog, prints and keeps each record, answers true.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace RisServices.StandIn
{
    public class RisServicesStandIn : IDisposable
    {
        public RisServicesStandIn(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            _ = Serve();
        }

        public ConcurrentQueue<JsonElement> Records { get; } = new ConcurrentQueue<JsonElement>();

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
            using var standIn = new RisServicesStandIn(prefix);
            Console.WriteLine($"RIS services stand-in listening on {prefix}");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() => _listener.Close();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                var context = await _listener.GetContextAsync();
                using var response = context.Response;
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/RisPerformanceLog/UpdateRisPerformanceLog")
                {
                    using var body = await JsonDocument.ParseAsync(context.Request.InputStream);
                    foreach (var record in body.RootElement.EnumerateArray())
                    {
                        Console.WriteLine(record.GetRawText());
                        Records.Enqueue(record.Clone());
                    }
                    await response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes("true"));
                }
                else
                    response.StatusCode = 404;
            }
        }

        private readonly HttpListener _listener = new HttpListener();
    }
}
