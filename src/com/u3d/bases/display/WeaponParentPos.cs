namespace com.u3d.bases.display
{
	public enum WeaponParentPos
	{
		/// <summary>
		/// The value 0 is the default, so an unset position is decided by the map.
		/// </summary>
		AutoJudgeByMap = 0, // 根据场景来判断
		onHand = 1, // 放在手上
		OnBack = 2 // 放在背上
	};
}
