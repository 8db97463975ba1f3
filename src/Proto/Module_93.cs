namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	/// <summary>
	/// Module 93 has one request, write_93_10, with an empty body.
	/// </summary>
	public class Module_93
	{
		public Module_93()
		{
		}

		public static void   write_93_10(MemoryStream msdata)
		{
		}
	}
}
