using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using com.net.interfaces;

namespace com.net
{
    /// <summary>
    /// TCP client to the game server. A reply frame is length(2, big-endian, counting the bytes
    /// after it), then module(1), method(1) and the body; the bytes after the length become one
    /// NetData. Frames are read on the socket's own thread and queued for receive.
    /// </summary>
    public class NetSocket : ISocket
    {
        public const string CONNECTED = "connected";
        public const string FAILED = "failed";
        public const string CLOSED = "closed";

        /// <summary>Checksum key for requests (see NetData.Encode); 0 sends no checksum.</summary>
        public static uint crypto;

        private TcpClient client;
        private NetworkStream stream;
        private NetStatusCallback statusCallback;
        private readonly Queue<INetData> received = new Queue<INetData>();
        private volatile bool isConnected;

        public bool connected
        {
            get { return isConnected; }
        }

        /// <summary>
        /// Connects on a new thread that then reads the replies; the callback gets CONNECTED or
        /// FAILED, and CLOSED when the connection is lost. It is called on that thread.
        /// </summary>
        public void connect(string ip, int port, NetStatusCallback statusCallback)
        {
            this.statusCallback = statusCallback;
            client = new TcpClient();
            Thread reader = new Thread(() => Run(client, ip, port));
            reader.IsBackground = true;
            reader.Start();
        }

        private void Run(TcpClient tcp, string ip, int port)
        {
            try
            {
                tcp.Connect(ip, port);
                stream = tcp.GetStream();
            }
            catch (Exception)
            {
                Report(FAILED);
                return;
            }
            isConnected = true;
            Report(CONNECTED);
            try
            {
                byte[] head = new byte[2];
                while (ReadFull(head))
                {
                    byte[] data = new byte[(head[0] << 8) + head[1]];
                    if (!ReadFull(data)) break;
                    lock (received) received.Enqueue(new NetData(data));
                }
            }
            catch (Exception)
            {
            }
            if (Drop()) Report(CLOSED);
        }

        /// <summary>Marks the connection gone; true only for the first caller while it was up.</summary>
        private bool Drop()
        {
            lock (received)
            {
                bool was = isConnected;
                isConnected = false;
                return was;
            }
        }

        /// <summary>Fills buffer from the stream across as many reads as it takes; false at its end.</summary>
        private bool ReadFull(byte[] buffer)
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

        private void Report(string status)
        {
            if (statusCallback != null) statusCallback(status);
        }

        /// <summary>Requests made while not connected are dropped.</summary>
        public void send(MemoryStream msdata, byte module, byte method)
        {
            if (!isConnected) return;
            byte[] frame = NetData.Encode(msdata, module, method);
            try
            {
                lock (this) stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                close();
            }
        }

        public INetData receive()
        {
            lock (received)
            {
                return received.Count > 0 ? received.Dequeue() : null;
            }
        }

        /// <summary>Closing reports CLOSED once, as a lost connection does.</summary>
        public void close()
        {
            bool was = Drop();
            if (client != null) client.Close();
            if (was) Report(CLOSED);
        }
    }
}
