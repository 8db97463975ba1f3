/*
 * Parameterless callback with no return value, used when a phase scene changes.
 */
namespace com.game.module.GameSetting
{
	public delegate void ChangePhaseSceneCallback();
}
