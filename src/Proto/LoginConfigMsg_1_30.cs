/*
 * Decodes a configuration message made of three lists read back to back: controller key strings,
 * display-close entries and closed function numbers. getCode returns 286, which is 1 * 256 + 30.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	
	public class LoginConfigMsg_1_30
	{
		/// <summary>
		/// Each list is created at declaration because read passes the list to a loop reader
		/// instead of assigning a new one.
		/// </summary>
		public List<PCustomDataType.PKeyString>    item = new List<PCustomDataType.PKeyString>();   //客户端控制器
		public List<PCustomDataType.PDisplayClose>    displayClose = new List<PCustomDataType.PDisplayClose>();   //屏显功能关闭
		public List<ushort>    closeFunctions = new List<ushort>();   //功能关闭，key：功能编号

		public LoginConfigMsg_1_30()
		{
		}

		public static int getCode()
		{
			return 286;
		}

		public void read(MemoryStream msdata)
		{
			// The three loops must run in this order, since each one starts where the previous one
			// stopped in the stream.
			PCustomDataType.PKeyString.readLoop(msdata, item);   //客户端控制器
			PCustomDataType.PDisplayClose.readLoop(msdata, displayClose);   //屏显功能关闭
			proto_util.readLoopUShort(msdata, closeFunctions);   //功能关闭，key：功能编号
		}
	}
}
