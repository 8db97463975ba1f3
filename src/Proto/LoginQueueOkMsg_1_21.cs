/*
 * A message with no body: read takes nothing from the stream, and getCode returns 277.
 */
namespace Proto
{
	using System.IO;
	
	public class LoginQueueOkMsg_1_21
	{
		public LoginQueueOkMsg_1_21()
		{
		}

		public static int getCode()
		{
			return 277;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
