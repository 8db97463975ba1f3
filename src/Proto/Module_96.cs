/*
 * Builds module 96 request bodies: three writers send nothing, write_96_2 sends a uint page and
 * write_96_5 sends a result byte from 1 to 5.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_96
	{
		public Module_96()
		{
		}

		public static void   write_96_1(MemoryStream msdata)
		{
		}

		public static void   write_96_2(MemoryStream msdata, uint num)
		{
			proto_util.writeUInt(msdata, num);   //分页:0-全部;1-已发;2-接收
		}

		public static void   write_96_3(MemoryStream msdata)
		{
		}

		public static void   write_96_4(MemoryStream msdata)
		{
		}

		public static void   write_96_5(MemoryStream msdata, byte result)
		{
			proto_util.writeUByte(msdata, result);   //1:同意 2:拒绝 3:全同意 4:全拒绝 5:全部同意(除开军团队员)
		}
	}
}
