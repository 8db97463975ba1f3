/*
 * write_94_4 is the only writer and adds nothing to msdata.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_94
	{
		public Module_94()
		{
		}

		public static void   write_94_4(MemoryStream msdata)
		{
		}
	}
}
