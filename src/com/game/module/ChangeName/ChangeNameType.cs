/*
 * Name-change target: role is 0 and the default value, pet is 1.
 */
namespace com.game.module.ChangeName
{
	public enum ChangeNameType {
		role = 0,
		pet = 1
	}
}
