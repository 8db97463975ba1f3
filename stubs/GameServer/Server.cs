// Stand-in for the game server: answers the client's frames and HTTP calls from a world script.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1. A request frame is length(2, big-endian, counting the bytes after it),
    /// checksum(4), uniq(2), module(1), method(1), body; a reply frame is length(2), module(1),
    /// method(1), body. Knows no game rules: answers each request code with the script's replies.
    /// </summary>
    public class Server
    {
        private readonly Script script;
        private readonly TextWriter log;
        private TcpListener listener;
        private HttpListener http;

        public Server(Script script, TextWriter log)
        {
            this.script = script;
            this.log = log;
        }

        /// <summary>The game port actually bound (gamePort 0 takes a free one).</summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>httpPort 0 serves no HTTP.</summary>
        public void Start(int gamePort, int httpPort)
        {
            listener = new TcpListener(IPAddress.Loopback, gamePort);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            if (httpPort > 0)
            {
                http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
                http.Start();
                new Thread(HttpLoop) { IsBackground = true }.Start();
            }
            Log("listening on 127.0.0.1:" + Port + (httpPort > 0 ? ", http on 127.0.0.1:" + httpPort : ""));
        }

        public void Stop()
        {
            listener.Stop();
            if (http != null) http.Close();
        }

        private void Log(string line)
        {
            lock (log) { log.WriteLine(line); log.Flush(); }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            Log("client connected");
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    byte[] head = new byte[2];
                    while (ReadFull(stream, head))
                    {
                        byte[] data = new byte[(head[0] << 8) + head[1]];
                        if (data.Length < 8 || !ReadFull(stream, data)) break;
                        int code = (data[6] << 8) + data[7];
                        Log("request " + Script.Name(code) + " (" + code + "), " + (data.Length - 8) + " body bytes");
                        System.Collections.Generic.List<byte[]> replies = script.RepliesTo(code, data.AsSpan(8).ToArray());
                        if (replies != null)
                            foreach (byte[] reply in replies) Send(stream, reply, "reply");
                        if (code == script.LoginCode)
                            foreach (byte[] push in script.Pushes) Send(stream, push, "push");
                    }
                }
            }
            catch (Exception) { }
            Log("client gone");
        }

        private void Send(NetworkStream stream, byte[] frame, string kind)
        {
            int code = (frame[0] << 8) + frame[1];
            Log(kind + " " + Script.Name(code) + " (" + code + ")");
            byte[] bytes = new byte[frame.Length + 2];
            bytes[0] = (byte)(frame.Length >> 8);
            bytes[1] = (byte)frame.Length;
            frame.CopyTo(bytes, 2);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        private void HttpLoop()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = http.GetContext();
                    string path = context.Request.Url.AbsolutePath;
                    string body;
                    bool found = script.Http.TryGetValue(path, out body);
                    Log("http " + context.Request.HttpMethod + " " + path + (found ? "" : " (not in script)"));
                    byte[] bytes = Encoding.UTF8.GetBytes(found ? body : "");
                    context.Response.StatusCode = found ? 200 : 404;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }
    }
}
