/*
 * Callback that receives an incoming message as INetData and returns nothing.
 */
using com.net.interfaces;

namespace com.net
{
	public delegate void NetMsgCallback(INetData receiveData);
}
