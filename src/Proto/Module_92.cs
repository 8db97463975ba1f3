namespace Proto
{
	using UnityEngine;
	
	/// <summary>
	/// Module 92 defines no writers; only the constructor exists.
	/// </summary>
	public class Module_92
	{
		public Module_92()
		{
		}
	}
}
