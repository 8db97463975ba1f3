/*
 * write_84_2, the only writer here, adds nothing to msdata.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_84
	{
		public Module_84()
		{
		}

		public static void   write_84_2(MemoryStream msdata)
		{
		}
	}
}
