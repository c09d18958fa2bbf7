// Stand-in for the game's online score server, www.game-scores.example (see
// src/Sumo/WebManager.cs). It is reached as an HTTP proxy: with http_proxy=http://127.0.0.1:PORT
// the game keeps its URLs and sends "GET http://www.game-scores.example/... HTTP/1.1" here.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace ScoreServer
{
    /// <summary>
    /// A minimal HTTP/1.1 server on 127.0.0.1: one GET per connection, answered with
    /// Content-Length and Connection: close.
    /// Usage: ScoreServer [port] [file] [--no-answer]
    /// </summary>
    public static class Program
    {
        private const string ScoreHost = "www.game-scores.example";
        private const int DefaultPort = 8642;
        private const int MaxHeadLength = 16384;

        private static ScoreStore _store;
        private static bool _noAnswer;

        /// <summary>
        /// Starts listening and serves until the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = DefaultPort;
            string file = null;
            int positional = 0;

            foreach (string arg in args)
            {
                if (arg == "--no-answer")
                {
                    _noAnswer = true;
                }
                else if (arg.StartsWith("-") || positional > 1)
                {
                    Console.Error.WriteLine("usage: ScoreServer [port] [file] [--no-answer]");
                    return 2;
                }
                else if (positional++ == 0)
                {
                    if (int.TryParse(arg, NumberStyles.None, CultureInfo.InvariantCulture, out port) == false || port < 1 || port > 65535)
                    {
                        Console.Error.WriteLine("not a port: " + arg);
                        return 2;
                    }
                }
                else
                {
                    file = arg;
                }
            }

            _store = new ScoreStore(file);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("score server listening on 127.0.0.1:" + port + (_noAnswer ? " (never answering)" : string.Empty));

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => HandleAsync(client));
            }
        }

        /// <summary>
        /// Reads one request from the connection and answers it, or, with --no-answer, holds the
        /// connection open unanswered until the client gives up.
        /// </summary>
        private static async Task HandleAsync(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();

                    if (_noAnswer)
                    {
                        byte[] buffer = new byte[4096];
                        Console.WriteLine("connection held, no answer");
                        while (await stream.ReadAsync(buffer, 0, buffer.Length) > 0)
                        {
                        }
                        return;
                    }

                    string head;
                    using (CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                    {
                        head = await ReadHeadAsync(stream, timeout.Token);
                    }

                    int status;
                    string body = Answer(head, out status);
                    byte[] bodyBytes = Encoding.ASCII.GetBytes(body);
                    string header = "HTTP/1.1 " + status + " " + Reason(status) + "\r\n"
                        + "Content-Type: text/plain; charset=us-ascii\r\n"
                        + "Content-Length: " + bodyBytes.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] headerBytes = Encoding.ASCII.GetBytes(header);
                    await stream.WriteAsync(headerBytes, 0, headerBytes.Length);
                    await stream.WriteAsync(bodyBytes, 0, bodyBytes.Length);
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is OperationCanceledException)
                {
                    // The client went away or sent no request in time: nothing to answer.
                }
            }
        }

        /// <summary>
        /// Reads the request line and headers, up to the blank line; null if the client closed
        /// first or sent too much.
        /// </summary>
        private static async Task<string> ReadHeadAsync(NetworkStream stream, CancellationToken token)
        {
            StringBuilder head = new StringBuilder();
            byte[] buffer = new byte[1024];

            while (head.Length < MaxHeadLength)
            {
                int read = await stream.ReadAsync(buffer.AsMemory(), token);
                if (read == 0)
                {
                    return null;
                }

                head.Append(Encoding.Latin1.GetString(buffer, 0, read));
                if (head.ToString().Contains("\r\n\r\n"))
                {
                    return head.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// The body and status that answer the request in head.
        /// </summary>
        private static string Answer(string head, out int status)
        {
            status = 400;
            if (head == null)
            {
                return "bad request";
            }

            string[] parts = head.Substring(0, head.IndexOf("\r\n")).Split(' ');
            if (parts.Length != 3 || parts[2].StartsWith("HTTP/1.") == false)
            {
                return "bad request";
            }

            if (parts[0] != "GET")
            {
                status = 405;
                return "only GET is served";
            }

            // The proxy form names the host; a direct request to the stand-in names only the path.
            string target = parts[1].StartsWith("/") ? "http://" + ScoreHost + parts[1] : parts[1];
            Uri uri;
            if (Uri.TryCreate(target, UriKind.Absolute, out uri) == false || uri.Scheme != Uri.UriSchemeHttp)
            {
                return "bad request";
            }

            if (string.Equals(uri.Host, ScoreHost, StringComparison.OrdinalIgnoreCase) == false)
            {
                status = 502;
                return "this stand-in only serves " + ScoreHost;
            }

            string body = _store.Answer(uri.AbsolutePath, HttpUtility.ParseQueryString(uri.Query));
            status = body == null ? 404 : 200;
            body = body ?? "not found";

            int lineEnd = body.IndexOf('\n');
            Console.WriteLine("GET " + uri.AbsolutePath + " -> " + status + " " + (lineEnd < 0 ? body : body.Substring(0, lineEnd) + " ..."));
            return body;
        }

        /// <summary>
        /// The reason phrase of a status code this server sends.
        /// </summary>
        private static string Reason(int status)
        {
            switch (status)
            {
                case 200:
                    return "OK";
                case 404:
                    return "Not Found";
                case 405:
                    return "Method Not Allowed";
                case 502:
                    return "Bad Gateway";
                default:
                    return "Bad Request";
            }
        }
    }
}
