/*
 * Reply states for a request, DEFAULT being 0 and the enum's default.
 */
namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 回应状态
    /// </summary>
    public enum ReceiveState
    {
        DEFAULT,
        RECEIVE,
        REJECT 
    }
}
