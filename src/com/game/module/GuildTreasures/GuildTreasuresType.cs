/*
 * Enum with no access modifier, so internal to its assembly; values 0 to 2.
 */
namespace com.game.module.GuildTreasures
{
	enum GuildTreasuresType
	{
        Treasures = 0,//宝库
        My = 1,//我的
        Help = 2
	}
}
