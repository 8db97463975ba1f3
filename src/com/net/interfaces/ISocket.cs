using System.IO;

namespace com.net.interfaces
{
    /// <summary>
    /// The game's connection to its server: requests go out framed by NetData.Encode, replies come
    /// back queued, to be taken on the main thread.
    /// </summary>
    public interface ISocket
    {
        bool connected { get; }
        void connect(string ip, int port, NetStatusCallback statusCallback);
        void send(MemoryStream msdata, byte module, byte method);
        /// <summary>The oldest reply not yet taken, or null when none is waiting.</summary>
        INetData receive();
        void close();
    }
}
