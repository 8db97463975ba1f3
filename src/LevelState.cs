public enum LevelState
{
	/// <summary>
	/// NEXT_LEVEL is 0, so it is the default value.
	/// </summary>
	NEXT_LEVEL = 0, //进入下一关
	VICTORY = 1,    //胜利
	GAME_VOER = 2   //游戏结束
}
