namespace Proto
{
	using UnityEngine;
	
	/// <summary>
	/// Module 92 defines no writers; only the constructor exists.
	/// </summary>
	public class Module_92
	{
		// Reply codes the controls register, module * 256 + message.
		public const ushort CROSS_BOSS_START_92_1 = 92 * 256 + 1;
		public const ushort CROSS_BOSS_END_92_2 = 92 * 256 + 2;

		public Module_92()
		{
		}
	}
}
