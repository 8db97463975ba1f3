/*
 * Tween callback kinds, implicit values 0 (OnStart) to 7 (OnPluginOverwritten).
 */
namespace Holoville.HOTween
{
    public enum CallbackType
    {
        OnStart,
        OnUpdate,
        OnStepComplete,
        OnComplete,
        OnPause,
        OnPlay,
        OnRewinded,
        OnPluginOverwritten
    }
}
