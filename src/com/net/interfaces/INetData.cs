/*
 * Network message contract: a command string and the message body as a MemoryStream.
 */
using System;
using System.IO;

namespace com.net.interfaces
{
    public interface INetData
    {
        String           GetCMD();
        MemoryStream     GetMemoryStream();
    }
}
