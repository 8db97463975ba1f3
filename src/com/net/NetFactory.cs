/*
 * Creates the socket implementation, giving each caller a new NetSocket.
 */
using com.net.interfaces;
namespace com.net
{
    public class NetFactory
    {
        public static ISocket newSocket()
        { 
            return new NetSocket();
        }
    }
}
