/*
 * Notice kinds: Notice is 1 and Rumor is 2; no member is 0.
 */
namespace com.game.module.main
{
	public enum NoticeType{
		Notice = 1,
		Rumor = 2
	};
} 
