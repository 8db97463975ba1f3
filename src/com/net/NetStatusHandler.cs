/*
 * Callback that receives a connection status as a string and returns nothing.
 */
using System;

namespace com.net
{
	public delegate void NetStatusCallback(String status);
}
