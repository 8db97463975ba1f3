/*
 * Both module 75 writers, write_75_3 and write_75_4, leave the stream untouched.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_75
	{
		public Module_75()
		{
		}

		public static void   write_75_3(MemoryStream msdata)
		{
		}

		public static void   write_75_4(MemoryStream msdata)
		{
		}
	}
}
